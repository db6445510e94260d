/*
 * Presents a hero that can be called into the brigade. It shows the name, description, stats, up
 * to three skills and a rotating 3D model, with either a gold price and buy button or a soul
 * progress bar. setCallHero fills everything in and switches the scene to the buy-unit location;
 * setStates and money updates keep the button and the price tint in step with what BarracksModel
 * allows. After a buy, the onUnitBought event blocks input and flies gold from the price icon to
 * the upper panel. Half a second later it restores the scene, hands the hero to the brigade
 * panel's new-hero view and closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgCallHero : DlgBase {
	private HeroAvaUI                hero_ava;
	private tk2dTextMesh             hero_name, hero_desc;
	private ParamsPart               hero_params;
	private tk2dTextMesh             skill_label;
	private GameObject               cost_go;
	private Transform                ss_gold_price;
	private tk2dTextMesh             cost_label, cost_value;
	private SoulPartUI               soul_part;
	private Rotate3DChar             char3d;
	/// <summary>
	/// Filled in Awake from the skills container in hierarchy order. initSkill indexes it 0 to 2,
	/// so it needs at least three entries.
	/// </summary>
	private List<SkillItemImgAndNameUI>		skills = new List<SkillItemImgAndNameUI>();
	/// <summary>
	/// Never reassigned, so it stays at one; it is the reset value for the cost block and the rest
	/// size for the price pulse.
	/// </summary>
	private Vector3							go_cost_scale = Vector3.one;
	private BarrackItemId			barrack_item_id;
	private int								gold_cost;
	/// <summary>
	/// Set while the price pulse runs, so repeated presses do not start overlapping pulses; the
	/// tween's end callback clears it.
	/// </summary>
	private bool							is_animating_cant_buy;
	/// <summary>
	/// Results of the last setStates call.
	/// </summary>
	private bool							can_buy_unit, not_enough_gold;

	//--------------------------------------------------
	protected override void Awake () {
		hero_ava      	= transform.Find("Content/ContentBase/HeroAva").GetComponent<HeroAvaUI>();
		hero_name  		= transform.Find("Content/ContentBase/HeroName").GetComponent<tk2dTextMesh>();
    hero_desc  		= transform.Find("Content/ContentBase/HeroDesc").GetComponent<tk2dTextMesh>();
		hero_params  	= transform.Find("Content/ContentBase/ParamsPart").GetComponent<ParamsPart>();
		skill_label   = transform.Find("Content/ContentMain/SkillsCont/SkillLabel").GetComponent<tk2dTextMesh>();
		transform.Find("Content/ContentMain/SkillsCont").GetComponentsInChildren(skills);
    cost_go      	= transform.Find("Content/ContentMain/CostCont").gameObject;
		cost_label  	= cost_go.transform.Find("TextLabel").GetComponent<tk2dTextMesh>();
		cost_value  	= cost_go.transform.Find("TextCount").GetComponent<tk2dTextMesh>();
		ss_gold_price = cost_go.transform.Find ("sprGold");
		soul_part			= transform.Find("Content/ContentMain/SoulPartUI").GetComponent<SoulPartUI>();
		char3d				= transform.Find("Content/Root3d").GetComponent<Rotate3DChar>();

		// Wide screens give the description more room before it wraps.
		if(CommonFuncsView.isScreenWide) { 
			hero_desc.wordWrapWidth = 925;
		} else {
			hero_desc.wordWrapWidth = 840;
		}

		btn_ok.action_click       += onClickBtnBuyHero;
		btn_ok.action_down        += onDownBtnBuyHero;
		btn_close.action_click 		+= onClickBtnCloseDlg;
		// These scene-wide events drive the 3D model: it is cleared when a dialog is added and
		// rebuilt when this dialog is reopened or all dialogs are hidden.
		SkyViewEventManager.onAddDlg 					+= onAddDlg;
		SkyViewEventManager.onDlgReopened 		+= onDlgReopened;
		SkyViewEventManager.allDlgsHide       += onAllDlgsHide;
		ClientEventManagerBarracks.onUnitBought += onUnitBought;
		base.Awake ();
	}

	//--------------------------------------------------
	public void setCallHero(BarrackItemId barrack_item_id, int gold_cost, byte color_level, bool is_for_payments = false) {
		// The id and price are stored first because setStates, the soul bar and the later buy all
		// read these fields.
		this.barrack_item_id = barrack_item_id;
		this.gold_cost = gold_cost;
		hero_name.text = HeroStrings.getHeroInfo(barrack_item_id).name;
		hero_desc.text = HeroStrings.getHeroInfo(barrack_item_id).descr;
		cost_value.text = gold_cost.ToString();
		hero_ava.initAva(barrack_item_id);
		setStates ();
		char3d.set3DChar(barrack_item_id);
		BarrackItem unit_info = GlobalCache.getBarrackItem (barrack_item_id);
		hero_params.setUnit (unit_info);
		// Decides whether the price and buy button or the soul bar is shown; setStates above runs
		// either way.
		initSoulsBar (unit_info, is_for_payments);
		setEnvironmentForCallHero ();
		// Each of the three skill slots is filled or hidden according to its own id.
		initSkill (unit_info.skill_item1_id, 0);
		initSkill (unit_info.skill_item2_id, 1);
		initSkill (unit_info.skill_item3_id, 2);
		// In the tutorial, the road helper is skipped, a pointing finger is put on the OK button
		// and the 3D model's collider is moved to z -220.
		if(Managers.tutorialManager().playTutorial) {
			Managers.helpManager().skipRoad();
			Managers.tutorialPanel().addTutorialFinger("TUTORIAL_CALL_HERO", btn_ok.btnTransform, null, btn_ok.btnDimensions, true, false);
			setColliderPositionZ(-220f);
		}
	}

	//--------------------------------------------------
	void setEnvironmentForCallHero() {
		// The current view location is passed along with the buy-unit location; revertEnvironment
		// later returns to the previous location, with the main menu as fallback.
		Managers.scnManager().setViewScene(SceneLocationId.LOC_BUY_UNIT, Managers.scnManager().view_location);
		// On quad screens, the buy-unit camera is moved to a fixed position for this dialog.
		if(CommonFuncsView.isScreenQuad) {
			CameraBase camera_from_locaction = Managers.mainCameraManager().getLocationCamera(SceneLocationId.LOC_BUY_UNIT);
			camera_from_locaction.transform.position = CameraManager.quadscr_buy_dlg_position;
		}
	}

	//--------------------------------------------------
	void revertEnvironment() {
		Managers.scnManager().returnToPrevLocation(false, SceneLocationId.LOC_MAINMENU);
	}

	//--------------------------------------------------
	void initSoulsBar(BarrackItem barrack_item, bool is_for_payments) {
		BarrackItemId barrack_item_id = barrack_item.barrack_item_id;
		short souls_count = GlobalCache.p_viewer.soulsCount(barrack_item_id);
		// Souls are needed when the viewer has fewer than the buy requirement, or when the dialog
		// is opened for payments even with enough souls. For example, 3 of 10 souls shows the soul
		// bar.
		bool need_soul = (souls_count < BarrackItem.neededSoulsForBuy(barrack_item_id) || is_for_payments) ? true : false;
		setActiveContForNeedSouls(need_soul);
		if(need_soul) {
			soul_part.init(barrack_item_id, is_for_payments);
		}
	}

	//--------------------------------------------------
	void initSkill(SkillItemId skill_id, int idx) {
		// An SKI_NO_SKILL id hides its slot; any other id shows the slot and initialises it.
		bool skill_flag = skill_id == SkillItemId.SKI_NO_SKILL;
		skills[idx].gameObject.SetActive(!skill_flag);
		if(!skill_flag) {
			skills[idx].init(skill_id);
		}
	}

	//--------------------------------------------------
	void setStates() {
		// canBuyUnit returns a list of states, and each flag is just whether that state appears in
		// it, so both flags can be true or both false.
		List<BarracksModel.BuyUnitState> states_list = BarracksModel.canBuyUnit(barrack_item_id, gold_cost);
		can_buy_unit    = states_list.Contains(BarracksModel.BuyUnitState.CAN_BUY);
		not_enough_gold = states_list.Contains(BarracksModel.BuyUnitState.NOT_ENOUGH_GOLD);
		btn_ok.setInteractive(can_buy_unit);
		// A price the viewer cannot afford is tinted red; otherwise it is orange.
		cost_value.textureGradient = not_enough_gold ? (int)TextGradient.GRADIENT_TYPE_RED : (int)TextGradient.GRADIENT_TYPE_ORANGE;
	}

	//--------------------------------------------------
	void onAddDlg() {
		char3d.reset3DChar();
	}

	//--------------------------------------------------
	void onDlgReopened(GameObject dlg) {
		// Dialogs are matched by GameObject name, so only a reopen of the dialog that owns the
		// model rebuilds it.
		if(dlg.name == char3d.this_dlg.name) {
			char3d.set3DChar(barrack_item_id);
		}
	}

	//--------------------------------------------------
	void onAllDlgsHide() {
		char3d.set3DChar(barrack_item_id);
	}

	//--------------------------------------------------
	void onClickBtnBuyHero() {
		// This only sends the request; the visible result waits for the onUnitBought event.
		BarracksModel.buyUnit(barrack_item_id, gold_cost);
		// Stops money updates from recomputing the button state once the buy is sent; OnEnable
		// subscribes again the next time the dialog opens.
		ClientEventManagerMain.onViewerMoney -= onViewerMoney;
	}

	//--------------------------------------------------
	void onDownBtnBuyHero() {
		// Pressing the button while short of gold pulses the price as an error hint, unless a
		// pulse is already running.
		if(not_enough_gold && !is_animating_cant_buy) {
			animateScaleTM(cost_value, go_cost_scale);
		}
	}

	//--------------------------------------------------
	void onUnitBought(int unit_user_id) {
		// One duration times both the gold flight and the wait before doArterAnimation, so the
		// scene changes as the gold arrives.
		float tween_doing_full = 0.5f;
		// Input stays blocked from here until doArterAnimation unblocks it.
		Managers.blockedGUI().blockClient();
		TweenUIResources tween_res_dlg = TweenUIResourcesManagerUI.getFreeTweenResources();
		tween_res_dlg.setSetting(Managers.upPanel().goldGo(), tween_doing_full, 0f, 0f, -2f, 1f, 0.5f, false);
		tween_res_dlg.tweenGold(gold_cost, ss_gold_price.position, null);
		StartCoroutine(TweenUI.waitAndDo(tween_doing_full, doArterAnimation, (byte)0));
	}

	//--------------------------------------------------
	void doArterAnimation() {
		// The scene is restored first; then the brigade light is turned off and the upper menu
		// hidden before the new-hero view is shown.
		revertEnvironment();
		Managers.brigadeController().directional_light.SetActive(false);
		Managers.scnManager().forciblySetUpMenuVisible(false);
		Managers.brigadePanel().new_hero_ui.setNewHero(barrack_item_id);
		Managers.brigadePanel().setBrigadeForNewHero();
		Managers.blockedGUI().unblockClient();

		// In the tutorial, the click event is raised so the tutorial can move on to its next step.
		if(Managers.tutorialManager().playTutorial) {
			UIEventManager.brigadeCallHeroClickBtn.Invoke();
		}
		closeDlg();
	}

	//--------------------------------------------------
	void animateScaleTM(tk2dTextMesh text, Vector3 go_scale) {
		is_animating_cant_buy = true;
		float need_for_hiding_wscale = go_scale.x;
		// With the default rest scale of 1, the price grows to 1.2 and back, taking 0.2 seconds
		// each way.
		float needed_scale = need_for_hiding_wscale * 1.2f;
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(text.gameObject, need_for_hiding_wscale, needed_scale, 0.2f, 0.2f, 0f, 0.2f, ()=>{
			is_animating_cant_buy = false;
		}));
		// The error sound plays each time a pulse starts.
		Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
	}

	//--------------------------------------------------
	void onClickBtnCloseDlg() {
		// The close button only restores the scene; after a buy, doArterAnimation does the same.
		revertEnvironment ();
	}

	//--------------------------------------------------
	void OnEnable() {
		// The upper 3D camera is on only while the dialog is enabled.
		resetScales();
		Managers.tk2dCameraUpper3D().gameObject.SetActive(true);
		ClientEventManagerMain.onViewerMoney += onViewerMoney;
	}

	//--------------------------------------------------
	void OnDisable() {
		Managers.tk2dCameraUpper3D().gameObject.SetActive(false);
		ClientEventManagerMain.onViewerMoney -= onViewerMoney;
	}

	//--------------------------------------------------
	void onViewerMoney(MoneyInfo money) {
		setStates();
	}

	//--------------------------------------------------
	void resetScales() {
		// Puts the cost block back to its rest scale each time the dialog is enabled.
		cost_go.transform.localScale = go_cost_scale;
	}

	//--------------------------------------------------
	void setActiveContForNeedSouls(bool is_need_soul) {
		// The price and buy button on one side and the soul bar on the other are never shown
		// together.
		cost_go.SetActive(!is_need_soul);
		btn_ok.gameObject.SetActive(!is_need_soul);
		soul_part.gameObject.SetActive(is_need_soul);
	}

	//--------------------------------------------------
	public BarrackItemId getBarrackItemId {
		// Lets other code find which hero this dialog is showing.
		get { return barrack_item_id; }
	}

	//--------------------------------------------------
	void setColliderPositionZ(float pos_z) {
		char3d.setColliderPositionZ(pos_z);
	}

	//--------------------------------------------------
	protected override void onChangeLanguage() {
		setTitle(DialogsS.DLG_CALL_HERO_TITLE);

		btn_ok.setName(BaseS.OK);
		cost_label.text = DialogsS.DLG_CALL_HERO_BUY_COST_LABEL;
		skill_label.text = DialogsS.DLG_CALL_HERO_SKILL_LABEL;
	}
}
