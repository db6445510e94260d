/*
 * Notice shown when the VIP level changes: each time it is shown it draws the player's current VIP
 * level and that level's perks text, and OK just closes it.
 */
using UnityEngine;

public class DlgVipLevelChanged : DlgBase {

	private tk2dTextMesh	tm_advantages_title;
	private tk2dTextMesh	tm_advantages_value;

	// Control array vip.
	private VipLevelUI	 		vip_level_ui;

	/// <summary>
	/// Set before the first init in Start. OnEnable runs before Start on first activation, so this
	/// keeps it from calling init then, while later enables redraw the current level.
	/// </summary>
	private bool 				is_started;

	protected override void Awake () {
        tm_advantages_title = gameObject.transform.Find("ContentDlg/TextAdvantagesTitle").GetComponent<tk2dTextMesh>();
        tm_advantages_value = gameObject.transform.Find("ContentDlg/TextAdvantagesValue").GetComponent<tk2dTextMesh>();
		vip_level_ui = GetComponentInChildren<VipLevelUI>();

		btn_ok.action_click += onBtnOk;

		base.Awake ();
	}
	
	void OnEnable () {
		if (is_started) {
			init ();
		}
	}

	// Use this for initialization
	void Start () {
		is_started = true;
		init ();
	}
	
	void init() {
		byte vip_level = GlobalCache.p_viewer.vip_info.vip_level;
		
		vip_level_ui.drawLevel (vip_level);

		tm_advantages_value.text = VipTextOpportunitiesFactory.get (vip_level);
	}
	
	void onBtnOk() {
		closeDlg ();
	}

	protected override void onChangeLanguage () {
		btn_ok.setName(BaseS.OK);
		setSubtitle (DialogsS.DLG_VIP_LEVEL_CHANGED_SUBTITLE);
		tm_advantages_title.text = DialogsS.DLG_VIP_LEVEL_CHANGED_ADV_TITLE;
	}
}
