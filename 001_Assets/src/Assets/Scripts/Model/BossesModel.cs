using System;



public static class BossesModel
{

	public static void initListeners()
	{
		ServerEventManagerBosses.onBossesWonCount += relayBossesWonCount;
		ServerEventManagerBosses.onBossesTimeLimit += relayBossesTimeLimit;
		ServerEventManagerBosses.onBossesPrizeLimit += relayBossesPrizeLimit;
		ServerEventManagerBosses.onBossesPrize += relayBossesPrize;
		ServerEventManagerBosses.onBossesInfo += relayBossesInfo;
	}

	static void relayBossesWonCount ( byte bosses_won_count, int time_from_prize_got )
	{
		GlobalCache.p_viewer.bosses.bosses_won_count = bosses_won_count;
		ClientEventManagerBase.invoke( ClientEventManagerBosses.onBossesWonCount, bosses_won_count, time_from_prize_got );
	}

	static void relayBossesTimeLimit ( int time_from_prize_got )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBosses.onBossesTimeLimit, time_from_prize_got );
	}

	static void relayBossesPrizeLimit ( int total_bosses_prize_today )
	{
		GlobalCache.p_viewer.bosses.total_bosses_prize_today = total_bosses_prize_today;
		ClientEventManagerBase.invoke( ClientEventManagerBosses.onBossesPrizeLimit, total_bosses_prize_today );
	}

	static void relayBossesPrize ( int crystals, int gold )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBosses.onBossesPrize, crystals, gold );
	}

	static void relayBossesInfo ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBosses.onBossesInfo );
	}


	// the boss whose victory brings a prize (the 3rd, 6th... boss of the map)
	public static bool isPrizeBoss( byte mission_id )
	{
		return Array.IndexOf( Bosses.BOSSES_FIGHTS_COUNTS, (int)mission_id ) >= 0;
	} // end isPrizeBoss()


	public static bool canStartBossBattle()
	{
		Bosses bosses = GlobalCache.p_viewer.bosses;

		if ( MissionModel.brigadeNoUnits() )		return false;
		if ( bosses.gotMaxBossesPrizeToday() )	return false;
		if ( bosses.isPrizeGotDelay() )			return false;

		return true;
	} // end canStartBossBattle()


	public static bool startBossBattle()
	{
		if ( !canStartBossBattle() )
		{
			return false;
		}

		Dbg.log( "BossesModel.startBossBattle()", true );
		return Send.call_nodata( CommandFromClient.START_BOSS_BATTLE );
	} // end startBossBattle()


	public static bool bossesPrizeRequest()
	{
		byte bosses_won_count = GlobalCache.p_viewer.bosses.bosses_won_count;

		Dbg.logFormat( "BossesModel.bossesPrizeRequest()   bosses_won_count {0}", bosses_won_count );

		bool result = Send.call_nodata( CommandFromClient.BOSSES_PRIZE_REQUEST );
		if ( result )
		{
			ClientEventManagerBase.invoke( ClientEventManagerBosses.onBossesPrizeRequest, bosses_won_count );
		}
		return result;
	} // end bossesPrizeRequest()

} // end class BossesModel
