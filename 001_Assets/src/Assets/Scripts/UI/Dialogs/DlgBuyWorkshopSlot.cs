/*
 * Shows the cost of opening another workshop slot and lets the player pay for it. Each time the
 * dialog is enabled, and on every money update while it stays open, checkState asks WorkshopModel
 * for the slot state. It decodes the shortfall flags and passes them to setMoneyValues and
 * setLevelValue, which animate the prices and tint them. Pressing the OK button points at what is
 * lacking, checking crystals first, then gold, then level. A completed click opens the slot
 * through WorkshopModel and closes the dialog.
 */
using UnityEngine;

public class DlgBuyWorkshopSlot : DlgBase {
	private tk2dTextMesh gold_value_tm;
	private tk2dTextMesh crystal_value_tm;
	private tk2dTextMesh need_level_tm;
	private LevelInfoUI	 level_info_ui;
	private GameObject	 content_level;
	/// <summary>
	/// Shortfall flags from the last checkState run; onShowWhatNeed reads them to choose which hint
	/// to give.
	/// </summary>
	private bool         not_enough_level;
	private bool				 not_enough_gold, not_enough_crystal;
	/// <summary>
	/// Slot count cached by checkState, so the hint dialogs ask for the same price that is on
	/// screen.
	/// </summary>
	private byte         workshop_slots;
	/// <summary>
	/// Rest scales of the gold text, the crystal text and the level widget, captured once in Awake;
	/// pulses and resetTextScales return to these sizes.
	/// </summary>
	private Vector3			 gold_scale = Vector3.zero, crystal_scale = Vector3.zero
		,level_scale = Vector3.zero;


//----------------------------
	protected override void Awake() {
		gold_value_tm	= transform.Find("ContentDlg/PosMoney/TextGoldValue").GetComponent<tk2dTextMesh>();	
		crystal_value_tm  	= transform.Find("ContentDlg/PosMoney/TextCrystalValue").GetComponent<tk2dTextMesh>();
		content_level = transform.Find ("ContentDlg/ContentLevel").gameObject;
		need_level_tm	 				= content_level.transform.Find("TextNeedLevel").GetComponentInChildren<tk2dTextMesh>();
		level_info_ui = content_level.GetComponentInChildren<LevelInfoUI>();

		// Captured before any pulse can run, so later tweens and resetTextScales always have the
		// unscaled size.
		gold_scale 		= gold_value_tm.transform.localScale;
		crystal_scale = crystal_value_tm.transform.localScale;
		level_scale 	= level_info_ui.transform.localScale;
		
		btn_cancel.action_click += closeDlg;
		btn_ok.action_click 		+= onOpenWorkshopSlot;
		// Fires on press, apart from the click that buys, so the player gets feedback on what is
		// missing.
		btn_ok.onDownUIItem +=onShowWhatNeed;
		base.Awake();
	}

//----------------------------
	void OnEnable() {
		// Subscribing here and unsubscribing in OnDisable keeps money updates away from a hidden
		// dialog; checkState then shows the state as of opening.
		ClientEventManagerMain.onViewerMoney += onMoney;
		checkState();
	}

//----------------------------
	void OnDisable() {
		ClientEventManagerMain.onViewerMoney -= onMoney;
		// Unity stops this object's coroutines when it is disabled, so a pulse cut off midway
		// would otherwise leave a text enlarged the next time the dialog opens.
		resetTextScales();
	}

//----------------------------
	void checkState() {
		WorkshopModel.WorkShopSlotState worshop_slot_state = WorkshopModel.getStatesOpenWorkshopSlot();
		workshop_slots = GlobalCache.p_viewer.works.workshop_slots;
		// Buying is allowed only in the CAN_BUY_SLOT state; every other state is read as a set of
		// bit flags.
		if(worshop_slot_state == WorkshopModel.WorkShopSlotState.CAN_BUY_SLOT) {
			btn_ok.setInteractive(true);
			not_enough_level = not_enough_gold = not_enough_crystal = false;
			setMoneyValues(workshop_slots, false, false);
			setLevelValue(workshop_slots, false);
		} else {
			btn_ok.setInteractive(false);
			// Each flag is tested with a mask. For example, a state with both the level bit and
			// the gold bit set gives not_enough_level and not_enough_gold true and
			// not_enough_crystal false.
			not_enough_level = ((byte)worshop_slot_state & (byte)WorkshopModel.WorkShopSlotState.NOT_ENOUGH_LEVEL) == (byte)WorkshopModel.WorkShopSlotState.NOT_ENOUGH_LEVEL;
			not_enough_gold = ((byte)worshop_slot_state & (byte)WorkshopModel.WorkShopSlotState.NOT_ENOUGH_GOLD) == (byte)WorkshopModel.WorkShopSlotState.NOT_ENOUGH_GOLD;
			not_enough_crystal = ((byte)worshop_slot_state & (byte)WorkshopModel.WorkShopSlotState.NOT_ENOUGH_CRYSTAL) == (byte)WorkshopModel.WorkShopSlotState.NOT_ENOUGH_CRYSTAL;
			setMoneyValues(workshop_slots, not_enough_gold, not_enough_crystal);
			setLevelValue(workshop_slots, not_enough_level);
		}
	}

//----------------------------
	void setLevelValue(byte cur_workshop_slots, bool not_enough_level) {
		short need_level = WorkshopModel.neededLvlForOpenWorkshopSlot(cur_workshop_slots);
		// A required level of zero or less means there is no level limit, so the whole level block
		// is hidden.
		if(need_level > 0) {
			content_level.SetActive(true);
			level_info_ui.setLevelTween(need_level);
			level_info_ui.setNewColorText(not_enough_level ? TextGradient.GRADIENT_TYPE_RED : TextGradient.GRADIENT_TYPE_YELLOW);
			level_info_ui.enableTween();
		} else {
			content_level.SetActive(false);
		}
	}

//----------------------------
	void setMoneyValues(byte cur_workshop_slots, bool not_enough_gold, bool not_enough_crystal) {
		int gold_count = WorkshopModel.neededGoldForOpenWorkshopSlot(cur_workshop_slots);	
		int crystal_count = WorkshopModel.neededCrystalsForOpenWorkshopSlot(cur_workshop_slots);
		// Both prices count up from 0 to their targets over 0.25 seconds.
		StartCoroutine(TweenUI.tweenNumber(crystal_value_tm, 0f, crystal_count, 0.25f, 0f));
		StartCoroutine(TweenUI.tweenNumber(gold_value_tm, 0f, gold_count, 0.25f, 0f));
		// Gradient 7 marks a price the player cannot cover, and gradient 1 marks one they can.
		gold_value_tm.textureGradient = not_enough_gold ? 7 : 1;
		crystal_value_tm.textureGradient = not_enough_crystal ? 7 : 1;
	}

//----------------------------
	void onOpenWorkshopSlot() {
		// The dialog closes only when openWorkshopSlot reports success; otherwise it stays open as
		// it is.
		if(WorkshopModel.openWorkshopSlot()) {
			UIEventManager.workshopOpenSlot.Invoke();
			closeDlg();
		}
	}

//----------------------------
	void onShowWhatNeed(tk2dUIItem ui_item) {
		// No hint is given while any tooltip is showing, so repeated presses do not stack tooltips
		// or dialogs.
		if(Managers.tipManager().AnyTipOpened) {
			return;
		}
		// Each press reports only the first shortfall in the order crystals, gold, level. The
		// need-money dialog gets the missing currency in its matching argument and 0 in the other.
		if(not_enough_crystal) {
			scaleWhatNeed(crystal_value_tm.gameObject, crystal_scale);
			Managers.dlgManager().AddDlgNeedMoney(0, WorkshopModel.neededCrystalsForOpenWorkshopSlot(workshop_slots), true);
		}	else if(not_enough_gold) {
			scaleWhatNeed(gold_value_tm.gameObject, gold_scale);			
			Managers.dlgManager().AddDlgNeedMoney(WorkshopModel.neededGoldForOpenWorkshopSlot(workshop_slots), 0, true);
		} else if(not_enough_level) {
			Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_HERO_LEVEL, ui_item);
			// The level widget pulses from its rest scale to 1.2 times that scale and back, taking
			// 0.2 seconds each way.
			StartCoroutine(TweenUI.scaleOriginalToNewAndBack(level_info_ui.gameObject, level_scale.x, level_scale.x * 1.2f, 0.2f, 0.2f, 0f, 0f, null));
		}
	}

//----------------------------
	void scaleWhatNeed(GameObject go, Vector3 scale) {
		// For example, a rest scale of 1 pulses to 1.2 and back.
		float needed_scale = scale.x * 1.2f;
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(go, scale.x, needed_scale, 0.2f, 0.2f, 0f, 0f, null));
	}

//----------------------------
	void resetTextScales() {
		gold_value_tm.transform.localScale 		= gold_scale;
		crystal_value_tm.transform.localScale = crystal_scale;
		level_info_ui.transform.localScale		= level_scale;
	}

//----------------------------
	void onMoney(MoneyInfo money) {
		// The money payload is not used; any change simply recomputes the whole state.
		checkState();
	}

//----------------------------
	protected override void onChangeLanguage() {
		setTitle(DialogsS.DLG_BUY_SLOT_TITLE);
		setSubtitle(DialogsS.DLG_BUY_SLOT_SUB_TITLE);
		btn_ok.setName(BaseS.BUY);
		btn_cancel.setName(BaseS.CANCEL);
		need_level_tm.text 			= DialogsS.DLG_BUY_SLOT_NEED_LEVEL;
	}
}
