/*
 * Browsable VIP level page. Start, and every later enable, reads the player's VIP info, picks a
 * starting level and draws that level's badge, neighbouring levels and perks text. The prev and
 * next buttons move cur_vip_level by one and redraw. The points bar and need-points text always
 * show progress toward the player's own next level, not the page being viewed.
 */
using UnityEngine;

public class DlgVipInfo : DlgBase {

	private GameObject 		 	go_prev;
	private GameObject 		 	go_next;

    private tk2dTextMesh 		tm_look_prev;
    private tk2dTextMesh			tm_look_next;

	// Texts previous vip number;
	private tk2dTextMesh	 		tm_prev_vip;
	// Texts next vip number;
	private tk2dTextMesh	 		tm_next_vip;

	// Buttons look previous page;
	private ButtonScript 		bs_prev;
	// Buttons look next page;
	private ButtonScript 		bs_next;

	private PointsBarUI	 		points_bar;
	private tk2dTextMesh 		tm_need_points_to_vip;
    
	private tk2dTextMesh 		tm_opportunities;

	// Control array vip.
	private VipLevelUI	 		vip_level_ui;

	private Vip 				vip_info;

	/// <summary>
	/// Guards OnEnable: Unity runs OnEnable before Start on first activation, so the first init
	/// comes from Start and later ones from OnEnable.
	/// </summary>
	private bool 				is_started;
	private int 				cur_vip_level;

	private float 				BAR_ANIM_TIME = 0.35f;

	protected override void Awake () {

		go_prev = gameObject.transform.Find ("ContentDlg/ContentPrev").gameObject;
		go_next = gameObject.transform.Find ("ContentDlg/ContentNext").gameObject;
		
		tm_look_prev = go_prev.transform.Find ("TextLook").GetComponent<tk2dTextMesh> ();
		tm_look_next = go_next.transform.Find ("TextLook").GetComponent<tk2dTextMesh> ();

		tm_prev_vip = go_prev.transform.Find ("TextVipLevel").GetComponent<tk2dTextMesh> ();
		tm_next_vip = go_next.transform.Find ("TextVipLevel").GetComponent<tk2dTextMesh> ();

		bs_prev = go_prev.GetComponentInChildren<ButtonScript>();
		bs_next = go_next.GetComponentInChildren<ButtonScript> ();
        
        vip_level_ui = GetComponentInChildren<VipLevelUI>();

		bs_prev.action_click += onLookPrev;
		bs_next.action_click += onLookNext;

        points_bar = GetComponentInChildren<PointsBarUI>();
        points_bar.init(show_text: true);
        tm_need_points_to_vip = gameObject.transform.Find("ContentDlg/ContentSubTitle/TextNeedPoints").GetComponent<tk2dTextMesh>();

	    tm_opportunities = gameObject.transform.Find("ContentDlg/ContentInfo/TextVipOpportunities").GetComponent<tk2dTextMesh>();

		base.Awake ();
	}

	void OnEnable () {
		if (is_started) {
			init ();
		}
	}

	// Use this for initialization
	void Start () {
		init ();
		is_started = true;
	}

	void init() {
		vip_info = GlobalCache.p_viewer.vip_info;

		// Starting page: level 1 when hasMinVipLevel is true, the player's own level when
		// hasMaxVipLevel is true, otherwise the level above; for example, a player at level 4
		// opens on 5.
		if (vip_info.hasMinVipLevel ()) {
			cur_vip_level = 1;
		} else if (vip_info.hasMaxVipLevel ()) {
			cur_vip_level = vip_info.vip_level;
		} else {
			cur_vip_level = vip_info.vip_level + 1;
		}

        show();
	}

	void show() {
        vip_level_ui.drawLevel((byte)cur_vip_level);

		int prev_vip_level = cur_vip_level - 1;
		int next_vip_level = cur_vip_level + 1;

		// Prev is hidden when isMinVipLevel is true for the level below; next is hidden above 15,
		// so the page for level 15 has no next button.
		if (vip_info.isMinVipLevel (prev_vip_level)) {
			go_prev.SetActive(false);
		} else {
            go_prev.SetActive (true);
            tm_prev_vip.text = CommonUIFuncs.vipLevel((byte)prev_vip_level);
		}
		if (next_vip_level > 15) {
			go_next.SetActive(false);
		} else {
		    go_next.SetActive (true);
            tm_next_vip.text = CommonUIFuncs.vipLevel((byte)next_vip_level);
		}

		// Three cases: if the page's level is already reached, the bar and text are hidden; if the
		// player is at max, only the level-15 label is shown; otherwise the bar and text show
		// progress to the player's next level.
		if (vip_info.hasVipLevel ((byte)cur_vip_level)) {
			tm_need_points_to_vip.gameObject.SetActive(false);
            points_bar.gameObject.SetActive(false);
        } else if (vip_info.hasMaxVipLevel ()) {
            points_bar.gameObject.SetActive(false);
            tk2dTextMeshExpands.textWith2Colors(tm_need_points_to_vip, "{0}", TextGradient.YELLOW, CommonUIFuncs.vipLevel(15));
		} else {

		    int next_level = vip_info.vip_level + 1;
		    int points_to_level = Vip.pointsToLevel((byte)next_level);

		    // Example: at level 4 with 300 points and pointsToLevel(5) = 500, the bar shows 300 of
		    // 500 and the text asks for 200 more.
		    int need_points = points_to_level - vip_info.vip_points;

		    points_bar.gameObject.SetActive(true);
		    points_bar.setPointsBar(vip_info.vip_points, points_to_level, 0, BAR_ANIM_TIME, 0.0f);
		    tm_need_points_to_vip.gameObject.SetActive(true);
            tk2dTextMeshExpands.textWith3Colors(tm_need_points_to_vip, DialogsS.DLG_VIP_INFO_NEED_POITS, TextGradient.RED, need_points, TextGradient.YELLOW, CommonUIFuncs.vipLevel((byte)next_level));
		}

		tm_opportunities.text = VipTextOpportunitiesFactory.get((byte)cur_vip_level);
	}
	
	void onLookNext() {
		cur_vip_level++;
		show ();
	}

	void onLookPrev() {
		cur_vip_level--;
		show ();
	}
    
	protected override void onChangeLanguage () {
		tm_look_prev.text = DialogsS.DLG_VIP_INFO_SHOW;
		tm_look_next.text = DialogsS.DLG_VIP_INFO_SHOW;
	}
}
