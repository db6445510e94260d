/*
 * Handles boss fight messages. ParseBosses reads counts, time limits, prize limits and prizes, and
 * each result is passed to a ServerEventManagerBosses event, except bossesInfo, which raises an
 * argument-free one.
 */
using UnityEngine;

public class BossesHandlers
{
	public static void bossesWonCount(MyBinaryReader bytes)
	{
		Dbg.log("BossesHandlers.bossesWonCount()", true);
		byte count = 0;
		int max_sec_spent = 0;
		// The won count and the largest seconds spent come back through out parameters and are
		// sent together.
		ParseBosses.parseBossesWonCount(bytes, out count, out max_sec_spent);
		ServerEventManagerBosses.onBossesWonCount.Invoke(count, max_sec_spent);
	}

	public static void bossesTimeLimit(MyBinaryReader bytes)
	{
		Dbg.log("BossesHandlers.bossesTimeLimit()", true);
		int time = ParseBosses.parseBossesTimeFromPrizeGot(bytes);
		ServerEventManagerBosses.onBossesTimeLimit.Invoke(time);
	}

	public static void bossesPrizeLimit(MyBinaryReader bytes)
	{
		Dbg.log("BossesHandlers.bossesPrizeLimit()", true);
		int count = ParseBosses.parseBossesPrizeLimit(bytes);
		ServerEventManagerBosses.onBossesPrizeLimit.Invoke(count);
	}

	public static void bossesPrize(MyBinaryReader bytes)
	{
		Dbg.log("BossesHandlers.bossesPrize()", true);
		// The same parser is called twice. The first value read is the level and the second is the
		// prize count, so swapping these lines would swap what listeners receive.
		int level = ParseBosses.parseBossesPrize(bytes);
		int prize_count = ParseBosses.parseBossesPrize(bytes);
		ServerEventManagerBosses.onBossesPrize.Invoke(level, prize_count);
	}

	public static void bossesInfo(MyBinaryReader bytes)
	{
		ParseBosses.parseBossesInfo(bytes);
		ServerEventManagerBosses.onBossesInfo.Invoke();
	}
}
