/*
 * Tracks the player's daily quest progress. fromBytes replaces the per-quest counters from the
 * stream, rebuilds the earned point total and looks up how many points the chosen prize needs.
 * Points are never read from the stream: reCalcProgressPoints recomputes them from pass_progress
 * after every change, adding a quest's reward only once its counter reaches the threshold in
 * DailyQuestInfo. hasEnoughProgressPoints then compares that total with the prize threshold.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class DailyQuest
{
    /// <summary>
    /// Counter per quest id; ids absent from the map read as 0 through getProgress.
    /// </summary>
    public Dictionary<DailyQuestInfo.DailyQuestId, short> pass_progress = new Dictionary<DailyQuestInfo.DailyQuestId, short>();
    public bool is_prize_got;
    public DailyQuestInfo.DailyQuestPrizeType prize_type;
    public short all_progress_points = 0;

    public DailyQuestPrizeInfo daily_quest_prize_info;
    public short need_progress_points_for_prize;

    public DailyQuest()
    {

    }

    public void fromBytes(MyBinaryReader bytes)
    {
        pass_progress.Clear();

        is_prize_got = bytes.ReadBoolean();
        prize_type = (DailyQuestInfo.DailyQuestPrizeType)bytes.ReadByte();

        byte daily_quests_done = bytes.ReadByte();
        for (byte i = 0; i < daily_quests_done; i++)
        {
            DailyQuestInfo.DailyQuestId daily_quest_id = (DailyQuestInfo.DailyQuestId)bytes.ReadByte();
            short quest_progress = bytes.ReadInt16();

            // Dictionary.Add throws if the stream repeats a quest id.
            pass_progress.Add(daily_quest_id, quest_progress);
        }

        reCalcProgressPoints();

        // GlobalCache must already hold the prize info for prize_type when this runs.
        need_progress_points_for_prize = GlobalCache.getDailyQuestPrizeInfo(prize_type).need_progress_points;

        Dbg.logFormat("DailyQuest.fromBytes()  is_prize_got {0}  prize_type {1}  all_progress_points {2}  need_progress_points_for_prize {3}",
            is_prize_got, prize_type, all_progress_points, need_progress_points_for_prize);
    }

    public void setProgress(DailyQuestInfo.DailyQuestId daily_quest_id, short cnt)
    {
        // The indexer inserts or overwrites, so an id not seen in fromBytes is accepted here.
        pass_progress[daily_quest_id] = cnt;

        reCalcProgressPoints();
    }

    public void reCalcProgressPoints()
    {
        // Example: MISSION_WINS at 5 (needs 5, worth 5) and MAGIC_USE at 10 (needs 25) give a
        // total of 5.
        all_progress_points = 0;
        foreach (var pp in pass_progress) {
            if (isQuestFinish(pp.Key, pp.Value)) { addProgressPoints(pp.Key); }
        }
    }

    public bool isQuestFinish(DailyQuestInfo.DailyQuestId daily_quest_id)
    {
        DailyQuestInfo.DailyQuestInfoStruct dqi = DailyQuestInfo.getQuestInfo(daily_quest_id);
        return dqi.need_progress <= this.getProgress(daily_quest_id);
    }

    /// <summary>
    /// Checks a given counter rather than the stored one, so the recalculation loop can pass each
    /// entry's value directly.
    /// </summary>
    public bool isQuestFinish(DailyQuestInfo.DailyQuestId daily_quest_id, short progress)
    {
        DailyQuestInfo.DailyQuestInfoStruct dqi = DailyQuestInfo.getQuestInfo(daily_quest_id);
        return dqi.need_progress <= progress;
    }

    public short getProgress(DailyQuestInfo.DailyQuestId daily_quest_id)
    {
        short cur_v = 0;
        pass_progress.TryGetValue(daily_quest_id, out cur_v);
        return cur_v;
    }

    public void addProgressPoints(DailyQuestInfo.DailyQuestId daily_quest_id)
    {
        DailyQuestInfo.DailyQuestInfoStruct dqi = DailyQuestInfo.getQuestInfo(daily_quest_id);

        this.all_progress_points += dqi.points_for_quest;
    }

    public bool hasEnoughProgressPoints()
    {
        Dbg.logFormat("hasEnoughProgressPoints()  all_progress_points {0}  need_progress_points_for_prize {1}", all_progress_points, need_progress_points_for_prize);
        return all_progress_points >= need_progress_points_for_prize;
    }

    public void setPrizeInfo(DailyQuestPrizeInfo daily_quest_prize_info)
    {
        this.daily_quest_prize_info = daily_quest_prize_info;
    }

    public override string ToString()
    {
        string s = String.Format("is_prize_got {0}  prize_type {1}  all_progress_points {2}  need_progress_points_for_prize {3}",
            is_prize_got, prize_type, all_progress_points, need_progress_points_for_prize);
        s += String.Format("\npass_progress.Count {0}", pass_progress.Count);

        foreach (var pp in pass_progress) {
            s += String.Format("\nDailyQuestId {0}  progress  {1}/{2}", pp.Key, pp.Value, DailyQuestInfo.getQuestInfo(pp.Key).need_progress);
        }

        return s;
    }
}
