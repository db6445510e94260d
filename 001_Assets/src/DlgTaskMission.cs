/*
 * Shows a task mission that asks for a number of a given rune, lists its awards, and drives the
 * task through opening, being made and claiming the award. init fills the texts and the award
 * grid, then setTaskState shows exactly one of three buttons for the mission's current state.
 * Opening the task and claiming the award are server round trips. Each handler subscribes to the
 * matching event and calls MissionModel. The event handler then unsubscribes and either re-runs
 * setTaskState or closes the dialog and opens the award dialog.
 */
using UnityEngine;

public class DlgTaskMission : DlgBase
{

	public ButtonScript bs_get_prises;
	//---------------------------------------------
	private RuneItemUI need_rune_item;
	private tk2dTextMesh tm_need_rune_name;
	private tk2dTextMesh tm_need_rune_rank;
	private tk2dTextMesh tm_need_title;
	private tk2dTextMesh tm_has_title;
	private tk2dTextMesh tm_need_count;
	private tk2dTextMesh tm_has_count;
	private tk2dTextMesh tm_award_title;
	private tk2dTextMesh tm_state_task;
	//---------------------------------------------
	private tk2dUIScrollableArea scroll;
	private GridLayout gl_award;
	//---------------------------------------------
	private MissionId mission_idx;
	private TaskMissionDoneInfo m_state;


	protected override void Awake()
	{
		need_rune_item = transform.Find("ContentDlg/ContentDesc/ContentNeededRune").GetComponentInChildren<RuneItemUI>();
		tm_need_rune_name = transform.Find("ContentDlg/ContentDesc/ContentNeededRune/NeedRuneName").GetComponent<tk2dTextMesh>();
		tm_need_rune_rank = transform.Find("ContentDlg/ContentDesc/ContentNeededRune/NeedRuneRank").GetComponent<tk2dTextMesh>();
		tm_need_title = transform.Find("ContentDlg/ContentDesc/ContentFoundRune/NeedRuneTitle").GetComponent<tk2dTextMesh>();
		tm_has_title = transform.Find("ContentDlg/ContentDesc/ContentFoundRune/HasRuneTitle").GetComponent<tk2dTextMesh>();
		tm_need_count = transform.Find("ContentDlg/ContentDesc/ContentFoundRune/NeedRuneCount").GetComponent<tk2dTextMesh>();
		tm_has_count = transform.Find("ContentDlg/ContentDesc/ContentFoundRune/HasRuneCount").GetComponent<tk2dTextMesh>();
		tm_award_title = transform.Find("ContentDlg/ContentAward/TextTitleAward").GetComponent<tk2dTextMesh>();
		tm_state_task = transform.Find("ContentDlg/StateTaskTM").GetComponent<tk2dTextMesh>();
		scroll = transform.Find("ContentDlg/ContentAward/ScrollRect").GetComponent<tk2dUIScrollableArea>();
		// The grid sits in the scroll's content container, so drawAwards can resize the scrollable
		// length.
		gl_award = scroll.contentContainer.GetComponent<GridLayout>();
		//---------------------------------------------
		btn_ok.action_click += onClickGetTask;
		btn_cancel.action_click += closeDlg;
		//---------------------------------------------
		base.Awake();
	}

	public void init(TaskMissionDoneInfo m_state)
	{
		this.m_state = m_state;
		mission_idx = m_state.getMissionId();
		Dbg.logFormat("DlgTaskMission.init( map_id {0}, mission_id {1} )", mission_idx.map_id, mission_idx.mission_id);

		setTitle(MissionNames.getMissionName(mission_idx, true));
		setSubtitle(MissionNames.getMissionDescr(mission_idx));

		RuneItem need_rune = GlobalCache.getRuneItem(m_state.neededRuneItemId);
		int need_count = m_state.neededCount;
		int has_count = GlobalCache.p_viewer.getRunesCnt(need_rune.rune_item_id);

		need_rune_item.initRuneItem(need_rune, true);

		RuneInfoStrings rune_info = ShopRuneInfoStrings.getRuneItemInfo(need_rune.rune_item_id);
		tk2dTextMeshExpands.scaledOneLineText(tm_need_rune_name, rune_info.name);
		tm_need_rune_rank.text = rune_info.rank;

		tm_need_count.text = string.Format("^1{0}^0", string.Format("x{0}", need_count));
		// The has-count uses a different markup code when it falls short: with a need of 3, having
		// 1 gives "^7x1^0", while having 3 gives "^1x3^0", like the need line.
		tm_has_count.text = string.Format(has_count >= need_count ? "^1{0}^0" : "^7{0}^0", string.Format("x{0}", has_count));

		drawAwards();
		setTaskState();

		// Undone in OnDisable or after a successful claim.
		bs_get_prises.action_click += onClickGetPrizes;
	}

	private void OnDisable()
	{
		bs_get_prises.action_click -= onClickGetPrizes;
	}

