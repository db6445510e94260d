/*
 * Reads battle packets into the shared CurState. parseBattleBaseInfo and parseBattleProcessorInfo
 * create or refresh cur_battle_base and cur_battle_processor, and several later readers depend on
 * them. Those readers check for null, report through ClientEventManagerBase.invokeError and
 * return, or compare the battle id they read with the stored one. Results go either to
 * battle_result or, for raids, onto lists that keep growing. Raid awards are collected as one list
 * per packet.
 */
using System.Collections.Generic;

public class ParseBattle
{
  public static void parseBattleBaseInfo(MyBinaryReader bytes)
  {
    BattleBase			battle_base = CurState.cur_battle_base;
    // The first byte picks the battle type; everything after it is read by that battle's own
    // fromBytes.
    BattleType			battle_type = (BattleType)bytes.ReadByte();

    // CurState.clearResult runs on every base info packet, even when the existing battle object is
    // reused.
    CurState.clearResult();

    Dbg.logFormat("ParseBattle.parseBattleBaseInfo()   battle_type {0}", battle_type);

    // An existing battle object is reused when its type matches. For example, a MISSION_BATTLE
    // followed by a BOSS_BATTLE packet replaces cur_battle_base with a new BattleBoss, while a
    // second MISSION_BATTLE refreshes the same object.
    if (battle_base == null || battle_base.battle_type != battle_type)
    {
      switch (battle_type)
      {
      case BattleType.MISSION_BATTLE:
        battle_base = new BattleMission();
        break;
      case BattleType.ARENA_OFFLINE_BATTLE:
        battle_base = new BattleArenaOffline();
        break;
      case BattleType.ARENA_REALTIME_BATTLE_1x1:
        battle_base = new Battle1x1();
        break;
      case BattleType.TUTORIAL_BATTLE:
        battle_base = new BattleTutorial();
        break;
      case BattleType.BOSS_BATTLE:
        battle_base = new BattleBoss();
        break;
      case BattleType.CRUSADE_BATTLE:
        battle_base = new BattleCrusade();
        break;
      case BattleType.UNKNOWN_BATTLE:
        Dbg.logErr("ParseBattle.parseBattleBaseInfo()   wrong battle_type {0}", battle_type);
        break;
      }

      CurState.cur_battle_base = battle_base;
    }

    battle_base.fromBytes(bytes);

    Dbg.logFormat("   battle_id {0}", battle_base.battle_id);
  }

  public static void parseBattleProcessorInfo(MyBinaryReader bytes)
  {
    Dbg.log("ParseBattle.parseBattleProcessorInfo()", true);
    BattleProcessor		battle_proc = CurState.cur_battle_processor;

    Dbg.log("ParseBattle.parseBattleMainServerInfo()", true);
    // The processor is created once and then reused, so later packets overwrite its fields through
    // fromBytes.
    if (battle_proc == null)
    {
      battle_proc = new BattleProcessor();
      CurState.cur_battle_processor = battle_proc;
    }

    battle_proc.fromBytes(bytes);
  }

  public static void parseAllPlayersReady(MyBinaryReader bytes)
  {
    int					battle_id = bytes.ReadInt32();

    if (CurState.cur_battle_processor == null)
    {
      ClientEventManagerBase.invokeError("ParseBattle.parseAllPlayersReady()   CurState.cur_battle_processor == null");
      return;
    }

    // Only the id is checked here; a mismatch is raised as an error and no other state changes.
    if (battle_id != CurState.cur_battle_processor.battle_id)
    {
      ClientEventManagerBase.invokeError(
        string.Format("ParseBattle.parseAllPlayersReady()   battle_id {0} != CurState.cur_battle_processor.battle_id {1}",
          battle_id, CurState.cur_battle_processor.battle_id) );
      return;
    }
  }

  public static void parseBattleTimeLeft(MyBinaryReader bytes)
  {
    BattleProcessor battle_proc = CurState.cur_battle_processor;
    if (battle_proc == null)
    {
      return;
    }

    ushort		time_left = bytes.ReadUInt16();

    Dbg.logFormat("ParseBattle.parseBattleTimeLeft()   {0}", time_left);

    battle_proc.setTimeLeft(time_left);
  }

