/*
 * Reads award and task packets. parseAllTaskAwards rebuilds the static award table in GlobalCache.
 * The other readers either write into the viewer's award info or PrizeCalendar, or return what
 * they read through out parameters; each of those starts with a single byte.
 */
using System.Collections.Generic;

public static class ParseAwards
{
  public static void parseAllTaskAwards(MyBinaryReader bytes)
	{
    // The static table is recreated before the byte count is read, so a count of zero leaves it
    // empty and no earlier entry survives a new packet.
    GlobalCache.reCreateAwardsStaticInfo();
    byte cnt = bytes.ReadByte();
    Dbg.logFormat("ParseAwards.parseAllTaskAwards()   cnt {0}", cnt);

    for (byte i = 0; i < cnt; ++i)
		{
      var ints = new OneAwardStaticInfoContainer();
      ints.fromBytes(bytes);

      GlobalCache.addOneAwardStaticInfo(ints);
		}
	}

  public static void parseAwardsList(MyBinaryReader bytes, out List<TaskAwardBase> awards)
  {
    byte cnt = bytes.ReadByte();
    awards = new List<TaskAwardBase>();
    for (byte i = 0; i < cnt; ++i)
    {
      TaskAwardBase a = TaskAwardFactory.readTaskAward(bytes);
      // On the first null award the method logs and returns, leaving awards with only the entries
      // read before it.
      if (a == null)
      {
        Dbg.logErr("AwardStaticInfo.fromBytes()   wrong TaskAward was read!");
        return;
      }

      awards.Add(a);
    }
  }

  public static void parseTaskInfo(MyBinaryReader bytes, out AwardId award_id, out int cur_value)
  {
    // The award id arrives as one byte and is cast directly to AwardId, with no check that it
    // names a defined member.
    award_id = (AwardId)bytes.ReadByte();
    cur_value = bytes.ReadInt32();

    Dbg.logFormat("ParseAwards.parseTaskInfo()   award_id {0}   cur_value {1}", award_id, cur_value);
  }

  public static void parseTaskDone(MyBinaryReader bytes, out AwardId award_id, out byte new_award_level)
  {
    award_id = (AwardId)bytes.ReadByte();
    new_award_level = bytes.ReadByte();

    Dbg.logFormat("ParseAwards.parseTaskDone()   award_id {0}   new_award_level {1}", award_id, new_award_level);
  }

  public static void parseAwardsGot(MyBinaryReader bytes, out AwardId award_id, out byte award_level, out int unit_which_geting)
  {
    award_id = (AwardId)bytes.ReadByte();
    award_level = bytes.ReadByte();
    unit_which_geting = bytes.ReadInt32();

    Dbg.logFormat("ParseAwards.parseAwardsGot()   award_id {0}   award_level {1}  unit_which_geting {2}", award_id, award_level, unit_which_geting);
  }

  public static void parseUserAwards(MyBinaryReader bytes)
  {
    GlobalCache.p_viewer.awards_info.fromBytes(bytes);
  }

  public static void parsePrizeCalendarAwardGot(MyBinaryReader bytes, out byte award_num, out int unit_which_getting, out bool got_vip_bonus)
  {
    award_num = bytes.ReadByte();
    unit_which_getting = bytes.ReadInt32();
    got_vip_bonus = bytes.ReadBoolean();

    Dbg.logFormat("ParseAwards.parsePrizeCalendarAwardGot()   award_num {0}   unit_which_geting {1}   got_vip_bonus {2}", award_num, unit_which_getting, got_vip_bonus);
  }

  public static void parsePrizeCalendarUpdated(MyBinaryReader bytes)
  {
    PrizeCalendar.fromBytes(bytes);

    Dbg.logFormat("ParseAwards.parsePrizeCalendarUpdated()");
  }
}
