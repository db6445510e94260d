/*
 * Holds a player's award progress and the static award definitions, all read from a binary stream
 * through MyBinaryReader. AwardsInfo keeps one counter per AwardId plus six SixAwardsHolder
 * objects; each holder packs a 5-bit "done" level and a 5-bit "got" level for up to six awards
 * into two uints. Level changes go to the holder that getSixAwardsHolderByAwardId picks and are
 * then forwarded to the simple, daily and weekly task-order objects, which exist only after
 * initTasksOrder has run. OneAwardStaticInfoContainer holds the per-level requirements and award
 * lists for one AwardId. TaskAwardFactory peeks at a type byte to choose which TaskAwardBase
 * subclass parses each reward.
 */
using System.Collections.Generic;
using System;


/// <summary>
/// Progress counters are plain public fields set by fromBytes or setTaskInfo; the award levels live
/// in the six bit-packed holders below.
/// </summary>
public class AwardsInfo
{
    /// <summary>
    /// Holders split by AwardId group: h1 spending and days, h2 wins and missions, h3 arena and
    /// tournament, h4 magic, skill and items, h5 daily, h6 weekly, as mapped in
    /// getSixAwardsHolderByAwardId.
    /// </summary>
    public SixAwardsHolder  h1 = new SixAwardsHolder();
    public SixAwardsHolder  h2 = new SixAwardsHolder();
    public SixAwardsHolder  h3 = new SixAwardsHolder();
    public SixAwardsHolder  h4 = new SixAwardsHolder();
    public SixAwardsHolder  h5 = new SixAwardsHolder();
    public SixAwardsHolder  h6 = new SixAwardsHolder();

    /// <summary>
    /// Reads fields in a fixed order that must match the stream layout: the two day counters are
    /// 16-bit, every other counter is 32-bit, and the six holders follow last, each reading its own
    /// two uints.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        crystal_money_spent     = bytes.ReadInt32();
        gold_money_spent        = bytes.ReadInt32();
        onend_days_count        = bytes.ReadInt16();
        total_days_count        = bytes.ReadInt16();

        wins_count              = bytes.ReadInt32();
        wins_onend              = bytes.ReadInt32();
        battles_wo_losts        = bytes.ReadInt32();
        missions_count          = bytes.ReadInt32();
        arena_1x1_battles_count = bytes.ReadInt32();
        group_battles_count     = bytes.ReadInt32();
        tour_battles_count      = bytes.ReadInt32();
        in_tourtop_count        = bytes.ReadInt32();
        tour_wins_count         = bytes.ReadInt32();
        offline_arena_battles_count = bytes.ReadInt32();

        magic_use_count         = bytes.ReadInt32();
        skill_use_count         = bytes.ReadInt32();
        max_item_level          = bytes.ReadInt32();
        gold_won_arena_1x1      = bytes.ReadInt32();
        crystals_won_arena_1x1  = bytes.ReadInt32();

        wins_aday               = bytes.ReadInt32();
        skill_use_aday          = bytes.ReadInt32();
        arena_1x1_wins_aday     = bytes.ReadInt32();
        energy_spent_aday       = bytes.ReadInt32();

        user_item_lvl_up_aweek       = bytes.ReadInt32();    
        stones_got_by_work_aweek     = bytes.ReadInt32();  
        stones_got_by_chest_aweek    = bytes.ReadInt32();  
        skill_lvl_up_aweek           = bytes.ReadInt32();    

