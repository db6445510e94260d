/*
 * Builds what the posts screen shows and claims from viewer data: bonus points, subscription
 * bonuses and prizes from the top rankings, each turned into award entries through
 * AwardBaseUIFactory. hasAnyPosts reports whether any of these, or a system message, is waiting.
 * Bonus points are claimed through the server and cleared locally once the claim succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PostModel {
	public static bool hasBonusPoints {
		get {
			return GlobalCache.p_viewer.bonus_points > 0;
		}
	}

	/// <summary>
	/// Each bonus point is worth 50 crystals and 500 gold, so 3 points give 150 crystals and 1500
	/// gold.
	/// </summary>
	public static List<TaskAwardBase> taskAwardsForBonusPoints() {
		return new List<TaskAwardBase>() {
			AwardBaseUIFactory.getTaskAwardCrystal(GlobalCache.p_viewer.bonus_points * 50),
			AwardBaseUIFactory.getTaskAwardGold(GlobalCache.p_viewer.bonus_points * 500)
		};
	}

	/// <summary>
	/// A bonus type with a value of 0 is left out, so the list can be empty.
	/// </summary>
	public static List<TaskAwardBase> taskAwardsForSubscriptions() {
		List<TaskAwardBase> list = new List<TaskAwardBase>();
		if ( GlobalCache.p_viewer.subscriptions.crystal_bonus_for_subscription > 0 ) {
			list.Add(AwardBaseUIFactory.getTaskAwardCrystal(GlobalCache.p_viewer.subscriptions.crystal_bonus_for_subscription));
		}
		if ( GlobalCache.p_viewer.subscriptions.raid_ticket_bonus_for_subscription > 0 ) {
			list.Add(AwardBaseUIFactory.getTaskAwardRaidTickets(GlobalCache.p_viewer.subscriptions.raid_ticket_bonus_for_subscription));
		}
		return list;
	}

	public static List<TaskAwardBase> taskAwardsForTop(OnePrizeForTop prize) {
		List<TaskAwardBase> list = new List<TaskAwardBase>();
		if ( prize.crystal_money_count > 0 ) {
			list.Add(AwardBaseUIFactory.getTaskAwardCrystal(prize.crystal_money_count));
		}
		if ( prize.gold_money_count > 0 ) {
			list.Add(AwardBaseUIFactory.getTaskAwardGold(prize.gold_money_count));
		}
		return list;
	}

	/// <summary>
	/// Returns true as soon as one source has something waiting.
	/// </summary>
	public static bool hasAnyPosts() {
		if ( SystemMessagesModel.hasActualMessage() ) {
			return true;
		}
		if ( hasBonusPoints ) {
			return true;
		}
		if ( GlobalCache.p_viewer.subscriptions.hasBonusesForSubscriptions() ) {
			return true;
		}
		if ( GlobalCache.p_viewer.person_prizes_for_top.prizes_for_top.Count > 0 ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only after the server accepts the claim are the local points set to 0 and the client event
	/// raised.
	/// </summary>
	public static bool getMoneyForBonusPoints() {
		Dbg.logFormat("PostModel.getMoneyForBonusPoints()   bonus_points {0}", GlobalCache.p_viewer.bonus_points);
		bool result = ServerMain.getMoneyForBonusPoints();
		if ( result ) {
			GlobalCache.p_viewer.bonus_points = 0;
			ClientEventManagerMain.onBonusPointsReceived();
		}
		return result;
	}
}