	private void drawAwards()
	{
		foreach(TaskAwardBase award in m_state.taskAwards)
		{
			AwardBaseUI award_ui = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform).GetComponent<AwardBaseUI>();
			award_ui.initAward(award, 0f);
		}
		// Called once after all items are spawned, so the grid positions them and sets the scroll
		// length.
		gl_award.updatePosAndContentLength(scroll, true);
	}

	/// <summary>
	/// Hides all three buttons, then shows one by state: open the task, claim the award, or close
	/// while the task is being made.
	/// </summary>
	private void setTaskState()
	{
		((Component) btn_ok).gameObject.SetActive(false);
		((Component) btn_cancel).gameObject.SetActive(false);
		((Component) bs_get_prises).gameObject.SetActive(false);

		if(MissionModel.canOpenTaskMission(mission_idx.map_id, mission_idx.mission_id))
		{
			((Component) btn_ok).gameObject.SetActive(true);
			tm_state_task.text = DialogsS.DLG_TASK_MISSION_TM_STATE_GET_THE_TASK;
			// If the viewer already meets the requirements, the task is opened at once, and
			// onTaskMissionOpened then runs setTaskState again for the new state.
			if(MissionModel.hasViewerTaskRequirements(mission_idx.map_id, mission_idx.mission_id))
			{
				onClickGetTask();
			}
		}
		else if(MissionModel.canGetTaskMissionAward(mission_idx.map_id, mission_idx.mission_id))
		{
			((Component) bs_get_prises).gameObject.SetActive(true);
			tm_state_task.text = DialogsS.DLG_TASK_MISSION_TM_STATE_MISSION_DONE;
		}
		else
		{
			((Component) btn_cancel).gameObject.SetActive(true);
			tm_state_task.text = DialogsS.DLG_TASK_MISSION_TM_MAKING_TASK;
		}
	}

	private void onClickGetTask()
	{
		// Subscribed before the request so the opened event is not missed; the handler removes
		// itself after one call.
		ClientEventManagerMissions.onTaskMissionOpened += onTaskMissionOpened;
		MissionModel.openTaskMission(mission_idx);
	}

	private void onTaskMissionOpened(MissionId mission_idx)
	{
		ClientEventManagerMissions.onTaskMissionOpened -= onTaskMissionOpened;
		setTaskState();
	}


	private void onClickGetPrizes()
	{
		// If MissionModel refuses the claim, nothing subscribes and the button stays hooked for
		// another try.
		if (MissionModel.getTaskMissionAward(mission_idx))
		{
			ClientEventManagerMissions.onTaskMissionAwardGot += onTaskMissionAwardGot;
			if(m_state.hasShopItemAward)
			{
				ClientEventManagerInventory.onNewUserItem += onNewUserItemOnUnit;
			}
			// Unhooked after a successful request, so repeated clicks do not claim again.
			bs_get_prises.action_click -= onClickGetPrizes;
		}
	}

	private void onTaskMissionAwardGot(MissionId mission_idx)
	{
		ClientEventManagerMissions.onTaskMissionAwardGot -= onTaskMissionAwardGot;
		// With a shop-item award the dialog waits for onNewUserItemOnUnit instead, which needs the
		// unit the item went to.
		if(m_state.hasShopItemAward)
		{
			return;
		}
		closeDlg();
		Managers.dlgManager().addDlgAwardTaskMission(m_state);
	}

	/// <summary>
	/// Removes both handlers and records the receiving unit's barrack item id on every shop-item
	/// award, then shows the award dialog with that data.
	/// </summary>
	private void onNewUserItemOnUnit(UserItem user_item, UnitHero unit_hero)
	{
		ClientEventManagerMissions.onTaskMissionAwardGot -= onTaskMissionAwardGot;
		ClientEventManagerInventory.onNewUserItem -= onNewUserItemOnUnit;
		foreach(TaskAwardBase award in m_state.taskAwards)
		{
			if(award.task_award_type == TaskAwardType.TAT_SHOPITEM)
			{
				(award as TaskAwardShopItem).goal_barrack_item_id = unit_hero.barrackItemId;
			}
		}
		closeDlg();
		Managers.dlgManager().addDlgAwardTaskMission(m_state);
	}

	public override void closeDlg()
	{
		// Despawns the award items before the base close, so the grid is empty the next time
		// drawAwards fills it.
		despawnItems(gl_award);
		base.closeDlg();
	}

	protected override void onChangeLanguage()
	{
		tm_need_title.text = DialogsS.DLG_TASK_MISSION_NEED_RUNE;
		tm_has_title.text = DialogsS.DLG_TASK_MISSION_HAS_RUNE;
		tm_award_title.text = DialogsS.DLG_TASK_MISSION_AWARDS;
		btn_ok.setName(BaseS.OK);
		btn_cancel.setName(DialogsS.DLG_TASK_MISSION_BTN_CLOSE);
		bs_get_prises.setName(BaseS.TAKE);
	}

}