        // Holders must be read in h1 to h6 order, because each one consumes the next eight values
        // of the shared reader.
        h1.fromBytes(bytes);
        h2.fromBytes(bytes);
        h3.fromBytes(bytes);
        h4.fromBytes(bytes);
        h5.fromBytes(bytes);
        h6.fromBytes(bytes);
    }

    /// <summary>
    /// Overwrites the stored counter for award_id with cur_value; it does not add to it.
    /// </summary>
    public void setTaskInfo(AwardId award_id, int cur_value)
    {
        Dbg.logFormat("AwardsInfo.setTaskInfo( award_id {0}, cur_value {1} )", award_id, cur_value);
        switch (award_id)
        {
            case AwardId.AI_CRYSTAL_SPENT             :  crystal_money_spent   = cur_value;   break;
            case AwardId.AI_GOLD_SPENT                :  gold_money_spent      = cur_value;   break;
            // The two day counters are shorts, so cur_value is cut to 16 bits; in the default
            // unchecked context, 40000 would read back as -25536.
            case AwardId.AI_ONEND_DAYS_COUNT          :  onend_days_count      = (short)cur_value;   break;
            case AwardId.AI_TOTAL_DAYS_COUNT          :  total_days_count      = (short)cur_value;   break;
            case AwardId.AI_WINS_COUNT                :  wins_count            = cur_value;   break;
            case AwardId.AI_WINS_ONEND                :  wins_onend            = cur_value;   break;
            case AwardId.AI_BATTLES_WO_LOSTS          :  battles_wo_losts      = cur_value;   break;
            case AwardId.AI_MISSIONS_COUNT            :  missions_count        = cur_value;   break;
            // AI_MISSIONS_DONE has no counter here: setTaskInfo ignores it and getTaskCurValue
            // returns 0 for it, although it still has a level slot in h2.
            case AwardId.AI_MISSIONS_DONE             :  break;
            case AwardId.AI_ARENA_1X1_BATTLES_COUNT   :  arena_1x1_battles_count = cur_value;   break;
            case AwardId.AI_GROUP_BATTLES_COUNT       :  group_battles_count   = cur_value;   break;
            case AwardId.AI_TOUR_BATTLES_COUNT        :  tour_battles_count    = cur_value;   break;
            case AwardId.AI_IN_TOURTOP_COUNT          :  in_tourtop_count      = cur_value;   break;
            case AwardId.AI_TOUR_WINS_COUNT           :  tour_wins_count       = cur_value;   break;
            case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT: offline_arena_battles_count = cur_value; break;

            case AwardId.AI_MAGIC_USE_COUNT           :  magic_use_count       = cur_value;   break;
            case AwardId.AI_SKILL_USE_COUNT           :  skill_use_count       = cur_value;   break;
            case AwardId.AI_MAX_ITEM_LEVEL            :  max_item_level        = cur_value;   break;
            case AwardId.AI_GOLD_WON_ARENA_1X1        :  gold_won_arena_1x1    = cur_value;   break;
            case AwardId.AI_CRYSTALS_WON_ARENA_1X1    :  crystals_won_arena_1x1= cur_value;   break;

            case AwardId.AI_WINS_ADAY                 :  wins_aday             = cur_value;   break;
            case AwardId.AI_SKILL_USE_ADAY            :  skill_use_aday        = cur_value;   break;
            case AwardId.AI_ARENA_1X1_WINS_ADAY       :  arena_1x1_wins_aday   = cur_value;   break;
            case AwardId.AI_ENERGY_SPENT_ADAY         :  energy_spent_aday     = cur_value;   break;

            case AwardId.AI_USER_ITEM_LVL_UP_AWEEK    :  user_item_lvl_up_aweek       = cur_value;   break;
            case AwardId.AI_STONES_GOT_BY_WORK_AWEEK  :  stones_got_by_work_aweek     = cur_value;   break;
            case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK :  stones_got_by_chest_aweek    = cur_value;   break;
            case AwardId.AI_SKILL_LVL_UP_AWEEK        :  skill_lvl_up_aweek           = cur_value;   break;

            // Unknown ids are only logged; no field changes.
            default: Dbg.logErr("AwardsInfo.setTaskInfo( award_id {0}, cur_value {1} )   No such award", award_id, cur_value); break;
        }
    }

    /// <summary>
    /// Mirrors setTaskInfo; any id with no case, including AI_MISSIONS_DONE, yields 0.
    /// </summary>
    public int getTaskCurValue(AwardId award_id)
    {
        switch (award_id)
        {
            case AwardId.AI_CRYSTAL_SPENT             :  return crystal_money_spent;
            case AwardId.AI_GOLD_SPENT                :  return gold_money_spent;
            case AwardId.AI_ONEND_DAYS_COUNT          :  return onend_days_count;
            case AwardId.AI_TOTAL_DAYS_COUNT          :  return total_days_count;
            case AwardId.AI_WINS_COUNT                :  return wins_count;
            case AwardId.AI_WINS_ONEND                :  return wins_onend;
            case AwardId.AI_BATTLES_WO_LOSTS          :  return battles_wo_losts;
            case AwardId.AI_MISSIONS_COUNT            :  return missions_count;
            case AwardId.AI_MISSIONS_DONE             :  return 0;
            case AwardId.AI_ARENA_1X1_BATTLES_COUNT   :  return arena_1x1_battles_count;
            case AwardId.AI_GROUP_BATTLES_COUNT       :  return group_battles_count;
            case AwardId.AI_TOUR_BATTLES_COUNT        :  return tour_battles_count;
            case AwardId.AI_IN_TOURTOP_COUNT          :  return in_tourtop_count;
            case AwardId.AI_TOUR_WINS_COUNT           :  return tour_wins_count;
            case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT : return offline_arena_battles_count;

            case AwardId.AI_MAGIC_USE_COUNT           :  return magic_use_count;
            case AwardId.AI_SKILL_USE_COUNT           :  return skill_use_count;
            case AwardId.AI_MAX_ITEM_LEVEL            :  return max_item_level;
            case AwardId.AI_GOLD_WON_ARENA_1X1        :  return gold_won_arena_1x1;
            case AwardId.AI_CRYSTALS_WON_ARENA_1X1    :  return crystals_won_arena_1x1;

            case AwardId.AI_WINS_ADAY                 :  return wins_aday;
            case AwardId.AI_SKILL_USE_ADAY            :  return skill_use_aday;
            case AwardId.AI_ARENA_1X1_WINS_ADAY       :  return arena_1x1_wins_aday;
            case AwardId.AI_ENERGY_SPENT_ADAY         :  return energy_spent_aday;

            case AwardId.AI_USER_ITEM_LVL_UP_AWEEK    :  return user_item_lvl_up_aweek;
            case AwardId.AI_STONES_GOT_BY_WORK_AWEEK  :  return stones_got_by_work_aweek;
            case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK :  return stones_got_by_chest_aweek;
            case AwardId.AI_SKILL_LVL_UP_AWEEK        :  return skill_lvl_up_aweek;
        }
        return 0;
    }

    /// <summary>
    /// The level comes from the packed "done" bits of the holder for award_id; see
    /// SixAwardsHolder.awardLevel for how they are unpacked.
    /// </summary>
    public byte awardLevelDone(AwardId award_id)
    {
        var holder = getSixAwardsHolderByAwardId(award_id);
        return holder.awardLevelDone(award_id);
    }

    public byte awardLevelGot(AwardId award_id)
    {
        var holder = getSixAwardsHolderByAwardId(award_id);
        return holder.awardLevelGot(award_id);
    }
    
    /// <summary>
    /// Writes the holder bits first and then tells all three task orders. initTasksOrder must
    /// already have run, because the order fields are dereferenced without a null check.
    /// </summary>
    public void setTaskDone(AwardId award_id, byte new_award_level)
    {
        Dbg.logFormat("AwardsInfo.setTaskDone( award_id {0}, new_award_level {1} )", award_id, new_award_level);

        var holder = getSixAwardsHolderByAwardId(award_id);
        holder.setTaskDone(award_id, new_award_level);
        simple_tasks_order.updateAwardInfoLevelDone(award_id, new_award_level);
        daily_tasks_order.updateAwardInfoLevelDone(award_id, new_award_level);
        weekly_tasks_order.updateAwardInfoLevelDone(award_id, new_award_level);
    }

    /// <summary>
    /// Same flow as setTaskDone, but it writes the holder's got_data bits and calls the orders'
    /// "got" update instead. It has the same need for initTasksOrder.
    /// </summary>
    public void setAwardsGot(AwardId award_id, byte award_level)
    {
        Dbg.logFormat("AwardsInfo.setAwardsGot( award_id {0}, new_award_level {1} )", award_id, award_level);

        var holder = getSixAwardsHolderByAwardId(award_id);
        holder.setAwardsGot(award_id, award_level);
        simple_tasks_order.updateAwardInfoLevelGot(award_id, award_level);
        daily_tasks_order.updateAwardInfoLevelGot(award_id, award_level);
        weekly_tasks_order.updateAwardInfoLevelGot(award_id, award_level);
    }

    //---------------------------------------------------------------
    SixAwardsHolder getSixAwardsHolderByAwardId(AwardId award_id)
    {
        // Picks the holder that stores the packed levels for award_id; getShift then picks the
        // 5-bit slot inside that holder.
        switch (award_id)
        {
            case AwardId.AI_CRYSTAL_SPENT:              return h1;
            case AwardId.AI_GOLD_SPENT:                 return h1;
            case AwardId.AI_ONEND_DAYS_COUNT:           return h1;
            case AwardId.AI_TOTAL_DAYS_COUNT:           return h1;

            case AwardId.AI_WINS_COUNT:                 return h2;
            case AwardId.AI_WINS_ONEND:                 return h2;
            case AwardId.AI_BATTLES_WO_LOSTS:           return h2;
            case AwardId.AI_MISSIONS_COUNT:             return h2;
            case AwardId.AI_MISSIONS_DONE:              return h2;

            case AwardId.AI_ARENA_1X1_BATTLES_COUNT:    return h3;
            case AwardId.AI_GROUP_BATTLES_COUNT:        return h3;
            case AwardId.AI_TOUR_BATTLES_COUNT:         return h3;
            case AwardId.AI_IN_TOURTOP_COUNT:           return h3;
            case AwardId.AI_TOUR_WINS_COUNT:            return h3;
            case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT :return h3;

            case AwardId.AI_MAGIC_USE_COUNT:            return h4;
            case AwardId.AI_SKILL_USE_COUNT:            return h4;
            case AwardId.AI_MAX_ITEM_LEVEL:             return h4;
            case AwardId.AI_GOLD_WON_ARENA_1X1:         return h4;
            case AwardId.AI_CRYSTALS_WON_ARENA_1X1:     return h4;

            case AwardId.AI_WINS_ADAY:                  return h5;
            case AwardId.AI_SKILL_USE_ADAY:             return h5;
            case AwardId.AI_ARENA_1X1_WINS_ADAY:        return h5;
            case AwardId.AI_ENERGY_SPENT_ADAY:          return h5;

            case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:     return h6;
            case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:   return h6;
            case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:  return h6;
            case AwardId.AI_SKILL_LVL_UP_AWEEK:         return h6;

            // Returns null for ids outside the six groups, after logging.
            default: Dbg.logErr("AwardsInfo.getSixAwardsHolderByAwardId( award_id {0} )   wrong award_id", award_id); return null;
        }
    }

    public void initTasksOrder()
    {
        initSimpleTasksOrder();
        initDailyTasksOrder();
        initWeeklyTasksOrder();
    }

    //---------------------------------------------------------------
    void initSimpleTasksOrder()
    {
        simple_tasks_order = new SimpleTasksOrder();
        simple_tasks_order.init();
    }

    //---------------------------------------------------------------
    void initDailyTasksOrder()
    {
        daily_tasks_order = new DailyTasksOrder();
        daily_tasks_order.init();
    }

    //---------------------------------------------------------------
    void initWeeklyTasksOrder()
    {
        weekly_tasks_order = new WeeklyTasksOrder();
        weekly_tasks_order.init();
    }

    /// <summary>
    /// Returns false while the order is still null, so it can be called before initTasksOrder.
    /// </summary>
    public bool hasDoneSimpleTasks()
    {
        if (simple_tasks_order == null) return false;
        return simple_tasks_order.hasDoneTasks();
    }

    public bool hasDoneDailyTasks()
    {
        if (daily_tasks_order == null) return false;
        return daily_tasks_order.hasDoneTasks();
    }

    public bool hasDoneWeeklyTasks()
    {
        if (weekly_tasks_order == null) return false;
        return weekly_tasks_order.hasDoneTasks();
    }

    public List<AwardInfoForOrder> doneSimpleTasks()
    {
        // Before initTasksOrder this returns a new empty list instead of null, so callers can
        // iterate it directly.
        if (simple_tasks_order == null) return new List<AwardInfoForOrder>();
        return simple_tasks_order.doneTasks();
    }

    public List<AwardInfoForOrder> doneDailyTasks()
    {
        if (daily_tasks_order == null) return new List<AwardInfoForOrder>();
        return daily_tasks_order.doneTasks();
    }

    public List<AwardInfoForOrder> doneWeeklyTasks()
    {
        if (weekly_tasks_order == null) return new List<AwardInfoForOrder>();
        return weekly_tasks_order.doneTasks();
    }

    /// <summary>
    /// Merges the done tasks in the order daily, weekly, simple; an order that is not yet built
    /// adds nothing.
    /// </summary>
    public List<AwardInfoForOrder> allDoneTasks()
    {
        List<AwardInfoForOrder> all_done_tasks = new List<AwardInfoForOrder>();

        foreach (AwardInfoForOrder task_info in doneDailyTasks())  all_done_tasks.Add(task_info);
        foreach (AwardInfoForOrder task_info in doneWeeklyTasks()) all_done_tasks.Add(task_info);
        foreach (AwardInfoForOrder task_info in doneSimpleTasks()) all_done_tasks.Add(task_info);

        return all_done_tasks;
    }

    /// <summary>
    /// Precondition: initTasksOrder must have run, or simple_tasks_order is null when it is
    /// dereferenced here.
    /// </summary>
    public List<AwardInfoForOrder> todoSimpleTasks()
    {
        return simple_tasks_order.todoTasks();
    }

    public List<AwardInfoForOrder> todoDailyTasks()
    {
        return daily_tasks_order.todoTasks();
    }

    public List<AwardInfoForOrder> todoWeeklyTasks()
    {
        return weekly_tasks_order.todoTasks();
    }

    /// <summary>
    /// Compares award_level with the "got" level stored in GlobalCache.p_viewer's awards info, not
    /// with this instance's holders.
    /// </summary>
    public bool wasTaskTaken(AwardId award_id, byte award_level)
    {
        return GlobalCache.p_viewer.awards_info.awardLevelGot(award_id) == award_level;
    }

    /// <summary>
    /// Daily tasks reset at the next day boundary that MyTime reports.
    /// </summary>
    public TimeSpan timeToResetOfDailyTasks()
    {
        return MyTime.timeToNextDay();
    }

    /// <summary>
    /// Finds the next Monday at or after the next day boundary. For example, if the next day is
    /// Wednesday (3), add_days = 1 - 3 = -2, which becomes 5, and Wednesday plus 5 is Monday. If
    /// the next day is Monday, add_days is 0 and the result is the time until tomorrow.
    /// </summary>
    public TimeSpan timeToResetofWeeklyTasks()
    {
        DateTime tt_next_day = MyTime.timeOfNextDay();
        DayOfWeek day_of_week = tt_next_day.DayOfWeek;
        // DayOfWeek counts Sunday as 0 and Monday as 1, so the 1 here targets Monday; a Sunday
        // next day gives add_days 1.
        int add_days = 1 - (int)day_of_week;
        if (add_days < 0) add_days += 7;
        // Subtracting MyTime.Now turns the target moment into the time left until it.
        return (tt_next_day.AddDays(add_days) - MyTime.Now);
    }

    //---------------------------------------------------------------
    public int crystal_money_spent;
    public int gold_money_spent;

    /// <summary>
    /// These two are 16-bit to match the two ReadInt16 calls in fromBytes.
    /// </summary>
    public short onend_days_count;
    public short total_days_count;

    public int wins_count;
    public int wins_onend;
    public int battles_wo_losts;
    public int missions_count;
    public int arena_1x1_battles_count;
    public int group_battles_count;
    public int tour_battles_count;
    public int in_tourtop_count;
    public int tour_wins_count;
    public int offline_arena_battles_count;


    public int magic_use_count;
    public int skill_use_count;
    public int max_item_level;
    public int gold_won_arena_1x1;
    public int crystals_won_arena_1x1;

    public int wins_aday;
    public int skill_use_aday;
    public int arena_1x1_wins_aday;
    public int energy_spent_aday;

    public int user_item_lvl_up_aweek;
    public int stones_got_by_work_aweek;
    public int stones_got_by_chest_aweek;
    public int skill_lvl_up_aweek;

    SimpleTasksOrder simple_tasks_order;
    DailyTasksOrder daily_tasks_order;
    WeeklyTasksOrder weekly_tasks_order;
};


