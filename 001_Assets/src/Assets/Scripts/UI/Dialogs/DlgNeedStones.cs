/*
 * Tells the player they lack a given kind of improvement stone and offers to go to the workshop.
 * init stores the stone type and amount, then shows the stone widget and uses the stone's name as
 * the title. It writes a line with the current and needed counts, tinting the current count yellow
 * when it is enough and red otherwise. The OK button closes every dialog and switches the view to
 * the workshop.
 */
using UnityEngine;

public class DlgNeedStones : DlgBase {
	private tk2dTextMesh		 tm_stones_count;
	private tk2dTextMesh		 tm_down;
	private StoneForImprovementUI stone_for_improvement;
	/// <summary>
	/// Stays unknown until init is called; updateText relies on init having set it.
	/// </summary>
	private StoneType stone_type = StoneType.STONE_TYPE_UNKNOWN;
	private int				need_count;
//----------------------------
	protected override void Awake() {
		tm_stones_count = transform.Find("ContentDlg/UpperTextMesh").GetComponent<tk2dTextMesh>();
		tm_down 				= transform.Find("ContentDlg/DownTextMesh").GetComponent<tk2dTextMesh>();
		stone_for_improvement = GetComponentInChildren<StoneForImprovementUI>();
		
		btn_ok.action_click += onGoToWorkShop;
		base.Awake();
	}

//----------------------------
	public void init(StoneType stone_type, int need_count) {
		this.stone_type = stone_type;
		this.need_count = need_count;
		stone_for_improvement.init(new StoneTypeCount(stone_type, need_count));
		setTitle(StoneItemUI.getStoneName(stone_type));
		updateText();
	}

//----------------------------
	void updateText() {
		int cur_stones_count = GlobalCache.p_viewer.stones_info.getStoneCount(stone_type);
		// Having enough stones gives yellow; for example, 3 owned against 5 needed shows the 3 in
		// red.
		bool has_need_stones = GlobalCache.p_viewer.stones_info.hasStones(stone_type, need_count);
		TextGradient color_count_stone = has_need_stones ? TextGradient.GRADIENT_TYPE_YELLOW : TextGradient.GRADIENT_TYPE_RED;
		// The counts are written only here, from init, so they are not refreshed while the dialog
		// stays open.
		tk2dTextMeshExpands.textWith2Colors(tm_stones_count, DialogsS.DLG_NEED_STONES_UPPER_TEXT, color_count_stone, cur_stones_count, need_count);
	}

//----------------------------
	void onGoToWorkShop() {
		// All dialogs are closed before the scene change, with the main menu passed as the second
		// location.
		Managers.dlgManager().CloseAllDlg ();
		Managers.scnManager().setViewScene(SceneLocationId.LOC_WORKSHOP, SceneLocationId.LOC_MAINMENU);
	}

//----------------------------
	protected override void onChangeLanguage() {
		btn_ok.setName(DialogsS.DLG_NEED_STONES_BTN_GO_TO_WORK_SHOP);
		tm_down.text = DialogsS.DLG_NEED_STONES_DOWN_TEXT;
	}
}
