/*
 * Registers server command codes with their handler methods on a QSockHandlers dispatcher. There
 * is one static method for each kind of connection: addHandlers for the main server,
 * addBattleHandlers for the battle processor and addChatHandlers for the chat server. The caller
 * passes in the QSockHandlers instance. Each method logs its own name through Dbg.log and then
 * calls hh.addHandler(code, handler) in sequence. Each call pairs a code, either a QConst constant
 * or an integer literal, with a static method group that the compiler converts to
 * QSockHandlers.CommandDelegate. All three methods bind the ping and enable-GUI codes to the same
 * MainHandlers methods, and they split the error codes between MainHandlers and BattleHandlers.
 */
using UnityEngine;

/// <summary>
/// Every member of this class is static, so no instance is needed to register handlers.
/// </summary>
public class AddingHandlers
{
	/// <summary>
	/// Static fields of type QSockHandlers.CommandDelegate. Because they are static, they are
	/// shared by the whole process and hold null until something assigns them.
	/// </summary>
	static QSockHandlers.CommandDelegate qChainCommand;
	static QSockHandlers.CommandDelegate qLetShopBuyNewUnit;
	static QSockHandlers.CommandDelegate qGotPrimaryViewerInfo;
	static QSockHandlers.CommandDelegate qGotViewerMoney;
	static QSockHandlers.CommandDelegate qGotViewerStones;
	static QSockHandlers.CommandDelegate qPersonsMinInfo;
	static QSockHandlers.CommandDelegate qGotUnitList;
	static QSockHandlers.CommandDelegate qUserHasBeenDisconnected;
	static QSockHandlers.CommandDelegate qAnotherPersonInfo;
	static QSockHandlers.CommandDelegate qPersonNotFound;
	static QSockHandlers.CommandDelegate qPlayerInfo;
	static QSockHandlers.CommandDelegate qBattleServerInfo;
	static QSockHandlers.CommandDelegate qLetShopSellUnit;
	static QSockHandlers.CommandDelegate qDisconnectUser;
	static QSockHandlers.CommandDelegate qCreateTrainingBattle;
	static QSockHandlers.CommandDelegate qCreatePvpBattle;
	static QSockHandlers.CommandDelegate qNewBattlePerson;
	static QSockHandlers.CommandDelegate qDestroyBattlePerson;
	static QSockHandlers.CommandDelegate qSimulateHit;
	static QSockHandlers.CommandDelegate qSimulateMove;
	static QSockHandlers.CommandDelegate qSimulateRest;
	static QSockHandlers.CommandDelegate qAttackProcess;
	static QSockHandlers.CommandDelegate qMoveProcess;
	static QSockHandlers.CommandDelegate qHealProcess;
	static QSockHandlers.CommandDelegate qRestProcess;
	static QSockHandlers.CommandDelegate qNewRound;
	static QSockHandlers.CommandDelegate qBatleResults;
	static QSockHandlers.CommandDelegate qPersonDone;
	static QSockHandlers.CommandDelegate qStageDone;
	static QSockHandlers.CommandDelegate qDamageProcess;
	static QSockHandlers.CommandDelegate qPassiveDamageProcess;
	static QSockHandlers.CommandDelegate qTruceProcess;
	static QSockHandlers.CommandDelegate qBattleTimeout;
	static QSockHandlers.CommandDelegate qKeepMeInTouch;
	static QSockHandlers.CommandDelegate qDebugMessage;
	static QSockHandlers.CommandDelegate qGotUserRunes;
	static QSockHandlers.CommandDelegate qUserRuneAdded;
	static QSockHandlers.CommandDelegate qApplyRuneToUnit;
	static QSockHandlers.CommandDelegate qPreparingForBattle;
	static QSockHandlers.CommandDelegate qAuctionWasWin;
	static QSockHandlers.CommandDelegate qLoseAuction;
	static QSockHandlers.CommandDelegate qLetMissionBuyUnit;
	static QSockHandlers.CommandDelegate qMissionWasWin;
	static QSockHandlers.CommandDelegate qPresentNewUnit;
	static QSockHandlers.CommandDelegate qPresentNewRune;
	static QSockHandlers.CommandDelegate qApplyItemToUnit;
	static QSockHandlers.CommandDelegate qApplyMoneyToUnit;
	static QSockHandlers.CommandDelegate qNotesApplyMoneyToUnit;
	static QSockHandlers.CommandDelegate qUnappliedRune;
	static QSockHandlers.CommandDelegate qApplyRuneBenefit;
	static QSockHandlers.CommandDelegate qLetGotRuneBuyNewOne;
	static QSockHandlers.CommandDelegate qGotUnitItems;
	static QSockHandlers.CommandDelegate qNoConnectedBattleServers;
	static QSockHandlers.CommandDelegate qRemoveUserFromAction;
	static QSockHandlers.CommandDelegate qStaticData;
	static QSockHandlers.CommandDelegate qSpecialUnitHealProcess;
	static QSockHandlers.CommandDelegate qSurrenderCountWasDropped;
	static QSockHandlers.CommandDelegate qPersonScutinity;
	static QSockHandlers.CommandDelegate qBattleIsTerminated;
	static QSockHandlers.CommandDelegate qPreparingForLearningSkill;
	static QSockHandlers.CommandDelegate qBattleMagicUsed;
	static QSockHandlers.CommandDelegate qBattleResult;
	static QSockHandlers.CommandDelegate qTrainingResult;
	static QSockHandlers.CommandDelegate qAllPlayersReady;
	static QSockHandlers.CommandDelegate qStageLasting;
	static QSockHandlers.CommandDelegate qShopItems;
	static QSockHandlers.CommandDelegate qBossesBattleState;
	static QSockHandlers.CommandDelegate qMainServerInfo;
	static QSockHandlers.CommandDelegate qChatServerInfo;
	static QSockHandlers.CommandDelegate qLoggedFromAnotherPlace;
	static QSockHandlers.CommandDelegate qHereIsBattlePvrfOptions;
	static QSockHandlers.CommandDelegate qUnitBought;
	static QSockHandlers.CommandDelegate qTutorialTask;
	static QSockHandlers.CommandDelegate qBossesBattleInfo;
	static QSockHandlers.CommandDelegate qBossWonCount;
	static QSockHandlers.CommandDelegate qBossTimeLimit;
	