/// <summary>
/// One award option read from the stream: a list of rewards that ParseAwards builds.
/// </summary>
public class AwardStaticInfo
{
    public List<TaskAwardBase> awards = 
                        new List<TaskAwardBase>();

    /// <summary>
    /// The list is replaced through the out parameter, not appended to.
    /// </summary>
    public virtual void fromBytes(MyBinaryReader bytes) 
    {
        ParseAwards.parseAwardsList(bytes, out awards);
    }

    /// <summary>
    /// idx is a byte, so it is never negative; an index past the end returns null instead of
    /// throwing.
    /// </summary>
    public TaskAwardBase getTaskAward(byte idx)
    {
        if (idx >= awards.Count) return null;
        return awards[idx];
    }
};

/// <summary>
/// Packs award levels for one group into two uints, five bits per award: data holds the level done
/// and got_data holds the level received. Slot idx uses bits idx*5 to idx*5+4, so slots 0 to 5 fill
/// bits 0 to 29.
/// </summary>
public class SixAwardsHolder
{
    public uint data;
    public uint got_data;

    public void fromBytes(MyBinaryReader bytes)
    {
        data        = bytes.ReadUInt32();
        got_data    = bytes.ReadUInt32();
    }

    //------------------------------------------------------------
    public byte awardLevelDone(AwardId award_id)
    {
        // Unpacks from data; awardLevelGot does the same from got_data.
        return awardLevel(award_id, data);
    }

