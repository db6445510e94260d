/*
 * Receives battle server messages, lets ParseBattle read each payload, and then raises the
 * matching ServerEventManagerBattle event. Four messages end the battle for this client: finished,
 * terminated, a player surrender and already finished. These also call battleServerNotNeeded after
 * parsing and before the event, so listeners run after the disconnect has been requested.
 * Incorrect params and a login from elsewhere go to ServerEventManagerErrors. Error text goes
 * through the battle event manager instead.
 */
using UnityEngine;

public class BattleHandlers
{
	/// <summary>
	/// Asks ServerConnector to disconnect the BATTLE server kind. The four battle-ending handlers
	/// share this call.
	/// </summary>
	private static void battleServerNotNeeded()
	{
		ServerConnector.disconnectFromServer(ServerConst.ServerKind.BATTLE);
	}

	public static void onBattleBaseInfo(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleBaseInfo()", true);
		ParseBattle.parseBattleBaseInfo(bytes);
		ServerEventManagerBattle.onBattleBaseInfo.Invoke();
	}

	public static void onBattleProcessorInfo(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleProcessorInfo()", true);
		ParseBattle.parseBattleProcessorInfo(bytes);
		ServerEventManagerBattle.onBattleProcessorInfo.Invoke();
	}

	public static void onAllPlayersReady(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onAllPlayersReady()", true);
		ParseBattle.parseAllPlayersReady(bytes);
		// Read after parsing, so the index reflects the current unit as parseAllPlayersReady left
		// CurState.cur_battle_processor. It is that unit's position in the units order.
		byte this_actions_unit_idx = CurState.cur_battle_processor.curUnit.idxInUnitsOrder;
		ServerEventManagerBattle.onAllPlayersReady.Invoke(this_actions_unit_idx);
	}

	public static void onBattleTimeLeft(MyBinaryReader bytes)
	{
		ParseBattle.parseBattleTimeLeft(bytes);
		ServerEventManagerBattle.onBattleTimeLeft.Invoke();
	}

	public static void onBattleState(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleState()", true);
		ParseBattle.parseBattleState(bytes);
		ServerEventManagerBattle.onBattleState.Invoke();
	}

	public static void onBattleFinished(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleFinished()", true);
		ParseBattle.parseBattleFinished(bytes);
		battleServerNotNeeded();
		ServerEventManagerBattle.onBattleFinished.Invoke();
	}

	public static void onBattleIsTerminated(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleIsTerminated()", true);
		// The termination reason comes back as an int and is passed on unchanged after the
		// disconnect.
		int reason = ParseBattle.parseBattleIsTerminated(bytes);
		battleServerNotNeeded();
		ServerEventManagerBattle.onBattleIsTerminated.Invoke(reason);
	}

	public static void onNoConnectedBattleServers(MyBinaryReader bytes)
	{
		ServerEventManagerBattle.onNoConnectedBattleServers.Invoke();
	}

	public static void onBattleMainResult(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleMainResult()", true);
		ParseBattle.parseBattleMainResult(bytes);
		ServerEventManagerBattle.onBattleMainResult.Invoke();
	}

	public static void onBattleAutobattleMode(MyBinaryReader bytes)
	{
		ParseBattle.parseBattleAutobattleMode(bytes);
		ServerEventManagerBattle.onBattleAutobattleMode.Invoke();
	}

	public static void onBattleMagicUsed(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleMagicUsed()", true);
		ParseBattle.parseBattleMagicUsed(bytes);
		ServerEventManagerBattle.onBattleMagicUsed.Invoke();
	}

	public static void onBattlePlayerSurrendered(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattlePlayerSurrendered()", true);
		// The surrendering person's BigUid is read before the disconnect, and it is what listeners
		// receive.
		BigUid person = ParseBattle.parseBattlePlayerSurrendered(bytes);
		battleServerNotNeeded();
		ServerEventManagerBattle.onBattlePlayerSurrendered.Invoke(person);
	}

	public static void onBattleStageChanged(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleStageChanged()", true);
		BattleStageId stage_id = ParseBattle.parseBattleStageChanged(bytes);
		ServerEventManagerBattle.onBattleStageChanged.Invoke(stage_id);
	}

	public static void onBattleRoundNum(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleRoundNum()", true);
		int round_num = ParseBattle.parseBattleRoundNum(bytes);
		ServerEventManagerBattle.onBattleRoundNum.Invoke(round_num);
	}

	public static void onBattleAlreadyFinished(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onBattleAlreadyFinished()", true);
		// Nothing is read from the reader here. The connection is dropped and then listeners are
		// told.
		battleServerNotNeeded();
		ServerEventManagerBattle.onBattleAlreadyFinished.Invoke();
	}

	public static void onRaidBattleAwards(MyBinaryReader bytes)
	{
		Dbg.log("BattleHandlers.onRaidBattleAwards()", true);
		ParseBattle.parseRaidBattleAwards(bytes);
		ServerEventManagerBattle.onRaidBattleAwards.Invoke();
	}

	public static void onIncorrectParams(MyBinaryReader bytes)
	{
		Dbg.logErr("MainHandlers.onIncorrectParams()", new object[0]);
		// The server kind argument lets the single onIncorrectParams event tell this BATTLE case
		// apart from the MAIN case raised in MainHandlers.
		ServerEventManagerErrors.onIncorrectParams.Invoke(ServerConst.ServerKind.BATTLE);
	}

	public static void onErrorMsg(MyBinaryReader bytes)
	{
		string msg = ParseCommon.parseErrorMsg(bytes);
		Dbg.logErr("BattleHandlers.onErrorMsg( {0} )", new object[]
		{
			msg
		});
		// Battle error text goes to ServerEventManagerBattle, while MainHandlers.onErrorMsg uses
		// ServerEventManagerErrors.
		ServerEventManagerBattle.onErrorMsg.Invoke(msg);
	}

	public static void onLoggedFromAnotherPlace(MyBinaryReader bytes)
	{
		Dbg.logFormat("BattleHandlers.onLoggedFromAnotherPlace()", new object[0]);
		// This raises the same event as MainHandlers.onLoggedFromAnotherPlace, so listeners cannot
		// tell which server sent it.
		ServerEventManagerErrors.onLoggedFromAnotherPlace.Invoke();
	}
}