	static QSockHandlers.CommandDelegate qCrusadeWonCount;
	static QSockHandlers.CommandDelegate qCrusadePrize;
	static QSockHandlers.CommandDelegate qBossPrizeLimit;
	static QSockHandlers.CommandDelegate qBossPrize;
	static QSockHandlers.CommandDelegate qUnitLevel;
	
	static QSockHandlers.CommandDelegate qReconnectRequired;
	static QSockHandlers.CommandDelegate qPersonScutinityFree;
	static QSockHandlers.CommandDelegate qBossesList;
	static QSockHandlers.CommandDelegate qCrusadeList;
	static QSockHandlers.CommandDelegate qUnitStats;
	static QSockHandlers.CommandDelegate qScoutinityProblem;
	static QSockHandlers.CommandDelegate qPersonScoutinityCounter;
	static QSockHandlers.CommandDelegate qServerStatistic;
	static QSockHandlers.CommandDelegate qCorporationList;
	static QSockHandlers.CommandDelegate qGotViewerRate;
	static QSockHandlers.CommandDelegate qWorks;
	static QSockHandlers.CommandDelegate qNewWork;
	static QSockHandlers.CommandDelegate qWorkAdded;
	static QSockHandlers.CommandDelegate qWorkSpeedUp;
	static QSockHandlers.CommandDelegate qResultOfWorkGot;
	static QSockHandlers.CommandDelegate qWorkshopSlotOpened;
	static QSockHandlers.CommandDelegate qRunesList;
	static QSockHandlers.CommandDelegate qAddedRunes;
	static QSockHandlers.CommandDelegate qUnitPopular;
	static QSockHandlers.CommandDelegate qBrigadeDone;
	static QSockHandlers.CommandDelegate qItemList;
	static QSockHandlers.CommandDelegate qMyGuildProposition;
	static QSockHandlers.CommandDelegate qFindGuild;
	static QSockHandlers.CommandDelegate qCorporationData;
	static QSockHandlers.CommandDelegate qCorporationJoinRequested;
	
