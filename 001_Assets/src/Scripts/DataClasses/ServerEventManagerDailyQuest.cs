public class ServerEventManagerDailyQuest {
    public delegate void OnDailyQuestAllInfo();
    public static OnDailyQuestAllInfo onDailyQuestAllInfo = delegate { return; };

    public delegate void OnDailyQuestOneInfo(DailyQuestInfo.DailyQuestId daily_quest_id, short cnt);
    public static OnDailyQuestOneInfo onDailyQuestOneInfo = delegate { return; };
}
