public class ClientEventManagerDailyQuest {
	public static OnDailyQuestAllInfo onDailyQuestAllInfo = delegate {};
	public delegate void OnDailyQuestAllInfo ();

	public static OnOneDailyQuest onDailyQuestOneInfo = delegate {};
	public delegate void OnOneDailyQuest ( DailyQuestInfo.DailyQuestId daily_quest_id, short cnt );


	public static OnDailyQuestHasEnoughProgressPoints onDailyQuestHasEnoughProgressPoints = delegate {};
	public delegate void OnDailyQuestHasEnoughProgressPoints ();

	public static OnDailyQuestAwardsGot onDailyQuestAwardsGot = delegate {};
	public delegate void OnDailyQuestAwardsGot ();

	// relays the server events to the main thread
	public static void initListeners ()
	{
		ServerEventManagerDailyQuest.onDailyQuestAllInfo += relayDailyQuestAllInfo;
		ServerEventManagerDailyQuest.onDailyQuestOneInfo += relayDailyQuestOneInfo;
	}

	static void relayDailyQuestAllInfo ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerDailyQuest.onDailyQuestAllInfo );
	}

	static void relayDailyQuestOneInfo ( DailyQuestInfo.DailyQuestId daily_quest_id, short cnt )
	{
		bool had_enough_points = GlobalCache.p_viewer.daily_quest.hasEnoughProgressPoints();
		GlobalCache.p_viewer.daily_quest.setProgress( daily_quest_id, cnt );
		ClientEventManagerBase.invoke( ClientEventManagerDailyQuest.onDailyQuestOneInfo, daily_quest_id, cnt );
		if ( !had_enough_points && DailyQuestModel.canGetDailyQuestPrize() )
			ClientEventManagerBase.invoke( ClientEventManagerDailyQuest.onDailyQuestHasEnoughProgressPoints );
	}
}
