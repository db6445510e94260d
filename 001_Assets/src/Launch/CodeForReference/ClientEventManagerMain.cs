using System.Collections.Generic;

public class ClientEventManagerMain : ClientEventManagerBase {
	public static OnFullViewerInfo onFullViewerInfo = delegate {};
	public delegate void OnFullViewerInfo ( HumanPerson p );

	public static OnPersonMarketIdentity onPersonMarketIdentity = delegate {};
	public delegate void OnPersonMarketIdentity ();

	public static OnEnableGui onEnableGui = delegate {};
	public delegate void OnEnableGui ();

	public static OnBadHandshake onBadHandshake = delegate {};
	public delegate void OnBadHandshake ();

	public static OnViewerMoney onViewerMoney = delegate {};
	public delegate void OnViewerMoney ( MoneyInfo money );

	public static OnViewerStones onViewerStones = delegate {};
	public delegate void OnViewerStones ( StonesInfo stones_info );

	public static OnVip onVip = delegate {};
	public delegate void OnVip ();

	public static OnMaxSkillPoints onMaxSkillPoints = delegate {};
	public delegate void OnMaxSkillPoints ();

	public static OnViewerRate onViewerRate = delegate {};
	public delegate void OnViewerRate ();

	public static OnRateRankChanged onRateRankChanged = delegate {};
	public delegate void OnRateRankChanged ( RankForRate old_rank, sbyte old_rank_lvl );

	public static OnViewerLevel onViewerLevel = delegate {};
	public delegate void OnViewerLevel ();

	public static OnNewLevel onNewLevel = delegate {};
	public delegate void OnNewLevel ( LevelBase level, short gold_bonus, short crystal_bonus );

	public static OnTutorialTask onTutorialTask = delegate {};
	public delegate void OnTutorialTask ( TutorialTask tutorial_task );

	public static OnAlchemiesToday onAlchemiesToday = delegate {};
	public delegate void OnAlchemiesToday ( byte alchemies_today );

	public static OnPlayerName onPlayerName = delegate {};
	public delegate void OnPlayerName ( string player_name, ushort name_change_count );

	public static OnNameChanged onNameChanged = delegate {};
	public delegate void OnNameChanged ();

	public static OnReconnectRequired onReconnectRequired = delegate {};
	public delegate void OnReconnectRequired ();

	public static OnAnotherPersonInfo onAnotherPersonInfo = delegate {};
	public delegate void OnAnotherPersonInfo ( HumanPerson another_person );

	public static OnPersonNotFound onPersonNotFound = delegate {};
	public delegate void OnPersonNotFound ( BigUid big_uid );

	public static OnPersonTicketsInfo onPersonTicketsInfo = delegate {};
	public delegate void OnPersonTicketsInfo ();

	public static OnChestPrizeInfo onChestPrizeInfo = delegate {};
	public delegate void OnChestPrizeInfo ();

	public static OnChestPrizes onChestPrizes = delegate {};
	public delegate void OnChestPrizes ( List<TaskAwardBase> chest_prizes, ChestGeneralType type );

	public static OnCrystalChestsBoughtToday onCrystalChestsBoughtToday = delegate {};
	public delegate void OnCrystalChestsBoughtToday ( byte crystal_chests_bought_today );

	public static OnGemChestsBoughtToday onGemChestsBoughtToday = delegate {};
	public delegate void OnGemChestsBoughtToday ( byte gem_chests_bought_today );

	public static OnBonusPointsReceived onBonusPointsReceived = delegate {};
	public delegate void OnBonusPointsReceived ();

	public static LoggedFromAnotherPlace loggedFromAnotherPlace = delegate {};
	public delegate void LoggedFromAnotherPlace ();

	public static OnServerInfosReceived onServerInfosReceived = delegate {};
	public delegate void OnServerInfosReceived ( List<ServerInfo> obtained_server_infos );

	public static OnNewViewerId onNewViewerId = delegate {};
	public delegate void OnNewViewerId ( ulong new_uid );

	public static OnOutCommand onOutCommand = delegate {};
	public delegate void OnOutCommand ( CommandFromClient command );
}