    //------------------------------------------------------------
    public byte awardLevelGot(AwardId award_id)
    {
        return awardLevel(award_id, got_data);
    }

    //------------------------------------------------------------
    byte awardLevel(AwardId award_id, uint info)
    {
        // Example: AI_MISSIONS_COUNT is slot 4, so shift is 20; if data has 3 in bits 20 to 24,
        // (data >> 20) & 31 gives 3. Each level therefore ranges from 0 to 31.
        int shift = getShift(award_id);
        uint award_level = (info >> shift) & 31;
        return (byte)award_level;
    }
    
    /// <summary>
    /// Rewrites only the 5-bit slot of award_id and leaves the other slots as they were.
    /// </summary>
    public void setTaskDone(AwardId award_id, byte new_award_level)
    {
        changeData(award_id, new_award_level, ref data);
    }

    public void setAwardsGot(AwardId award_id, byte award_level)
    {
        changeData(award_id, award_level, ref got_data);
    }

    /// <summary>
    /// Clears the slot and then ORs in the new level. A level above 31 is not masked first, so its
    /// high bits would reach the next slot.
    /// </summary>
    void changeData(AwardId award_id, byte award_level, ref uint info)
    {
        int shift = getShift(award_id);
        // ~(31u << shift) has zeros only in the five bits of this slot.
        info = info & ~(31u<<shift);  // clear
        info = info | (uint)award_level << shift; // set level
    }

