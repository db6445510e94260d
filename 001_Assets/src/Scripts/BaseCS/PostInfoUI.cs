/*
 * Shows one mail entry: a description text, a grid of award items, and a click action that opens
 * the award dialog. Each init variant sets the text and stores a closure, and that closure hands
 * the dialog a callback which makes the matching model request for the reward. Items are added by
 * init and removed only in clear when the object is disabled. clear also resets the text gradient
 * to white.
 */
using System.Collections.Generic;
using UnityEngine;

public class PostInfoUI : MonoBehaviour, IScrollableGameObject
{
	private tk2dTextMesh tm_descr;

	private GridLayout gl_awards;

	private System.Action click_action;

	private void Awake()
	{
		tm_descr = GetComponentInChildren<tk2dTextMesh>();
		gl_awards = GetComponentInChildren<GridLayout>();
	}

	/// <summary>
	/// A system message carries no awards and no click action, so the grid is left untouched.
	/// </summary>
	public void initPresavedSystemMessage()
	{
		tk2dTextMeshExpands.gradient(tm_descr, TextGradient.LIME);
		tm_descr.text = BaseStrings.getPresavedSystemMessageById(GlobalCache.sysMessageId);
		click_action = null;
	}

	public void initBonusPoints(List<TaskAwardBase> awards)
	{
		tm_descr.text = DialogsS.DLG_AWARD_COMMON_DESC_BASE;
		click_action = delegate
		{
			System.Action handCall = delegate
			{
				PostModel.getMoneyForBonusPoints();
			};
			Managers.dlgManager().addDlgAward(awards, DialogsS.DLG_AWARD_COMMON_DESC_BASE, handCall);
		};
		init(awards);
	}

	public void initSubscription(List<TaskAwardBase> awards, short bonus_for_days)
	{
		string days = TimeStringFormatFactory.getDays(bonus_for_days);
		tk2dTextMeshExpands.textWith2Colors(tm_descr, BaseS.POST_SUBSCRIPTION, TextGradient.YELLOW, days);
		click_action = delegate
		{
			System.Action handCall = delegate
			{
				BankModel.getBonusesForSubscriptions();
			};
			string title_dialog_s = string.Format(BaseS.POST_SUBSCRIPTION, string.Format("^3{0}^0", days));
			Managers.dlgManager().addDlgAward(awards, title_dialog_s, handCall);
		};
		init(awards);
	}

	public void initTop(List<TaskAwardBase> awards, OnePrizeForTop prize)
	{
		// The prize time is converted from its stored value and formatted with DateTime.ToString
		// in the current culture. The same string feeds both the text and the dialog title.
		string prize_time = MyTime.dateTimeFromULTime(prize.prize_time).ToString();
		tk2dTextMeshExpands.textWith3Colors(tm_descr, BaseS.POST_TOP, TextGradient.YELLOW, prize.place_in_arena_offline, TextGradient.YELLOW, prize_time);
		click_action = delegate
		{
			System.Action handCall = delegate
			{
				PrizeForTopModel.getOnePrizeForTop(prize.prize_time);
			};
			string title_dialog_s = string.Format(BaseS.POST_TOP, string.Format("^3{0}^0", prize.place_in_arena_offline), string.Format("^3{0}^0", prize_time));
			Managers.dlgManager().addDlgAward(awards, title_dialog_s, handCall);
		};
		init(awards);
	}

	private void init(List<TaskAwardBase> tasks_awards)
	{
		foreach (TaskAwardBase tasks_award in tasks_awards)
		{
			this.mySpawnItem(ItemsUIIds.AWARD_TASK_ITEM, gl_awards.transform, tm_descr.SortingLayer).GetComponent<AwardBaseUI>().initAward(tasks_award);
		}
		gl_awards.updatePos();
	}

	private void OnDisable()
	{
		clear();
	}

	private void clear()
	{
		this.myDespawnItems(gl_awards);
		tk2dTextMeshExpands.gradient(tm_descr, TextGradient.WHITE);
	}

	/// <summary>
	/// Does nothing for an entry without a click action, such as a system message.
	/// </summary>
	public void click()
	{
		if (click_action != null)
		{
			click_action();
		}
	}
}
