/*
 * Applies viewer profile messages by letting ParsePerson, or the viewer's own money object, read
 * the payload. These cover money, stones, VIP, level, rate, chests, subscriptions, offers, name
 * and tickets. It then raises ServerEventManagerMain events, or ServerEventManagerBank events for
 * subscriptions and offers. Parsing runs before each event, so listeners see data already updated.
 * onViewerRate compares values saved before parsing with those after it and raises a second event
 * when the rank or its level differs.
 */
using System.Collections.Generic;
using UnityEngine;

public class PersonHandlers
{
	public static void onViewerMoney(MyBinaryReader bytes)
	{
		// Money is read in place into the viewer's existing money object rather than through
		// ParsePerson.
		GlobalCache.p_viewer.money.fromBytes(bytes);
		ServerEventManagerMain.onViewerMoney.Invoke();
	}

	public static void onViewerStones(MyBinaryReader bytes)
	{
		ParsePerson.parseStones(bytes);
		ServerEventManagerMain.onViewerStones.Invoke();
	}

	public static void onVip(MyBinaryReader bytes)
	{
		ParsePerson.parseVip(bytes);
		ServerEventManagerMain.onVip.Invoke();
	}

	public static void onViewerLevel(MyBinaryReader bytes)
	{
		ParsePerson.parseLevel(bytes);
		ServerEventManagerMain.onViewerLevel.Invoke();
	}

	public static void onViewerRate(MyBinaryReader bytes)
	{
		// The rank and its level are copied into locals before parsing, so the old values survive
		// to be compared and reported.
		RateRank old_rank = GlobalCache.p_viewer.rate_info.rate_rank;
		RankForRate old_rank2 = old_rank.rank;
		sbyte old_rank_lvl = old_rank.rank_lvl;
		ParsePerson.parseRate(bytes);
		ServerEventManagerMain.onViewerRate.Invoke();
		// old_rank is read again after parsing. onRateRankChanged fires only if its rank or level
		// differs from the saved copies, and it receives the old values.
		if (old_rank.rank != old_rank2 || old_rank.rank_lvl != old_rank_lvl)
		{
			ServerEventManagerMain.onRateRankChanged.Invoke(old_rank2, old_rank_lvl);
		}
	}

	public static void onNewLevel(MyBinaryReader bytes)
	{
		short from_level = 0;
		short to_level = 0;
		ParsePerson.parseNewLevel(bytes, out from_level, out to_level);
		ServerEventManagerMain.onNewLevel.Invoke(from_level, to_level);
	}

	public static void onTutorialTask(MyBinaryReader bytes)
	{
		TutorialTask task = ParsePerson.parseTutorialTask(bytes);
		ServerEventManagerMain.onTutorialTask.Invoke(task);
	}

	public static void onChestPrizeInfo(MyBinaryReader bytes)
	{
		ParsePerson.parseChestPrizeInfo(bytes);
		ServerEventManagerMain.onChestPrizeInfo.Invoke();
	}

	public static void onChestPrizes(MyBinaryReader bytes)
	{
		Dbg.log("PersonHandlers.onChestPrizes()", true);
		List<TaskAwardBase> prizes = new List<TaskAwardBase>();
		ChestGeneralType type = ChestGeneralType.CP_GOLD;
		// The parser supplies the prize list and the chest type through out parameters, replacing
		// the initial values.
		ParsePerson.parseChestPrizes(bytes, out prizes, out type);
		ServerEventManagerMain.onChestPrizes.Invoke(prizes, type);
	}

	public static void onCrystalChestsBoughtToday(MyBinaryReader bytes)
	{
		byte has_bought = ParsePerson.parseCrystalChestsBoughtToday(bytes);
		ServerEventManagerMain.onCrystalChestsBoughtToday.Invoke(has_bought);
	}

	public static void onPersonNotFound(MyBinaryReader bytes)
	{
		// Only the person's BigUid is read, and it is passed to onPersonNotFound.
		BigUid person = bytes.ReadBigUid();
		ServerEventManagerMain.onPersonNotFound.Invoke(person);
	}

	public static void onAnotherPersonInfo(MyBinaryReader bytes)
	{
		HumanPerson person = ParsePerson.readAnotherPersonInfo(bytes);
		ServerEventManagerMain.onAnotherPersonInfo.Invoke(person);
	}

	public static void onGemChestsBoughtToday(MyBinaryReader bytes)
	{
		byte has_bought = ParsePerson.parseGemChestsBoughtToday(bytes);
		ServerEventManagerMain.onGemChestsBoughtToday.Invoke(has_bought);
	}

	public static void onAlchemiesToday(MyBinaryReader bytes)
	{
		byte has_bought = ParsePerson.parseAlchemiesToday(bytes);
		ServerEventManagerMain.onAlchemiesToday.Invoke(has_bought);
	}

	public static void onSubscriptions(MyBinaryReader bytes)
	{
		ParsePerson.parseSubscriptions(bytes);
		ServerEventManagerBank.onSubscriptions.Invoke();
	}

	public static void onSubscriptionsBonusesInfo(MyBinaryReader bytes)
	{
		ParsePerson.parseSubscriptionsBonusesInfo(bytes);
		// The bonuses are taken from the viewer's subscriptions after parsing, so the event gets
		// the freshly read crystal, raid ticket and per-day values.
		Subscriptions subs = GlobalCache.p_viewer.subscriptions;
		ServerEventManagerBank.onSubscriptionsBonusesInfo.Invoke(subs.crystal_bonus_for_subscription, subs.raid_ticket_bonus_for_subscription, subs.bonus_for_days);
	}

	public static void onOffers(MyBinaryReader bytes)
	{
		ParsePerson.parseOffers(bytes);
		ServerEventManagerBank.onOffers.Invoke();
	}

	public static void onReconnectRequired(MyBinaryReader bytes)
	{
		ServerEventManagerMain.onReconnectRequired.Invoke();
	}

	public static void onPlayerName(MyBinaryReader bytes)
	{
		string name = string.Empty;
		ushort users_tag = 0;
		// The name and users tag come back through out parameters and are passed together.
		ParsePerson.parsePlayerName(bytes, out name, out users_tag);
		ServerEventManagerMain.onPlayerName.Invoke(name, users_tag);
	}

	public static void onPersonTicketsInfo(MyBinaryReader bytes)
	{
		Dbg.log("PersonHandlers.onPersonTicketsInfo()", true);
		ParsePerson.parsePersonTicketsInfo(bytes);
		ServerEventManagerMain.onPersonTicketsInfo.Invoke();
	}
}