    /// <summary>
    /// Returns the bit offset of award_id inside its holder. Slot numbers are not always
    /// consecutive within a group; h2 and h5 leave slot 2 unused.
    /// </summary>
    int getShift(AwardId award_id)
    {
        int idx = 0;
        switch (award_id)
        {
            case AwardId.AI_CRYSTAL_SPENT:                  idx = 0;      break;
            case AwardId.AI_GOLD_SPENT:                     idx = 1;      break;
            case AwardId.AI_ONEND_DAYS_COUNT:               idx = 2;      break;
            case AwardId.AI_TOTAL_DAYS_COUNT:               idx = 3;      break;
           
            case AwardId.AI_WINS_COUNT:                     idx = 0;      break;
            case AwardId.AI_WINS_ONEND:                     idx = 1;      break;
            case AwardId.AI_BATTLES_WO_LOSTS:               idx = 3;      break;
            case AwardId.AI_MISSIONS_COUNT:                 idx = 4;      break;
            case AwardId.AI_MISSIONS_DONE:                  idx = 5;      break;

            case AwardId.AI_ARENA_1X1_BATTLES_COUNT:        idx = 0;      break;
            case AwardId.AI_GROUP_BATTLES_COUNT:            idx = 1;      break;
            case AwardId.AI_TOUR_BATTLES_COUNT:             idx = 2;      break;
            case AwardId.AI_IN_TOURTOP_COUNT:               idx = 3;      break;
            case AwardId.AI_TOUR_WINS_COUNT:                idx = 4;      break;
            case AwardId.AI_OFFLINE_ARENA_BATTLES_COUNT:    idx = 5;    break;

            case AwardId.AI_MAGIC_USE_COUNT:                idx = 0;      break;
            case AwardId.AI_SKILL_USE_COUNT:                idx = 1;      break;
            case AwardId.AI_MAX_ITEM_LEVEL:                 idx = 2;      break;
            case AwardId.AI_GOLD_WON_ARENA_1X1:             idx = 3;      break;
            case AwardId.AI_CRYSTALS_WON_ARENA_1X1:         idx = 4;      break;

            case AwardId.AI_WINS_ADAY:                      idx = 0;      break;
            case AwardId.AI_SKILL_USE_ADAY:                 idx = 1;      break;
            case AwardId.AI_ARENA_1X1_WINS_ADAY:            idx = 3;      break;
            case AwardId.AI_ENERGY_SPENT_ADAY:              idx = 4;      break;

            case AwardId.AI_USER_ITEM_LVL_UP_AWEEK:         idx = 0;      break;
            case AwardId.AI_STONES_GOT_BY_WORK_AWEEK:       idx = 1;      break;
            case AwardId.AI_STONES_GOT_BY_CHEST_AWEEK:      idx = 2;      break;
            case AwardId.AI_SKILL_LVL_UP_AWEEK:             idx = 3;      break;

            // An unknown id is logged and falls back to slot 0, so it would read or write the bits
            // of that holder's first award.
            default: Dbg.logErr("SixAwardsHolder.getShift( award_id {0} )   wrong award_id", award_id); break;
        }
        // Multiplying by 5 turns the slot number into a bit offset; slot 5 gives 25.
        return idx*5;
    }
}



