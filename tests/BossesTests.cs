// The bosses job through the start (see PlayedGame and example/Player/bosses.script): the bosses map with its
// missions, the open boss's preparation, up to the battle's start.
using System.Linq;
using Xunit;

public class BossesTests{
	const string MAP = "Managers/bossCont3d/BossRootUI/MapBosses(Clone)";

	[ Fact ]
	public void theOpenBossOfTheMapIsPreparedAndFought(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Boss_mission(Clone)/BoxCollider" ) );
		game.waitFor( () => game.tree( MAP + "/Mission__03" ).Contains( "ActiveMissionLight" ) );	// two won: the third open
		Assert.DoesNotContain( "ActiveMissionLight", game.tree( MAP + "/Mission__02" ) );
		Assert.Contains( "Boss_Mission(Clone)", game.tree( MAP + "/Mission__03" ) );	// a prize boss

		Assert.Equal( "", game.run( "tap " + MAP + "/Mission__03" ) );
		game.waitFor( () => game.tree( "DialogsCont/DLGPrepareBossBattleLit/ContentDlg" ).Contains( "txt_value \"10041\"" ) );
		game.clickWhenShown( "DialogsCont/DLGPrepareBossBattleLit/btn_ok" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 64 ) );

		Assert.Equal( "", game.errors.ToString() );
	}
}