	static QSockHandlers.CommandDelegate qArenaOfflineVariants;
	static QSockHandlers.CommandDelegate qArenaOfflineNoVariantsFound;
	static QSockHandlers.CommandDelegate qArenaOfflineMyBrigade;
	static QSockHandlers.CommandDelegate qArenaOfflineReflectedAttacks;
	static QSockHandlers.CommandDelegate qArenaOfflineUserAlreadyOnline;
	static QSockHandlers.CommandDelegate qArenaOfflineStartedToday;
	static QSockHandlers.CommandDelegate qArenaOfflineFreeInfo;
	static QSockHandlers.CommandDelegate qArenaOfflineWonYouCount;
	static QSockHandlers.CommandDelegate qArenaOfflinePaidBattlesPerDay;
	static QSockHandlers.CommandDelegate qViewerPlaceInTop;

	/// <summary>
	/// Several CommandDelegate fields declared in one statement. Each declarator gets the same
	/// static type and the same null default as the single-line fields above.
	/// </summary>
	static QSockHandlers.CommandDelegate 
		qArena1x1_NoBattle,
		qArena1x1_WillCome,
		qArena1x1_Counts,
		qArena1x1_AreYouReady,
		qArena1x1_StatusChanged,
		qArena1x1_BattleFound,
		qArena1x1_AllWeights
		;
	
	static QSockHandlers.CommandDelegate qBossLearning;
		
	static QSockHandlers.CommandDelegate qUnitAsPresent;
	static QSockHandlers.CommandDelegate qUserScoutinityAllowed;
	static QSockHandlers.CommandDelegate qCurrentDarkEnergy;
	static QSockHandlers.CommandDelegate qShowMeThere;
	static QSockHandlers.CommandDelegate qWakeSomeoneUp;
	static QSockHandlers.CommandDelegate qShareWithFriends;
	static QSockHandlers.CommandDelegate qYahooKingdomMoneyWasPaid;
	static QSockHandlers.CommandDelegate qSimulateUseMagic;
	static QSockHandlers.CommandDelegate qChangeBattleFields;
	static QSockHandlers.CommandDelegate qServerTime;
	static QSockHandlers.CommandDelegate qAllPortalMissions;
	static QSockHandlers.CommandDelegate qOneMissionDoneInfo;
	static QSockHandlers.CommandDelegate qMissionWillBeDone;
	static QSockHandlers.CommandDelegate qMissionLevelUp;
	static QSockHandlers.CommandDelegate qTaskMissionAwardGot;
	static QSockHandlers.CommandDelegate qPortalMissionEntered;
	static QSockHandlers.CommandDelegate qTaskMissionOpened;
	static QSockHandlers.CommandDelegate qMissionCanceled;
	static QSockHandlers.CommandDelegate qMissionMapPassedAwardInfo;

	static QSockHandlers.CommandDelegate
		qSlavenoiceGetAll,
		qSlavenoiceGetLocation,
		qSlavenoiceSleep,
		qSlavenoiceWakeUp,
		qSlavenoiceMain;

	static QSockHandlers.CommandDelegate qDailyQuestAllInfo;
	static QSockHandlers.CommandDelegate qDailyQuestOneInfo;

	static QSockHandlers.CommandDelegate qPrizeForTopAllPrizeInfo;
	static QSockHandlers.CommandDelegate qPrizeForTopNewPrize;

	static QSockHandlers.CommandDelegate
		qUserItemLevel,
		qUnitEnergy;

	static QSockHandlers.CommandDelegate
		qOperationWithWei,
		qPaymentInitiated,
		qPaymentCompleted,
		qPaymentRefunded,
		qPaymentActivated,
		qWillbitBalance,
		qLastWillbitTransaction,
		qLastWillbitTransactions;

	static QSockHandlers.CommandDelegate qBossBrigade;

	static QSockHandlers.CommandDelegate
		qMoveRuneNote,
		qSetRuneNoteOrder,
		qMoveItemNote,
		qSetItemNoteOrder;

	static QSockHandlers.CommandDelegate qTowerStuffFightAccepted;
	static QSockHandlers.CommandDelegate qDiplomacy;
	
	static QSockHandlers.CommandDelegate qColorLevelWasUp;
	static QSockHandlers.CommandDelegate qUnitColorLevel;

	static QSockHandlers.CommandDelegate qUserUnits;

	static QSockHandlers.CommandDelegate qPlayerName;

