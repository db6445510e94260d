public class ClientEventManagerBosses {
	public static OnBossesWonCount onBossesWonCount = delegate {};
	public delegate void OnBossesWonCount ( byte bosses_won_count, int time_from_prize_got );

	public static OnBossesTimeLimit onBossesTimeLimit = delegate {};
	public delegate void OnBossesTimeLimit ( int time_from_prize_got );

	public static OnBossesPrizeLimit onBossesPrizeLimit = delegate {};
	public delegate void OnBossesPrizeLimit ( int total_bosses_prize_today );

	public static OnBossesPrize onBossesPrize = delegate {};
	public delegate void OnBossesPrize ( int crystals, int gold );

	public static OnBossesInfo onBossesInfo = delegate {};
	public delegate void OnBossesInfo ();

	public static OnBossesPrizeRequest onBossesPrizeRequest = delegate {};
	public delegate void OnBossesPrizeRequest ( byte bosses_won_count );

	// relays the server events to the main thread
	public static void initListeners ()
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
}
