/*
 * Reads person data from the server, mostly into the viewer object GlobalCache.p_viewer. Whole
 * blocks are decoded by the target object's own fromBytes, and small fields are returned to the
 * caller. readPersonFull is the full viewer load and fixes the order of sections, each starting
 * where the previous one ended. readMainPersonInfo and readAnotherPersonInfo read another player,
 * found in GlobalCache by a uid peeked from the stream. readPersonUnits is the shared unit loop
 * for the viewer, other players and the arena brigade.
 */
using System.Collections.Generic;

using UnityEngine;

//////////////////////////////////////////////////////////////////////
public static class ParsePerson
{   
   //////////////////////////////////////////////////////////////////////
   public static void readPersonFull (MyBinaryReader bytes)
   {
      Dbg.logFormat ("ParsePerson.readPersonFull()");

      HumanPerson p = GlobalCache.p_viewer;
      // The viewer decodes its base block before the identity check, so this section is already
      // consumed and stored when a mismatch is found.
      p.fromBytes (bytes);

      // If the decoded uid is not the viewer's, the remaining sections are left unread.
      if (!MainModel.isViewer (p))
      {
         Dbg.logErr ("readPersonFull()   GlobalCache.viewer_id != p.uid   {0}, {1}", GlobalCache.viewer_id, p.uid);
         return;
      }

      // These calls must stay in this order because each helper reads directly after the previous
      // one: state, missions, skill points and units, runes, works, chest prize info. The true
      // passed to readViewerUnits rebuilds the unit list instead of merging into it.
      parsePersonState (p.person_state, bytes);

      readAllMissionsInfo (bytes);
      readViewerUnits (bytes, true);
      ParseRunes.parseUserRunes (bytes, p);
      ParseWorks.parseUserWorks (bytes, p);
      parseChestPrizeInfo (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseStones (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.stones_info.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseVip (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.vip_info.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseLevel (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.level.fromBytes (bytes);
   }
   
   //////////////////////////////////////////////////////////////////////
   public static void readMissionMapPassedAward (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.map_passed_awards_holder.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseNewLevel (MyBinaryReader bytes, out short gold_bonus, out short crystal_bonus)
   {
		// Two Int16 values are read in order, the gold bonus then the crystal bonus, and neither
		// is stored.
		gold_bonus = bytes.ReadInt16();
        crystal_bonus = bytes.ReadInt16();
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseRate (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.rate_info.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static TutorialTask parseTutorialTask (MyBinaryReader bytes)
   {
      // The returned task is read back from tutorial_info after it decodes, so it matches the
      // cached state.
      GlobalCache.p_viewer.tutorial_info.fromBytes (bytes);
      return GlobalCache.p_viewer.tutorial_info.cur_tutorial_task;
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseChestPrizeInfo (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.chest_prize.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseChestPrizes (MyBinaryReader bytes, out List <TaskAwardBase> chest_prizes, out ChestGeneralType type)
   {
      // The chest type byte comes before the awards list, which ParseAwards decodes into
      // chest_prizes.
      type = (ChestGeneralType) bytes.ReadByte ();
      ParseAwards.parseAwardsList (bytes, out chest_prizes);
   }

   //////////////////////////////////////////////////////////////////////
   public static byte parseCrystalChestsBoughtToday (MyBinaryReader bytes)
   {
      // This count, like the gem chest and alchemy counts below, is a single byte (0–255) returned
      // without being stored.
      byte chest_cnt = bytes.ReadByte ();
      return chest_cnt;
   }

   //////////////////////////////////////////////////////////////////////
   public static byte parseGemChestsBoughtToday (MyBinaryReader bytes)
   {
      byte chest_cnt = bytes.ReadByte ();
      return chest_cnt;
   }

   //////////////////////////////////////////////////////////////////////
   public static byte parseAlchemiesToday (MyBinaryReader bytes)
   {
      byte cnt = bytes.ReadByte ();
      return cnt;
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseSubscriptions (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.subscriptions.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseSubscriptionsBonusesInfo (MyBinaryReader bytes)
   {
      Subscriptions s = GlobalCache.p_viewer.subscriptions;
      // Three fields are read straight into the viewer's Subscriptions in this fixed order and
      // width: Int32, Int32, Int16.
      s.crystal_bonus_for_subscription    = bytes.ReadInt32 ();
      s.raid_ticket_bonus_for_subscription = bytes.ReadInt32 ();
      s.bonus_for_days                    = bytes.ReadInt16 ();
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseOffers (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.offers.fromBytes (bytes);
   }


   //////////////////////////////////////////////////////////////////////
   public static void parsePlayerName (MyBinaryReader bytes, out string player_name, out ushort name_change_count)
   {
      // The name string comes first, then the UInt16 change count.
      player_name       = bytes.ReadString ();
      name_change_count = bytes.ReadUInt16 ();
   }

   //////////////////////////////////////////////////////////////////////
	public static void parsePersonState (PersonState state, MyBinaryReader bytes)
	{
		// Only the Int32 battle id is read from the state block.
		state.battle_id = bytes.ReadInt32 ();
		if (state.battle_id != 0)
		{		
		}
	}

   //////////////////////////////////////////////////////////////////////
   public static HumanPerson readMainPersonInfo (MyBinaryReader bytes)
   {
      // The uid is peeked rather than read, so the reader stays at the start of the block and
      // readOnlyBase can decode the uid itself.
      BigUid uid = bytes.PeekBigUid();
      Dbg.log ("ParsePerson.readMainPersonInfo()", true);

      // The uid resolves to a cached person, and the as-cast gives null for any PersonBase that is
      // not a HumanPerson.
      PersonBase pb = GlobalCache.getPerson (uid);
      HumanPerson p = pb as HumanPerson;

		p.readOnlyBase (bytes);

      Dbg.logFormat ("     uid {0}  level {1}  p {2}", pb.uid.uid, pb.level.level, p);

      if (p == null) Dbg.log ("       p is null !", true);

      if (p.arena_offline_info == null) Dbg.log ("       p.arena_offline_info is null !", true);
      // After the base block come the arena top place, rate info, money, the name string and the
      // person state, in that order.
      p.arena_offline_info.place_in_top.fromBytes (bytes);

      if (p.rate_info == null) Dbg.log ("       p.rate_info is null !", true);
      p.rate_info.fromBytes (bytes);

      if (p.money == null) Dbg.log ("       p.money is null !", true);
      p.money.fromBytes (bytes);

      Dbg.logFormat ("     place_in_top {0}  gold {1}", p.arena_offline_info.place_in_top.place_in_arena_offline, p.money.gold_money);

      p.name = bytes.ReadString ();

      parsePersonState (p.person_state, bytes);

      return p;
   }

   //////////////////////////////////////////////////////////////////////
   public static HumanPerson readAnotherPersonInfo (MyBinaryReader bytes)
   {
      HumanPerson p = readMainPersonInfo (bytes);

      // Another player's data extends the main info with units, then VIP info, then awards info.
      // The units are read with recreate true, so the cached list is replaced.
      readPersonUnits (p, bytes, true);

      p.vip_info.fromBytes (bytes);

      p.awards_info.fromBytes (bytes);

      return p;
   }

   //////////////////////////////////////////////////////////////////////
   public static void readAllMissionsInfo (MyBinaryReader bytes)
   {
      HumanPerson p = GlobalCache.p_viewer;
      ParseMissions.readAllMissionsInfo (bytes, p);
   }

   //////////////////////////////////////////////////////////////////////
   public static void readViewerUnits (MyBinaryReader bytes, bool recreate)
   {
      // In the viewer's stream, the skill points come before the unit list.
      readSkillPointsInfo (bytes);

      readPersonUnits (GlobalCache.p_viewer, bytes, recreate);
   }

   //////////////////////////////////////////////////////////////////////
   public static void readSkillPointsInfo (MyBinaryReader bytes)
   {
      HumanPerson p = GlobalCache.p_viewer;
      
      p.skillPointsInfo ().fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   static void readPersonUnits (HumanPerson pp, MyBinaryReader bytes, bool recreate)
   {
      // With recreate true the list starts empty. With false, readUnitFull updates units already
      // present by id and appends new ones, and units absent from the message stay in the list.
      if (recreate)
      {
         pp.units = new List <UnitHero> ();
      }

      // The unit count is one byte, so a message holds at most 255 units.
      byte count = bytes.ReadByte ();

      Dbg.logFormat ("   units count {0}", count);

      for (byte i = 0; i < count; ++i)
      {
         ParseUnits.readUnitFull (pp, bytes);
      }
   }

   //////////////////////////////////////////////////////////////////////
   public static void parseArenaBrigade (HumanPerson p, MyBinaryReader bytes)
   {
      Dbg.logFormat ("ParsePerson.parseArenaBrigade()   {0}", p.uid.uid);

      // The arena brigade merges units into the existing list, then reads the defence brigade
      // block.
      readPersonUnits (p, bytes, false);

      p.arena_offline_info.defence_brigade.fromBytes (bytes);
   }

   //////////////////////////////////////////////////////////////////////
   public static TopPerson parseTopPerson (MyBinaryReader bytes)
   {
      // The TopPerson is created with a null argument and fills itself from the stream.
      TopPerson tp = new TopPerson (null);
      tp.fromBytes (bytes);

      return tp;
   }

   //////////////////////////////////////////////////////////////////////
   public static void parsePersonTicketsInfo (MyBinaryReader bytes)
   {
      GlobalCache.p_viewer.person_tickets_info.fromBytes (bytes);
   }

}