  public static void parseBattleState(MyBinaryReader bytes)
  {
    Dbg.log("ParseBattle.parseBattleState()", true);
    BattleProcessor proc = CurState.cur_battle_processor;
    if (proc == null)
    {
      ClientEventManagerBase.invokeError("ParseBattle.parseBattleState()   CurState.cur_battle_processor == null");
      return;
    }

    proc.parseCurState_And_LastMove(bytes, false);
  }

  public static void parseBattleFinished(MyBinaryReader bytes)
  {
    BattleBase battle_base = CurState.cur_battle_base;
    if (battle_base == null)
    {
      ClientEventManagerBase.invokeError("ParseBattle.parseBattleFinished   CurState.cur_battle_base == null");
      return;
    }

    Dbg.log("ParseBattle.parseBattleFinished()", true);

    int		battle_id = bytes.ReadInt32();
    // A mismatched id is only logged; nothing further is read or changed either way.
    if (battle_id != battle_base.battle_id)
    {
      Dbg.logErr("ParseBattle.parseBattleFinished()   battle_id {0}   is incorrect  (should be {1})",
        battle_id, battle_base.battle_id);
    }
  }

  public static int parseBattleIsTerminated(MyBinaryReader bytes)
  {
    int battle_id = bytes.ReadInt32();
    return battle_id;
  }

  public static void parseBattleMainResult(MyBinaryReader bytes)
  {
    Dbg.log("ParseBattle.parseBattleMainResult()", true);

    BattleResult	battle_result = new BattleResult();
    battle_result.fromBytes(bytes);

    // Raid results accumulate in last_raid_result, one per packet, while any other result replaces
    // battle_result.
    if (battle_result.isRaid)
    {
      CurState.last_raid_result.Add(battle_result);
    }
    else
    {
      CurState.battle_result = battle_result;
    }
  }

  public static void parseBattleAutobattleMode(MyBinaryReader bytes)
  {
    CurState.autobattle_mode = bytes.ReadBoolean();

    Dbg.logFormat("ParseBattle.parseBattleAutobattleMode()   CurState.autobattle_mode {0}", CurState.autobattle_mode);
  }

  public static void parseBattleMagicUsed(MyBinaryReader bytes)
  {
    if (CurState.cur_battle_base == null)
    {
      ClientEventManagerBase.invokeError("ParseBattle.parseBattleMagicUsed()   CurState.cur_battle_base == null");
      return;
    }

    if (CurState.cur_battle_processor == null)
    {
      ClientEventManagerBase.invokeError("ParseBattle.parseBattleMagicUsed()   CurState.cur_battle_processor == null");
      return;
    }

    CurState.cur_battle_processor.parseMagicUsed(bytes);
  }

  public static BigUid parseBattlePlayerSurrendered(MyBinaryReader bytes)
  {
    BigUid			uid = bytes.ReadBigUid();
    return uid;
  }

  public static BattleStageId parseBattleStageChanged(MyBinaryReader bytes)
  {
    BattleStageId      stage_id = (BattleStageId)bytes.ReadByte();
    // The stage is stored on the current processor as well as returned.
    CurState.cur_battle_processor.cur_battle_stage_id = stage_id;
    return stage_id;
  }

  public static int parseBattleRoundNum(MyBinaryReader bytes)
  {
    int			round_num = bytes.ReadInt32();
    // The round number is stored on the current processor as well as returned.
    CurState.cur_battle_processor.cur_round_num = round_num;
    return round_num;
  }

  public static void parseRaidBattleAwards(MyBinaryReader bytes)
  {
    List<TaskAwardBase> awards = new List<TaskAwardBase>();
    byte awards_count = bytes.ReadByte();

    Dbg.logWarning("  awards_count {0}", awards_count);

    // Null awards are logged and skipped while the loop goes on, so the list can hold fewer
    // entries than awards_count.
    for (byte i = 0; awards_count > i; i++)
    {
      TaskAwardBase awrd = (TaskAwardFactory.readTaskAward(bytes));
      if (awrd != null)
      {
        awards.Add(awrd);
      }
      else
      {
        Dbg.logWarning("  have null");
      }
    }

    // Each packet adds one list, so awards from separate raids stay apart in last_raid_awards.
    CurState.last_raid_awards.Add(awards);
  }
}
