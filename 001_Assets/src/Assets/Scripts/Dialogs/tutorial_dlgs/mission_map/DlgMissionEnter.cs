/*
 * Entry dialog for a fight mission. initMissionEnter takes the mission's done-state, fills title
 * and description, shows stars and a points bar, spawns award items into a scrollable grid, and
 * sets up the battle and raid buttons. Battle opens the prepare-battle dialog and raid opens the
 * prepare-raid dialog, both with the state kept in m_state. Spawned award items stay in the grid
 * until closeDlg despawns them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgMissionEnter : DlgBase {

    private MissionStarUI			mission_star_ui;
	private PointsBarUI 			mission_points_bar;

    private GameObject go_ava_task;

    private tk2dTextMesh 			tm_passing_cnt;
    private tk2dTextMesh            tm_prizes_title;
    private tk2dTextMesh            tm_no_prize;
    private tk2dUIScrollableArea    scroll;

    private GridLayout              gl_award;

	public ButtonScript btn_reid;

	private MissionId               mission_idx;
	private FightMissionDoneInfo    m_state;
    
	// Rules are not enough units, not enought crystals;
	private bool 					cur_chances_error;

	// Confirm for reid;
	private bool 					can_stars_reid;

	protected override void Awake () {
        // The handler ignores which dialog it is given and only refreshes the 3D units.
        SkyViewEventManager.closeDlg += OnClickClose;

        mission_star_ui = GetComponentInChildren<MissionStarUI>();
        mission_points_bar = GetComponentInChildren<PointsBarUI>();
        mission_points_bar.onDowntk2dUIItem += onPointsBarDowntk2dUIItem;

        // Children are found by hierarchy path; if the prefab layout changes, Find returns null
        // and the member access that follows throws.
        go_ava_task = gameObject.transform.Find("ContentDlg/Content/ContentDesc/AvaTutorial").gameObject;

        tm_passing_cnt  = gameObject.transform.Find("ContentDlg/Content/ContentBtn/TextPassingCount").GetComponent<tk2dTextMesh>();
        tm_prizes_title = gameObject.transform.Find("ContentDlg/Content/ContentPrize/TextTitlePrize").GetComponent<tk2dTextMesh>();
        tm_no_prize     = gameObject.transform.Find("ContentDlg/Content/ContentPrize/TextPrizeDone").GetComponent<tk2dTextMesh>();
        scroll          = gameObject.transform.Find("ContentDlg/Content/ContentPrize/ScrollRect").GetComponentInChildren<tk2dUIScrollableArea>();
        
        gl_award        = scroll.contentContainer.GetComponent<GridLayout>();

		btn_ok.action_click += onClickBtnBattle;
		btn_cancel.action_click += closeDlg;

		btn_reid.action_click += onClickBtnReid;
		btn_reid.onDownUIItem += onDownBtnReid;
		
		base.Awake ();
	}

	public void initMissionEnter(FightMissionDoneInfo m_state) {
        // Stored first because showPrizeList and initButtons read m_state instead of taking it as
        // a parameter.
        this.m_state = m_state;
        mission_idx = m_state.getMissionId();

        Dbg.logFormat("DlgMissionEnter.initMissionEnter( map_id {0}, mission_id {1} )", mission_idx.map_id, mission_idx.mission_id);

        setTitle(MissionNames.getMissionName(mission_idx, true));
		setSubtitle(MissionNames.getMissionDescr(mission_idx));

		// The stars and points bar appear only for missions with stars. The bar starts hidden and
		// shows only below 3 stars: for example, 2 stars with curPoints 40 and
		// neededPointsForCurStar 100 draws a bar at 40 of 100.
		bool show = MissionModel.hasMissionStars(mission_idx.map_id, mission_idx.mission_id);
		mission_star_ui.gameObject.SetActive(show);
        mission_points_bar.gameObject.SetActive(false); 
        
		if (show) {
			mission_star_ui.setStars(m_state.view_stars, true);
            
            if (m_state.stars < 3) {
                mission_points_bar.gameObject.SetActive(true);
                mission_points_bar.setPointsBar(m_state.curPoints, m_state.neededPointsForCurStar, 0, 0.3f, 0);
            }
		}

        showPrizeList(MissionModel.getMissionRunesInfo(m_state));

        initButtons();

        setActiveAvaTask();
    }

    void showPrizeList(List<MissionRuneInfo> runes_info_list) {
        
        // The soul award is spawned first, and only when the soul id is non-zero and the state
        // allows an award; it is initialised with the isLittleMission flag, while rune awards get
        // their chance.
        if (m_state.fightMission.soul_id != 0 && m_state.canGetAward) {
            TaskAwardSoul soul_award = AwardBaseUIFactory.getTaskAwardSoul(m_state.fightMission.soul_id, SoulModel.soulsInMission(m_state));
            spawnItem(ItemsUIIds.AWARD_CHANCE_ITEM, gl_award.transform).GetComponent<AwardChanceUI>().initAward(soul_award, m_state.fightMission.isLittleMission);
        }

        TaskAwardRuneItem rune_award = null;
        foreach (MissionRuneInfo info in runes_info_list) {
            rune_award = AwardBaseUIFactory.getTaskAwardRuneItem(info.rune_item_id, info.cur_cnt_available);
            spawnItem(ItemsUIIds.AWARD_CHANCE_ITEM, gl_award.transform).GetComponent<AwardChanceUI>().initAward(rune_award, info.cur_chance);
        }

        // After spawning, the grid lays out its children and sets the scroll content length; if
        // nothing was spawned, childCount is 0 and the no-prize text is shown instead.
        gl_award.updatePosAndContentLength(scroll, true);

        bool has_some = (gl_award.childCount > 0);

        tm_no_prize.gameObject.SetActive(!has_some);
    }

	void initButtons() {
		// Raid needs at least 3 stars; little missions hide the raid button entirely and show the
		// passing-count label in its place.
		can_stars_reid = m_state.stars >= 3;
		
        
        if (m_state.fightMission.isLittleMission) {
			btn_reid.gameObject.SetActive(false);
			tm_passing_cnt.gameObject.SetActive(true);
		} else {
            tm_passing_cnt.gameObject.SetActive(false);
			btn_reid.gameObject.SetActive(true);
			btn_reid.setInteractive(can_stars_reid);
		}
		

		btn_cancel.gameObject.SetActive(false);
		btn_ok.gameObject.SetActive(true);

		// Reset on every init; OK is interactive exactly when this flag is false.
		cur_chances_error = false;
		btn_ok.setInteractive(!cur_chances_error);
	}

	void onClickBtnBattle() {
		Dbg.log("DlgMissionEnter.onClickBtnBattle()", true);

		if (cur_chances_error) {
			Managers.tipManager().AddTooltipMessage(DialogsS.PREPARE_BATTLE_MESSAGE_TYPE4);
			return;
		}
		Managers.dlgManager().addDlgPrepareBattle(m_state);
	}

	void onClickBtnReid() {
		Dbg.log("DlgMissionEnter.onClickBtnReid()", true);
		Managers.dlgManager().addDlgPrepareRaid(m_state);
	}

	/// <summary>
	/// Press handler, separate from the click handler: while raid is locked it shows a tooltip
	/// anchored at the pressed item.
	/// </summary>
	void onDownBtnReid(tk2dUIItem uiitem) {
		if (!can_stars_reid) {
			Managers.tipManager().AddTooltipInfo(string.Format(DialogsS.DLG_MISSION_ENTER_TIP_REID_NOT_ENABLE, 
			                                                   4), uiitem);
			return;
		}
	}

	void OnClickClose(DlgBase dlg_base) {
		SkyViewEventManager.onRefreshUnit3d ();
	}

    /// <summary>
    /// The task avatar is shown only for map 0, mission 3; every other mission hides it.
    /// </summary>
    void setActiveAvaTask() {
        switch (mission_idx.map_id) {
            case 0:
                switch (mission_idx.mission_id) {
                    case 3:
                        setActiveAvaTask(true);
                        break;
                    default:
                        setActiveAvaTask(false);
                        break;
                }
                break;
            default:
                setActiveAvaTask(false);
                break;
        }
    }

    void setActiveAvaTask(bool enable) {
        if (go_ava_task.activeSelf != enable) {
            go_ava_task.SetActive(enable);
        }
    }

    /// <summary>
    /// Despawns the award items before the base close, because showPrizeList only adds to the grid
    /// and never clears it.
    /// </summary>
    public override void closeDlg() {
        despawnItems(gl_award);
        base.closeDlg();
    }

    void onPointsBarDowntk2dUIItem(tk2dUIItem uiitem) {
        Managers.tipManager().AddTooltipInfo(DialogsS.DLG_MISSION_ENTER_POINT_BAR, uiitem);
    }
    
    protected override void onChangeLanguage () {
        tm_passing_cnt.text = DialogsS.DLG_PREPARE_BATTLE_PASSING_LABEL;
        tm_prizes_title.text = DialogsS.DLG_MISSION_ENTER_AWARDS;
        tm_no_prize.text = DialogsS.DLG_MISSION_ENTER_AWARDS_DONE;
        btn_ok.setName(DialogsS.DLG_MISSION_ENTER_BTN_BATTLE);
        btn_cancel.setName(BaseS.CLOSE);
        btn_reid.setName(DialogsS.DLG_MISSION_ENTER_BTN_REID);
    }
}