/// <summary>
/// Static definition of one award: its id, a requirement value for each of up to 16 levels, and an
/// AwardStaticInfo for each level.
/// </summary>
public class OneAwardStaticInfoContainer
{
    private const byte AWARD_LEVELS_COUNT = 16;

    public AwardId          award_id;
    /// <summary>
    /// Entry 0 belongs to level 1 and entry 15 to level 16, as getLvlReq indexes with
    /// award_level-1.
    /// </summary>
    public int[]            lvl_reqs = new int[AWARD_LEVELS_COUNT];
    private List<AwardStaticInfo> award_static_info_container =
                            new List<AwardStaticInfo>();

    public OneAwardStaticInfoContainer()
    {
        for (byte idx = 0; idx < AWARD_LEVELS_COUNT; ++idx)
        {
            lvl_reqs[idx] = 0;
        }
    }

    /// <summary>
    /// Stream layout: one id byte, 16 Int32 requirements, one count byte, then that many
    /// AwardStaticInfo records.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        award_id = (AwardId)bytes.ReadByte();
        for (byte idx = 0; idx < AWARD_LEVELS_COUNT; ++idx)
        {
            lvl_reqs[idx] = bytes.ReadInt32();
        }

        // The count is a byte, so one read adds at most 255 entries; they are appended to whatever
        // the list already holds.
        byte cnt = bytes.ReadByte();
        for (byte idx = 0; idx < cnt; ++idx)
        {
            var award_info = new AwardStaticInfo();
            award_info.fromBytes(bytes);
            award_static_info_container.Add(award_info);
        }
    }

    public AwardId awardId
    {
        get { return award_id; }
    }

    /// <summary>
    /// Levels are 1-based: level 1 maps to index 0. For level 0 the byte decrement wraps to 255,
    /// which is normally past the list's end, so it returns null.
    /// </summary>
    public AwardStaticInfo getAwardStaticInfo(byte award_level)
    {
        // start from 1
        --award_level;
        if (award_level >= award_static_info_container.Count) return null;
        return award_static_info_container[award_level];
    }

    /// <summary>
    /// Valid for levels 1 to 16. Level 0 gives index -1, and the int index makes the array throw
    /// IndexOutOfRangeException.
    /// </summary>
    public int getLvlReq(byte award_level)
    {
        return lvl_reqs[award_level-1];
    }
}


