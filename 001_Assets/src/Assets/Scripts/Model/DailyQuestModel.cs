public static class DailyQuestModel
{

	public static void initListeners()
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
		GlobalCache.p_viewer.daily_quest.setProgress( daily_quest_id, cnt );
		ClientEventManagerBase.invoke( ClientEventManagerDailyQuest.onDailyQuestOneInfo, daily_quest_id, cnt );
	}


	// все квесты придут от сервера (DAILY_QUEST_ALL_INFO)
	public static bool dailyQuestInfoRequest()
	{
		Dbg.log( "DailyQuestModel.dailyQuestInfoRequest()", true );
		return Send.call_nodata( CommandFromClient.DAILY_QUEST_INFO_REQUEST );
	} // end dailyQuestInfoRequest()


	public static bool canGetDailyQuestPrize()
	{
		HumanPerson hp = GlobalCache.p_viewer;
		if ( !hp.hasNeededLevel( DailyQuestInfo.MIN_LVL_FOR_START_DAILYQUEST ) ) { return false; }

		DailyQuest dq = hp.daily_quest;
		if ( dq.is_prize_got ) { return false; }

		return dq.hasEnoughProgressPoints();
	} // end canGetDailyQuestPrize()


	// сами награды придут от сервера
	public static bool getDailyQuestPrize()
	{
		if ( !canGetDailyQuestPrize() ) { return false; }

		Dbg.log( "DailyQuestModel.getDailyQuestPrize()", true );
		bool res = Send.call_nodata( CommandFromClient.DAILY_QUEST_GET_PRIZE );
		if ( res )
		{
			GlobalCache.p_viewer.daily_quest.is_prize_got = true;
			ClientEventManagerBase.invoke( ClientEventManagerDailyQuest.onDailyQuestAwardsGot );
		}
		return res;
	} // end getDailyQuestPrize()

} // end class DailyQuestModel
