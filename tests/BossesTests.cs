// The bosses job through the start (see PlayedGame and example/Player/bosses.script): the bosses map, the open boss's
// battle ended fast, the prize dialog and the prize got. Then BossesModel's refusals and its prize request's announce.
using UnityEngine;
using Xunit;

public class BossesTests{
	const string MAP = "Managers/bossCont3d/BossRootUI/MapBosses(Clone)";

	[ Fact ]
	public void theOpenBossOfTheMapIsFoughtAndItsPrizeGot(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Boss_mission(Clone)/BoxCollider" ) );
		game.waitFor( () => game.tree( MAP + "/Mission__03" ).Contains( "ActiveMissionLight" ) );	// two won: the third open
		Assert.DoesNotContain( "ActiveMissionLight", game.tree( MAP + "/Mission__02" ) );
		Assert.Contains( "Boss_Mission(Clone)", game.tree( MAP + "/Mission__03" ) );	// a prize boss
		Assert.Contains( "Little_Mission_Boss(Clone)", game.tree( MAP + "/Mission__04" ) );

		Assert.Equal( "", game.run( "tap " + MAP + "/Mission__03" ) );
		game.waitFor( () => game.tree( "DialogsCont/DLGPrepareBossBattleLit/ContentDlg" ).Contains( "txt_value \"10041\"" ) );
		game.clickWhenShown( "DialogsCont/DLGPrepareBossBattleLit/btn_ok" );

		// the battle ended fast from its menu: the third boss won, its prize
		game.endBattleFromMenu();
		game.waitFor( () => game.tree( "DialogsCont/DLGBossPrizeLit" ).Contains( "txt_subtitle \"У Вас 3 победы над боссами подряд.\"" ) );
		Assert.Contains( "TextGetPrizeDescr \"3 раза - 3 кристалла и 200 золота", game.tree( "DialogsCont/DLGBossPrizeLit/ContentDlg" ) );

		// the prize got: the money, the map's timer to the next fight, the count anew (the first boss open)
		game.clickWhenShown( "DialogsCont/DLGBossPrizeLit/btn_ok" );
		game.waitFor( () => game.tree( MAP + "/Mission__01" ).Contains( "ActiveMissionLight" ) );
		game.waitFor( () => game.tree( "Managers/bossCont/BossContUI/MapName" ).Contains( "TimerToNextFreeBattle \"00 : 59 : " ) );	// an hour, running
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_crystal \"5003\"" ) );	// counted up
		Assert.Equal( "", game.errors.ToString() );
	}

	[ Theory ]
	[ InlineData( false, 0, 0UL ) ]
	[ InlineData( true, 300, 0UL ) ]
	[ InlineData( true, 0, 35999UL ) ]
	public void bossBattleIsRefusedWithoutABrigadeOverThePrizeCapOrInTheDelay( bool has_brigade, int prize_today, ulong tenths_since_prize ){
		Game.reset();
		using ServerPeer peer = ServerPeer.main();
		ByteArray now = new ByteArray();
		now.writeUnsignedLong( 100000 );
		MyTime.readTime( Game.reader( now ) );
		UnitHero hero = Game.hero( 1, Game.barrackItem( BarrackItemId.HERO_SKELETON ) );
		if( !has_brigade ){ hero.basic_data.pos = UnitPos.POS_RESERVE; }
		Bosses bosses = GlobalCache.p_viewer.bosses;
		bosses.total_bosses_prize_today = prize_today;
		bosses.bosses_prize_got_lasttime = tenths_since_prize == 0 ? 0 : 100000 - tenths_since_prize;

		Assert.False( BossesModel.canStartBossBattle() );
		Assert.False( BossesModel.startBossBattle() );
		Assert.Null( peer.receive( 300 ) );
	}

	[ Fact ]
	public void bossesPrizeRequestIsAnnouncedWithTheBossesWon(){
		Game.reset();
		using ServerPeer peer = ServerPeer.main();
		new GameObject( "Events" ).AddComponent<ClientEventManagerBase>();
		GlobalCache.p_viewer.bosses.bosses_won_count = 6;
		int announced = -1;
		ClientEventManagerBosses.OnBossesPrizeRequest listener = count => announced = count;
		ClientEventManagerBosses.onBossesPrizeRequest += listener;
		try{
			Assert.True( BossesModel.bossesPrizeRequest() );
			Game.stepUntil( () => announced >= 0 );
			Assert.Equal( 6, announced );
		}finally{
			ClientEventManagerBosses.onBossesPrizeRequest -= listener;
		}
	}
}