/// <summary>
/// Base of all reward types. The type byte is read here, so each subclass calls base.fromBytes
/// before reading its own payload.
/// </summary>
public class TaskAwardBase
{
    public TaskAwardType        task_award_type;

    public virtual void fromBytes(MyBinaryReader bytes)
    {
        task_award_type = (TaskAwardType)bytes.ReadByte();
    }
    
    /// <summary>
    /// Defaults to 0. Subclasses with no override, such as the raid-ticket and change-owner-ticket
    /// rewards, keep 0; the others return 1 or their item count.
    /// </summary>
    public virtual ushort showCount { get { return 0; } }
}

public class TaskAwardChangeOwnerTickets : TaskAwardBase
{
    public int                  award_change_owner_tickets;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        award_change_owner_tickets = bytes.ReadInt32();
    }
}

public class TaskAwardCrystal : TaskAwardBase
{
    public int                  award_crystal;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        award_crystal = bytes.ReadInt32();
    }

    public override ushort showCount { get { return 1; } }
}

public class TaskAwardDarkEnergy : TaskAwardBase
{
    public byte                 dark_energy_cnt;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        dark_energy_cnt = bytes.ReadByte();
    }

    public override ushort showCount { get { return 1; } }
}

public class TaskAwardExp : TaskAwardBase
{
    public short                exp;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        exp = bytes.ReadInt16();
    }

    public override ushort showCount { get { return 1; } }
}

public class TaskAwardGold : TaskAwardBase
{
    public int                  award_gold;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        award_gold = bytes.ReadInt32();
    }

    public override ushort showCount { get { return 1; } }
}

public class TaskAwardHero : TaskAwardBase
{
    public BarrackItemId hero_id;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        hero_id = (BarrackItemId)bytes.ReadUInt16();
    }

    public override ushort showCount { get { return 1; } }
}

public class TaskAwardInvictusArmorPart : TaskAwardBase
{
    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
    }

    public override ushort showCount { get { return 1; } }
}