	/// <summary>
	/// Empty public constructor. Nothing here relies on it, because the registration methods are
	/// static.
	/// </summary>
	public AddingHandlers() {}
	
	/// <summary>
	/// Fills hh with the main server's command table. If hh is null, the Dbg.log line still runs,
	/// and then the first addHandler call throws a NullReferenceException. Calls are grouped by
	/// handler class, and each handler method must match the QSockHandlers.CommandDelegate
	/// signature or this will not compile.
	/// </summary>
	public static void addHandlers(QSockHandlers hh)
	{
		// Logging comes before any registration, so the log shows that this method was entered
		// even if a later addHandler call throws.
		Dbg.log("AddingHandlers.addHandlers()", true);

		// The main, battle and chat tables all bind these two codes to the same MainHandlers
		// methods, so changing either handler affects all three connection kinds.
		hh.addHandler(QConst.COMMAND_PING				, MainHandlers.onPingCommand);
		hh.addHandler(QConst.COMMAND_ENABLE_GUI			, MainHandlers.onEnableGui);

		// These session-setup codes all go to MainHandlers on the main connection: static data,
		// primary viewer info, market identity and chat server info.
		hh.addHandler(QConst.COMMAND_STATIC_DATA		, MainHandlers.onStaticData);
		hh.addHandler(QConst.GOT_PRIMARY_VIEWER_INFO	, MainHandlers.onPrimaryViewerInfo);
		hh.addHandler(QConst.GOT_PERSON_MARKET_IDENTITY	, MainHandlers.onPersonMarketIdentity);
		hh.addHandler(QConst.CHAT_SERVER_INFO			, MainHandlers.onChatServerInfo);
		// On this connection LOGGED_FROM_ANOTHER_PLACE, ERROR_MSG and INCORRECT_PARAMS go to
		// MainHandlers. The battle and chat tables bind the same three codes to BattleHandlers, so
		// a change to their handling may need to be made in both classes.
		hh.addHandler(QConst.LOGGED_FROM_ANOTHER_PLACE	, MainHandlers.onLoggedFromAnotherPlace);
		hh.addHandler(QConst.ERROR_MSG					, MainHandlers.onErrorMsg);
		hh.addHandler(QConst.INCORRECT_PARAMS			, MainHandlers.onIncorrectParams);	
		// Bad handshake and the server's debug message are bound only in this table, not in the
		// battle or chat tables.
		hh.addHandler(QConst.COMMAND_BAD_HANDSHAKE		, MainHandlers.onBadHandshake);

		hh.addHandler(QConst.DEBUG_MESSAGE_FROM_SERVER	, MainHandlers.debugMessageFromServer);
		
		// Viewer state updates (level, rate, money, stones and VIP flag) go to PersonHandlers.
		hh.addHandler(QConst.GOT_NEW_LEVEL				, PersonHandlers.onNewLevel);
		hh.addHandler(QConst.GOT_VIEWER_LEVEL			, PersonHandlers.onViewerLevel);
		hh.addHandler(QConst.GOT_VIEWER_RATE			, PersonHandlers.onViewerRate);
		hh.addHandler(QConst.GOT_VIEWER_MONEY			, PersonHandlers.onViewerMoney);
		hh.addHandler(QConst.GOT_VIEWER_STONES			, PersonHandlers.onViewerStones);
		hh.addHandler(QConst.IS_VIP						, PersonHandlers.onVip);
		// Codes 18 and 19 are bare literals rather than QConst names. Unlike the named codes, they
		// will not follow a change made in QConst and must be edited here directly.
		hh.addHandler(18								, PersonHandlers.onAnotherPersonInfo);
		hh.addHandler(19								, PersonHandlers.onPersonNotFound);

		hh.addHandler(QConst.INFO_PERSON_TICKETS		, PersonHandlers.onPersonTicketsInfo);
		hh.addHandler(QConst.TUTORIAL_TASK				, PersonHandlers.onTutorialTask);
		// Code 5 is also a literal; it is routed to PersonHandlers.onReconnectRequired rather than
		// to MainHandlers.
		hh.addHandler(5									, PersonHandlers.onReconnectRequired);

		// The consecutive literals 320, 321 and 322 map to payment initiated, completed and
		// refunded, in that order.
		hh.addHandler(320								, PaymentHandlers.onPaymentInitiated);
		hh.addHandler(321								, PaymentHandlers.onPaymentCompleted);
		hh.addHandler(322								, PaymentHandlers.onPaymentRefunded);

		// Codes 800 and 801 go to the player-name and app-version error handlers on MainHandlers.
		hh.addHandler(800								, MainHandlers.onPlayerNameError);
		hh.addHandler(801								, MainHandlers.onAppVersionError);

		// MISSION_AWARD_ERROR is handled by AwardsHandlers.onTaskDone, so any change to how
		// onTaskDone reads its payload also changes how this code is processed.
		hh.addHandler(QConst.MISSION_AWARD_ERROR	, AwardsHandlers.onTaskDone);
		hh.addHandler(QConst.MISSION_AWARD_GOT		, AwardsHandlers.onAwardsGot);
		hh.addHandler(QConst.GOT_TASK_INFO			, AwardsHandlers.onTaskInfo);
		hh.addHandler(QConst.GOT_USER_AWARDS		, AwardsHandlers.onUserAwards);

		// The two prize calendar codes go to AwardsHandlers. The chest, alchemy, subscription and
		// offer codes that follow go to PersonHandlers.
		hh.addHandler(QConst.GOT_PRIZE_CALENDAR_AWARD			, AwardsHandlers.onPrizeCalendarAwardGot		);
		hh.addHandler(QConst.GOT_PRIZE_CALENDAR					, AwardsHandlers.onPrizeCalendarUpdated			);
		hh.addHandler(QConst.GOT_CHEST_PRIZE_INFO				, PersonHandlers.onChestPrizeInfo				);
		hh.addHandler(QConst.GOT_CHEST_PRIZES					, PersonHandlers.onChestPrizes					);
		hh.addHandler(QConst.GOT_CRYSTAL_CHESTS_BOUGHT_TODAY	, PersonHandlers.onCrystalChestsBoughtToday		);
		hh.addHandler(QConst.GOT_GEM_CHESTS_BOUGHT_TODAY		, PersonHandlers.onGemChestsBoughtToday			);
		hh.addHandler(QConst.GOT_ALCHEMIES_TODAY				, PersonHandlers.onAlchemiesToday				);
		hh.addHandler(QConst.GOT_SUBSCRIPTIONS_BONUSES_COLLECT_TIME_INFO	, PersonHandlers.onSubscriptionsBonusesInfo);
		hh.addHandler(QConst.GOT_SUBSCRIPTIONS					, PersonHandlers.onSubscriptions				);
		hh.addHandler(QConst.GOT_OFFERS							, PersonHandlers.onOffers						);

		// Item codes 40 and 42 go to ItemHandlers. Item level is a separate code from the item
		// list.
		hh.addHandler(40										, ItemHandlers.onUserItems						);
		hh.addHandler(42										, ItemHandlers.onUserItemLevel					);

		// Rune codes mix a QConst name with the literals 220, 222 and 221. These are registered in
		// that written order and map to added runes, rune count and assembled rune.
		hh.addHandler(QConst.GOT_USER_RUNES						, RuneHandlers.onUserRunes						);
		hh.addHandler(220										, RuneHandlers.onAddedUserRunes					);
		hh.addHandler(222										, RuneHandlers.onUserRuneCount					);
		hh.addHandler(221										, RuneHandlers.onRuneIsAssembled				);

		// Souls use 230 to 232 and potions use 240 to 241. Code 250 goes back to PersonHandlers
		// for the player name.
		hh.addHandler(230										, SoulHandlers.onAddedSouls						);
		hh.addHandler(231										, SoulHandlers.onAllSouls						);
		hh.addHandler(232										, SoulHandlers.onGotSoulsAday					);

		hh.addHandler(240										, PotionHandlers.onAddedPotions					);
		hh.addHandler(241										, PotionHandlers.onUserPotions					);

		hh.addHandler(250										, PersonHandlers.onPlayerName					);

		// Offline arena handlers take codes 80 to 85 plus 87, with no registration for 86 in this
		// table. Literal 16, for the viewer's place in the top, also goes to ArenaHandlers.
		hh.addHandler(80										, ArenaHandlers.arenaOfflineVariants			);
		hh.addHandler(81										, ArenaHandlers.arenaOfflineNoVariantsFound		);
		hh.addHandler(82										, ArenaHandlers.arenaOfflineMyBrigade			);
		hh.addHandler(83										, ArenaHandlers.arenaOfflineFreeInfo			);
		hh.addHandler(84										, ArenaHandlers.arenaOfflineReflectedAttacks	);
		hh.addHandler(85										, ArenaHandlers.arenaOfflineWonYouCount			);
		hh.addHandler(87										, ArenaHandlers.arenaOfflinePaidBattlesPerDay	);
		hh.addHandler(16										, ArenaHandlers.onViewerPlaceInTop				);

		// Codes 91 to 96 drive the 1x1 arena flow: no battle, counts, ready check, status change,
		// battle found and weights.
		hh.addHandler(91										, ArenaHandlers.arena1x1_NoBattle				);
		hh.addHandler(92										, ArenaHandlers.arena1x1_Counts					);
		hh.addHandler(93										, ArenaHandlers.arena1x1_AreYouReady			);
		hh.addHandler(94										, ArenaHandlers.arena1x1_StatusChanged			);
		hh.addHandler(95										, ArenaHandlers.arena1x1_BattleFound			);
		hh.addHandler(96										, ArenaHandlers.arena1x1_AllWeights				);

		// Bosses use 110 to 114 and crusades use 115 to 119, two adjacent literal ranges. A new
		// code in either range has to avoid the other's numbers.
		hh.addHandler(110										, BossesHandlers.bossesWonCount					);
		hh.addHandler(111										, BossesHandlers.bossesTimeLimit				);
		hh.addHandler(112										, BossesHandlers.bossesPrizeLimit				);
		hh.addHandler(113										, BossesHandlers.bossesPrize					);
		hh.addHandler(114										, BossesHandlers.bossesInfo						);
		
		hh.addHandler(115										, CrusadeHandlers.crusadeWonCount				);
		hh.addHandler(116										, CrusadeHandlers.crusadePrize					);
		hh.addHandler(117										, CrusadeHandlers.crusadeUnitsState				);
		hh.addHandler(118										, CrusadeHandlers.onCrusadesStartedToday		);
		hh.addHandler(119										, CrusadeHandlers.onCrusadePlayerBrigade		);

		// Dark energy (341) goes to InvictusArmorHandlers, while the current time (351) goes to
		// MainHandlers.
		hh.addHandler(341										, InvictusArmorHandlers.onCurrentDarkEnergy		);

		hh.addHandler(351										, MainHandlers.onCurrentTime					);

		// Daily quests use 361 and 362, and top-prize info uses 371 and 372. Each pair is an "all
		// info" code followed by a "single update" code.
		hh.addHandler(361										, DailyQuestHandlers.onDailyQuestAllInfo		);
		hh.addHandler(362										, DailyQuestHandlers.onDailyQuestOneInfo		);

		hh.addHandler(371										, PrizeForTopHandlers.onPrizeForTopAllPrizeInfo	);
		hh.addHandler(372										, PrizeForTopHandlers.onPrizeForTopNewPrize		);

		// YMNL_EVENT is handled by AdjustHandlers.onAdjustEvent, and presaved system messages go
		// to SystemMessageHandlers.
		hh.addHandler(QConst.YMNL_EVENT					, AdjustHandlers.onAdjustEvent);
		hh.addHandler(QConst.PRESAVED_SYSTEM_MESSAGE	, SystemMessageHandlers.onPresavedSystemMessage);

		// BPM commands
		hh.addHandler(QConst.BATTLE_BASE_INFO		, BattleHandlers.onBattleBaseInfo	);
		// These battle result and termination codes arrive on the main connection but are handled
		// by BattleHandlers, the same class that serves the battle connection's table.
		hh.addHandler(QConst.BATTLE_MAIN_RESULT		, BattleHandlers.onBattleMainResult	);
		hh.addHandler(QConst.BATTLE_IS_TERMINATED	, BattleHandlers.onBattleIsTerminated);
		hh.addHandler(QConst.NO_CONNECTED_BATTLE_SERVERS,BattleHandlers.onNoConnectedBattleServers);
		hh.addHandler(QConst.DIED_BRIGADES			, BattleHandlers.onRaidBattleAwards);

		// Mission codes all go to MissionHandlers. The last registration wraps its constant onto
		// the next line.
		hh.addHandler(QConst.ALL_TASKS				, MissionHandlers.onAllViewerMissions		);
		hh.addHandler(QConst.MISSION_DONE_INFO		, MissionHandlers.onOneMissionDoneInfo		);
		hh.addHandler(QConst.PORTAL_MISSION_ENTERED	, MissionHandlers.onPortalMissionEntered	);
		hh.addHandler(QConst.TASK_MISSION_OPENED	, MissionHandlers.onTaskMissionOpened		);
		hh.addHandler(QConst.TASK_MISSION_AWARD_GOT	, MissionHandlers.onTaskMissionAwardGot		);
		hh.addHandler(QConst.MISSION_MAP_INFO_ALL_AWARDS_CAN_BE_GOT
													, MissionHandlers.onMissionMapPassedAwardInfo);

		// Workshop jobs use 180 to 183 and 185, with no 184 registered in this table.
		hh.addHandler(180							, WorkHandlers.onNewWork			);
		hh.addHandler(181							, WorkHandlers.onWorkAdded			);
		hh.addHandler(182							, WorkHandlers.onWorkSpeedUp		);
		hh.addHandler(183							, WorkHandlers.onWorkResultGot		);
		hh.addHandler(185							, WorkHandlers.onWorkshopSlotOpened	);
		
		// Unit purchase and skill point info go to BarracksHandlers, while unit stats (170) and
		// item stats go to StatsHandlers.
		hh.addHandler(QConst.UNIT_BOUGHT				, BarracksHandlers.onUnitBought		);
		hh.addHandler(QConst.GOT_SKILL_POINTS_INFO		, BarracksHandlers.onSkillPointsInfo);

		hh.addHandler(170								, StatsHandlers.onUnitStats			);
		hh.addHandler(QConst.GOT_USER_ITEM_STATS		, StatsHandlers.onUserItemStats		);

		// Shop codes 150, 152 and 153 are literals, with the item-moved code taken from QConst
		// between them.
		hh.addHandler(150										, ShopHandlers.onShopItemBought		);
		hh.addHandler(QConst.SHOP_USER_ITEM_MOVED				, ShopHandlers.onUserItemMoved		);
		hh.addHandler(152										, ShopHandlers.onNewUserItem		);
		hh.addHandler(153										, ShopHandlers.onDeletedUserItem	);

		// Unit codes 30 to 39 are written out of numeric order (37 before 34, and 31 is absent).
		// The per-day purchase counters 331 and 332 also go to UnitHandlers.
		hh.addHandler(30										, UnitHandlers.onViewerUnit						);
		hh.addHandler(32										, UnitHandlers.onUnitLevel						);
		hh.addHandler(33										, UnitHandlers.onUnitEnergy						);
		hh.addHandler(37										, UnitHandlers.onUserUnits						);
		hh.addHandler(34										, UnitHandlers.onRuneIsInserted					);
		hh.addHandler(35										, UnitHandlers.onColorLevelWasUp				);
		hh.addHandler(36										, UnitHandlers.onUnitColorLevel					);
		hh.addHandler(38										, UnitHandlers.onUnitAsPresent					);
		hh.addHandler(39										, UnitHandlers.onUnitItems						);
		hh.addHandler(331										, UnitHandlers.onEnergyPurchasesPerDay			);
		hh.addHandler(332										, UnitHandlers.onSkillPointsPurchasesPerDay		);

		// TOP_INFO is the last registration in the main table and goes to TopHandlers.
		hh.addHandler(QConst.TOP_INFO					, TopHandlers.onTopInfo				);
	}

