public class ServerEventManagerAwards {
    public delegate void OnTaskInfo(AwardId award_id, int cur_value);
    public static OnTaskInfo onTaskInfo = delegate { return; };

    public delegate void OnTaskDone(AwardId award_id, byte new_award_level);
    public static OnTaskDone onTaskDone = delegate { return; };

    public delegate void OnAwardsGot(AwardId award_id, byte award_level, int unit_which_getting);
    public static OnAwardsGot onAwardsGot = delegate { return; };

    public delegate void OnUserAwards();
    public static OnUserAwards onUserAwards = delegate { return; };

    public delegate void OnPrizeCalendarAwardGot(byte prize_chest_award_num, int unit_which_getting, bool got_vip_bonus);
    public static OnPrizeCalendarAwardGot onPrizeCalendarAwardGot = delegate { return; };

    public delegate void OnPrizeCalendarUpdated();
    public static OnPrizeCalendarUpdated onPrizeCalendarUpdated = delegate { return; };
}
