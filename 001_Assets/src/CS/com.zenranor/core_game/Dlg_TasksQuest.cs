/*
 * Shows a dialog with daily and weekly task lists on two tabs. Awake finds the two content panels,
 * the reset timers and the tab sign icons, then starts both timers from the viewer's awards info.
 * Tab changes and award events all lead to init. Init refills only the selected tab's list, clears
 * that tab's sign icon and lights the other tab's icon if that tab has done tasks. Award event
 * handlers stay subscribed only while the dialog is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgTasksQuest : DlgBase
{
	private tk2dUIToggleButtonGroup tb_group;
	private SubTitle sub_title;
	private TasksContent tasks_content_daily;
	private TasksContent tasks_content_weekly;
	private TimerQuestUI timer_daily;
	private TimerQuestUI timer_weekly;
	private SignIconUI sign_icon_daily;
	private SignIconUI sign_icon_weekly;
	/// <summary>
	/// Starts false, so onChange ignores its first call; this class only ever sets it to true.
	/// </summary>
	private bool is_change_tabs;
	
	protected override void Awake()
	{	
		tb_group = gameObject.GetComponentInChildren<tk2dUIToggleButtonGroup>();
		sub_title = gameObject.GetComponentInChildren<SubTitle>();
		sub_title.sendMessageTarget = gameObject;
		tasks_content_daily =  transform.Find("ContentDlg/TasksContent0").GetComponent<TasksContent>();
		tasks_content_weekly = transform.Find("ContentDlg/TasksContent1").GetComponent<TasksContent>();
		timer_daily = sub_title.transform.parent.Find("Timer0").GetComponent<TimerQuestUI>();
		timer_weekly = sub_title.transform.parent.Find("Timer1").GetComponent<TimerQuestUI>();
		sign_icon_daily = transform.Find("ContentDlg/ContentTabs/TabsGroup/Tablit0").GetComponentInChildren<SignIconUI>();
		sign_icon_weekly = transform.Find("ContentDlg/ContentTabs/TabsGroup/Tablit1").GetComponentInChildren<SignIconUI>();
		timer_daily.initTimer(true, GlobalCache.p_viewer.awards_info.timeToResetOfDailyTasks);
		timer_weekly.initTimer(false, GlobalCache.p_viewer.awards_info.timeToResetofWeeklyTasks);
		base.Awake();
	}
	
	/// <summary>
	/// The first call only arms is_change_tabs and returns. Every later call rebuilds the chosen
	/// tab.
	/// </summary>
	public void onChange(int selected_id)
	{
		if (is_change_tabs == false)
		{
			is_change_tabs = true;
			return;
		}	
			
		init(selected_id);
	}

	/// <summary>
	/// Rebuilds the tab directly after setting the index, so the content is filled even when
	/// onChange swallows this change.
	/// </summary>
	public void changeTabs(int select_tab)
	{
		tb_group.SelectedIndex = select_tab;
		init(select_tab);
	}

	private void OnEnable()
	{
		ClientEventManagerAwards.onTaskDone += onTaskDone;
		ClientEventManagerAwards.onAwardsGot += onAwardsGot;
		ClientEventManagerAwards.onUserAwards += onUserAwards;
	}
	
	private void OnDisable()
	{
		ClientEventManagerAwards.onTaskDone -= onTaskDone;
		ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
		ClientEventManagerAwards.onUserAwards -= onUserAwards;
	}
	
	/// <summary>
	/// Each award event rebuilds whichever tab is selected now, not the tab the event belongs to.
	/// </summary>
	private void onTaskDone(AwardId award_id, byte new_award_level)
	{
		init(tb_group.SelectedIndex);
	}
	
	private void onAwardsGot(AwardId award_id, byte award_level, int unit_which_getting)
	{
		init(tb_group.SelectedIndex);
	}
	
	private void onUserAwards()
	{
		init(tb_group.SelectedIndex);
	}
	
	/// <summary>
	/// Only indices 0 and 1 do anything; any other value leaves lists and icons as they are. For
	/// example, select_tab 1 fills the weekly list, clears the weekly sign and lights the daily
	/// sign only if hasDoneDailyTasks is true.
	/// </summary>
	private void init(int select_tab)
	{
		if (select_tab == 0)
		{
			tasks_content_daily.init(GlobalCache.p_viewer.awards_info.doneDailyTasks(), GlobalCache.p_viewer.awards_info.todoDailyTasks());
			sign_icon_daily.initSignIcon(false);
			bool sign = GlobalCache.p_viewer.awards_info.hasDoneWeeklyTasks();
			sign_icon_weekly.initSignIcon(sign);
		}
		else if (select_tab == 1)
		{
			tasks_content_weekly.init(GlobalCache.p_viewer.awards_info.doneWeeklyTasks(), GlobalCache.p_viewer.awards_info.todoWeeklyTasks());
			sign_icon_weekly.initSignIcon(false);
			bool sign = GlobalCache.p_viewer.awards_info.hasDoneDailyTasks();
			sign_icon_daily.initSignIcon(sign);
		}
	}

	protected override void onChangeLanguage()
	{
		setTitle(DialogsS.DLG_TASKS_QUEST_TITLE);

		// List order matches the tabs: the daily title comes first for Tablit0, then the weekly
		// title for Tablit1.
		List<string> tabs_txt = new List<string>();
		tabs_txt.Add(DialogsS.DLG_TASKS_QUEST_TAB_0);
		tabs_txt.Add(DialogsS.DLG_TASKS_QUEST_TAB_1);
		sub_title.renameTabs(tabs_txt);
	}
}
