// The crusade job through the start (see PlayedGame and example/Player/crusade.script): the crusade map at its
// start, the first mission's brigade, up to the battle's start.
using System.Linq;
using Xunit;

public class CrusadeTests{
	const string MAP = "Managers/crusadeCont3d/CrusadeRootUI/MapCrusade(Clone)";

	[ Fact ]
	public void theFirstMissionOfTheCrusadeIsFoughtWithTheCrusadesBrigade(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		Assert.Equal( "", game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Gate(Clone)/BoxCollider" ) );
		game.waitFor( () => game.tree( MAP + "/Mission__01" ).Contains( "ActiveMissionLight" ) );
		Assert.Contains( "Prize_Mission_Close", game.tree( MAP + "/Mission__02" ) );
		Assert.Equal( "DialogsCont\n", game.tree( "DialogsCont" ) );	// no error dialog

		Assert.Equal( "", game.run( "tap " + MAP + "/Mission__01" ) );
		game.waitFor( () => game.tree( "DialogsCont/DLGChangeCrusadeBrigade/ContentDlg/TeamContent" ).Contains( "hp_text \"1709\"" ) );
		game.clickWhenShown( "DialogsCont/DLGChangeCrusadeBrigade/btn_ok" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 65 ) );

		// the brigade set as the player's crusade brigade holds it: HERO_WAR_MASTER, HERO_AXE, HERO_PALLADIN, HERO_LINA, HERO_SNIPER
		Assert.Equal( new byte[]{ 1, 0, 9, 0, 6, 0, 2, 0, 3, 0 }, game.server.ReceivedCommands().First( c => c.id == 122 ).payload );
		Assert.Equal( "", game.errors.ToString() );
	}
}