	/// <summary>
	/// Fills hh with the battle processor's table. It shares only the ping and enable-GUI bindings
	/// with the main table. As in addHandlers, a null hh throws at the first addHandler call, after
	/// logging.
	/// </summary>
	public static void addBattleHandlers(QSockHandlers hh)
	{
		// Logged before registering, matching the other two methods.
		Dbg.log("AddingHandlers.addBattleHandlers()", true);
		
		// BATTLE SERVER
		hh.addHandler(QConst.COMMAND_PING				, MainHandlers.onPingCommand);
		hh.addHandler(QConst.COMMAND_ENABLE_GUI			, MainHandlers.onEnableGui);
		
		// common errors
		hh.addHandler(QConst.ERROR_MSG					, BattleHandlers.onErrorMsg				);
		// On the battle connection the error and logged-elsewhere codes go to BattleHandlers, so
		// battle-specific handling runs instead of the main server's.
		hh.addHandler(QConst.INCORRECT_PARAMS			, BattleHandlers.onIncorrectParams		);
		hh.addHandler(QConst.LOGGED_FROM_ANOTHER_PLACE	, BattleHandlers.onLoggedFromAnotherPlace);
		
		// when logged into the battle processor
		hh.addHandler(QConst.CMD_BPM_BPR_IAM						, BattleHandlers.onBattleProcessorInfo);
		// Constant names do not map one-to-one onto handler names. For example,
		// COMMAND_VIEWER_READY goes to onBattleTimeLeft and COMMAND_SIMULATE_RESULTS goes to
		// onBattleRoundNum, so trace behaviour through the bound method, not the constant.
		hh.addHandler(QConst.CMD_BPM_BPR_ALL_PLAYERS_READY			, BattleHandlers.onAllPlayersReady	);
		hh.addHandler(QConst.CMD_BPM_BPR_COMMAND_VIEWER_READY		, BattleHandlers.onBattleTimeLeft	);
		hh.addHandler(QConst.CMD_BPM_BPR_COMMAND_SIMULATE_BATTLE	, BattleHandlers.onBattleState		);
		hh.addHandler(QConst.CMD_BPM_BPR_COMMAND_SIMULATE_MAGIC		, BattleHandlers.onBattleMagicUsed	);
		hh.addHandler(QConst.CMD_BPM_BPR_COMMAND_SURRENDER			, BattleHandlers.onBattlePlayerSurrendered	);
		hh.addHandler(QConst.CMD_BPM_BPR_COMMAND_SIMULATE_STAGE_B	, BattleHandlers.onBattleStageChanged	);
		hh.addHandler(QConst.CMD_BPM_BPR_COMMAND_SIMULATE_RESULTS	, BattleHandlers.onBattleRoundNum	);
		hh.addHandler(QConst.CMD_BPM_BPR_BATTLE_RESULTS				, BattleHandlers.onBattleFinished	);
		hh.addHandler(QConst.BPM_BPR_AUTOBATTLE_MODE				, BattleHandlers.onBattleAutobattleMode	);
		
		// Code 540 is a literal and is the only code in this table not taken from QConst.
		hh.addHandler(540										, BattleHandlers.onBattleAlreadyFinished);
	}
	
