public class ClientEventManagerBattle : ClientEventManagerBase {
	public static OnBattleBaseInfo onBattleBaseInfo = delegate {};
	public delegate void OnBattleBaseInfo ();

	public static OnBattleProcessorInfo onBattleProcessorInfo = delegate {};
	public delegate void OnBattleProcessorInfo ();

	public static OnAllPlayersReady onAllPlayersReady = delegate {};
	public delegate void OnAllPlayersReady ( byte cur_unit_idx );

	public static OnBattleTimeLeft onBattleTimeLeft = delegate {};
	public delegate void OnBattleTimeLeft ();

	public static OnBattleState onBattleState = delegate {};
	public delegate void OnBattleState ();

	public static OnBattleSkillUsed onBattleSkillUsed = delegate {};
	public delegate void OnBattleSkillUsed ();

	public static HitIsMissed hitIsMissed = delegate {};
	public delegate void HitIsMissed ();

	public static UnitKilled unitKilled = delegate {};
	public delegate void UnitKilled ( BattleUnit unit, bool has_prize );

	public static RedrawBattleUnits readrawBattleUnits = delegate {};
	public delegate void RedrawBattleUnits ();

	public static BattleModelModeChanged battleScreenModeChanged = delegate {};
	public delegate void BattleModelModeChanged ( BATTLE_SCREEN_MODE mode );

	public static ViewersCount viewersCount = delegate {};
	public delegate void ViewersCount ( int count );

	public static ShowFightPanel showFightPanel = delegate {};
	public delegate void ShowFightPanel ();

	public static HideFightPanel hideFightPanel = delegate {};
	public delegate void HideFightPanel ();

	public static SelectCurUnit selectCurUnit = delegate {};
	public delegate void SelectCurUnit ( BattleUnit unit );

	public static BattleStarted battleStarted = delegate {};
	public delegate void BattleStarted ();

	public static OnBattleFinished onBattleFinished = delegate {};
	public delegate void OnBattleFinished ();

	public static OnBattleIsTerminated onBattleIsTerminated = delegate {};
	public delegate void OnBattleIsTerminated ();

	public static OnNoConnectedBattleServers onNoConnectedBattleServers = delegate {};
	public delegate void OnNoConnectedBattleServers ();

	public static OnBattleMainResult onBattleMainResult = delegate {};
	public delegate void OnBattleMainResult ();

	public static OnMagicUsed onMagicUsed = delegate {};
	public delegate void OnMagicUsed ();

	public static OnBattleCanAttack onBattleCanAttack = delegate {};
	public delegate void OnBattleCanAttack ();

	public static OnBattleAutobattleFlag onBattleAutobattleFlag = delegate {};
	public delegate void OnBattleAutobattleFlag ();

	public static OnBattlePlayerSurrendered onBattlePlayerSurrendered = delegate {};
	public delegate void OnBattlePlayerSurrendered ( BigUid uid );

	public static OnBattleStageChanged onBattleStageChanged = delegate {};
	public delegate void OnBattleStageChanged( BattleStageId stage_id );

	public static OnBattleRoundNum onBattleRoundNum = delegate {};
	public delegate void OnBattleRoundNum ( int round_num );

	public static OnBattleAlreadyFinished onBattleAlreadyFinished = delegate {};
	public delegate void OnBattleAlreadyFinished ();

	public static ServerEventManagerBattle.OnRaidBattleAwards onRaidBattleAwards = delegate {};

	// relays the server events to the main thread
	public static void initListeners ()
	{
		ServerEventManagerBattle.onBattleBaseInfo += relayBattleBaseInfo;
		ServerEventManagerBattle.onBattleProcessorInfo += relayBattleProcessorInfo;
		ServerEventManagerBattle.onAllPlayersReady += relayAllPlayersReady;
		ServerEventManagerBattle.onBattleTimeLeft += relayBattleTimeLeft;
		ServerEventManagerBattle.onBattleState += relayBattleState;
		ServerEventManagerBattle.onBattleFinished += relayBattleFinished;
		ServerEventManagerBattle.onBattleIsTerminated += relayBattleIsTerminated;
		ServerEventManagerBattle.onNoConnectedBattleServers += relayNoConnectedBattleServers;
		ServerEventManagerBattle.onBattleMainResult += relayBattleMainResult;
		ServerEventManagerBattle.onBattleAutobattleMode += relayBattleAutobattleMode;
		ServerEventManagerBattle.onBattleMagicUsed += relayBattleMagicUsed;
		ServerEventManagerBattle.onBattlePlayerSurrendered += relayBattlePlayerSurrendered;
		ServerEventManagerBattle.onBattleStageChanged += relayBattleStageChanged;
		ServerEventManagerBattle.onBattleAlreadyFinished += relayBattleAlreadyFinished;
	}

	static void relayBattleBaseInfo ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleBaseInfo );
	}

	static void relayBattleProcessorInfo ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleProcessorInfo );
	}

	static void relayAllPlayersReady ( byte cur_unit_idx )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onAllPlayersReady, cur_unit_idx );
	}

	static void relayBattleTimeLeft ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleTimeLeft );
	}

	static void relayBattleState ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleState );
	}

	static void relayBattleFinished ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleFinished );
	}

	static void relayBattleIsTerminated ( int reason )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleIsTerminated );
	}

	static void relayNoConnectedBattleServers ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onNoConnectedBattleServers );
	}

	static void relayBattleMainResult ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleMainResult );
	}

	static void relayBattleAutobattleMode ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleAutobattleFlag );
	}

	static void relayBattleMagicUsed ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onMagicUsed );
	}

	static void relayBattlePlayerSurrendered ( BigUid uid )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattlePlayerSurrendered, uid );
	}

	static void relayBattleStageChanged ( BattleStageId stage_id )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleStageChanged, stage_id );
	}

	static void relayBattleAlreadyFinished ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleAlreadyFinished );
	}
}