public class TaskAwardPotion : TaskAwardBase
{
    public PotionType  potion_type;
    public byte        items_cnt;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        potion_type = (PotionType)bytes.ReadByte();
        items_cnt = bytes.ReadByte();
    }

    /// <summary>
    /// Returns the stored byte count, widened to ushort.
    /// </summary>
    public override ushort showCount { get { return items_cnt; } }
}

public class TaskAwardRaidTickets : TaskAwardBase
{
    public int                  award_raid_tickets;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        award_raid_tickets = bytes.ReadInt32();
    }
}


public class TaskAwardRuneItem : TaskAwardBase
{
    public RuneItemId   rune_item_id;
    public ushort       items_cnt;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        rune_item_id = (RuneItemId)bytes.ReadUInt16();
        items_cnt = bytes.ReadUInt16();
    }

    public override ushort showCount { get { return items_cnt; } }
}

public class TaskAwardShopItem : TaskAwardBase
{
    public ShopItemId shop_item_id;
    public byte items_cnt;
    public BarrackItemId goal_barrack_item_id;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        shop_item_id = (ShopItemId)bytes.ReadUInt16();
        items_cnt = bytes.ReadByte();
        goal_barrack_item_id = (BarrackItemId)bytes.ReadUInt16();
    }

    public override ushort showCount { get { return items_cnt; } }
}

public class TaskAwardSoul : TaskAwardBase
{
    public BarrackItemId soul_id;
    public byte items_cnt;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        soul_id = (BarrackItemId)bytes.ReadUInt16();
        items_cnt = bytes.ReadByte();
    }

    public override ushort showCount { get { return items_cnt; } }
}

public class TaskAwardStone : TaskAwardBase
{
    public StoneType stone_type;
    public byte stones_count;

    public override void fromBytes(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);
        stone_type = (StoneType)bytes.ReadByte();
        stones_count = bytes.ReadByte();
    }

    public override ushort showCount { get { return stones_count; } }
}

/// <summary>
/// Reads one reward of whatever type the next byte names.
/// </summary>
public static class TaskAwardFactory
{
    public static TaskAwardBase readTaskAward(MyBinaryReader bytes)
    {
        TaskAwardBase task_award = null;
        // Peeks without consuming, so the type byte is still there for TaskAwardBase.fromBytes to
        // read after the subclass is chosen.
        TaskAwardType task_award_type = (TaskAwardType)bytes.PeekByte();
        switch(task_award_type)
        {
            case TaskAwardType.TAT_CRYSTAL:                 task_award = new TaskAwardCrystal();                break;
            case TaskAwardType.TAT_GOLD:                    task_award = new TaskAwardGold();                   break;
            case TaskAwardType.TAT_EXP:                     task_award = new TaskAwardExp();                    break;
            case TaskAwardType.TAT_SHOPITEM:                task_award = new TaskAwardShopItem();               break;
            case TaskAwardType.TAT_RUNEITEM:                task_award = new TaskAwardRuneItem();               break;
            case TaskAwardType.TAT_STONE:                   task_award = new TaskAwardStone();                  break;
            case TaskAwardType.TAT_SOUL:                    task_award = new TaskAwardSoul();                   break;
            case TaskAwardType.TAT_HERO:                    task_award = new TaskAwardHero();                   break;
            case TaskAwardType.TAT_POTION:                  task_award = new TaskAwardPotion();                 break;
            case TaskAwardType.TAT_INVICTUS_ARMOR_PART:     task_award = new TaskAwardInvictusArmorPart();      break;
            case TaskAwardType.TAT_DARK_ENERGY:             task_award = new TaskAwardDarkEnergy();             break;
            case TaskAwardType.TAT_RAID_TICKETS:            task_award = new TaskAwardRaidTickets();            break;
            case TaskAwardType.TAT_CHANGE_OWNER_TICKETS:    task_award = new TaskAwardChangeOwnerTickets();     break;

            // For an unknown type it consumes only the type byte and returns null, so callers must
            // handle a null reward.
            default: bytes.ReadByte(); return null;
        }
        // Virtual dispatch runs the subclass fromBytes, which reads the type byte and then its own
        // payload fields.
        task_award.fromBytes(bytes);
        return task_award;
    }
};

/// <summary>
/// Reads two Int32 amounts and then an Int16 bonus, in that fixed stream order.
/// </summary>
public class MoneyBought
{
    public int                  crystal;
    public int                  gold;
    public short                crystal_bonus;

    public void fromBytes(MyBinaryReader bytes)
    {
        crystal         = bytes.ReadInt32();
        gold            = bytes.ReadInt32();
        crystal_bonus   = bytes.ReadInt16();
    }
}