	/// <summary>
	/// Fills hh with the chat server's table. It reuses MainHandlers for ping and enable-GUI and
	/// BattleHandlers for the three error codes, and adds five ChatHandlers codes.
	/// </summary>
	public static void addChatHandlers(QSockHandlers hh)
	{
		// Logged before registering, so an exception thrown here still leaves a trace of which
		// table was being built.
		Dbg.log("AddingHandlers.addChatHandlers()", true);
		
		hh.addHandler(QConst.COMMAND_PING				, MainHandlers.onPingCommand);
		hh.addHandler(QConst.COMMAND_ENABLE_GUI			, MainHandlers.onEnableGui);
		
		// common errors
		hh.addHandler(QConst.ERROR_MSG					, BattleHandlers.onErrorMsg				);
		// The chat connection uses the same BattleHandlers error methods as the battle connection,
		// so changing them changes error handling on both sockets.
		hh.addHandler(QConst.INCORRECT_PARAMS			, BattleHandlers.onIncorrectParams		);
		hh.addHandler(QConst.LOGGED_FROM_ANOTHER_PLACE	, BattleHandlers.onLoggedFromAnotherPlace);

		// chat
		hh.addHandler(QConst.ALL_LAST_MESSAGES				, ChatHandlers.onAllLastMessages		);
		// Chat traffic covers recent message history, channel and private messages, and channel
		// join and leave events, all handled by ChatHandlers.
		hh.addHandler(QConst.MESSAGE_FROM_CHANNEL			, ChatHandlers.onMessageFromChannel		);
		hh.addHandler(QConst.MESSAGE_FROM_PERSON			, ChatHandlers.onMessageFromPerson		);
		hh.addHandler(QConst.CHANNEL_JOINED					, ChatHandlers.onChannelJoined			);
		hh.addHandler(QConst.CHANNEL_LEFT					, ChatHandlers.onChannelLeft			);
	}
}
