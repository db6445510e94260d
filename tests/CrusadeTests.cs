// The crusade job through the start (see PlayedGame and example/Player/crusade.script): the crusade map at its
// start, the first mission's brigade and its battle ended by the quick battle, the prize mission, a new crusade.
using System.Linq;
using Xunit;

public class CrusadeTests{
	const string MAP = "Managers/crusadeCont3d/CrusadeRootUI/MapCrusade(Clone)";

	[ Fact ]
	public void theFirstMissionIsWonItsPrizeTakenAndANewCrusadeStarted(){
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

		// the battle ended by the quick battle: the victory, the heroes' health as the server left it (three fallen)
		game.endBattleFromMenu();
		// the brigade set as the player's crusade brigade holds it: HERO_WAR_MASTER, HERO_AXE, HERO_PALLADIN, HERO_LINA, HERO_SNIPER
		Assert.Equal( new byte[]{ 1, 0, 9, 0, 6, 0, 2, 0, 3, 0 }, game.server.ReceivedCommands().First( c => c.id == 122 ).payload );
		game.clickWhenShown( "DialogsCont/DLGEndCrusadersBattle/bs_quick_battle" );
		const string HEROES = "DialogsCont/DLGVictoryCrusade/ContentDlg/ContentHeroHpMp/HeroHpMp";
		game.waitFor( () => game.tree( HEROES + "/AvaContentCrusade[4]" ).Contains( "DieCross" ) );	// the rows filled
		Assert.Contains( "hp_text \"616\"", game.tree( HEROES + "/AvaContentCrusade[1]" ) );	// HERO_AXE: 0.4 of his health
		Assert.Equal( 3, game.tree( HEROES ).Split( "DieCross" ).Length - 1 );
		Assert.Contains( "TextMissionNumber \"Пройдена 1-я миссия из 10-ти\"", game.tree( "DialogsCont/DLGVictoryCrusade/ContentDlg/ContentPrize" ) );

		// the prize mission after it: its award
		game.clickWhenShown( "DialogsCont/DLGVictoryCrusade/btn_ok" );
		game.waitFor( () => game.tree( MAP + "/Mission__02" ).Contains( "ActiveMissionLight" ) );
		Assert.Equal( "", game.run( "tap " + MAP + "/Mission__02" ) );
		game.waitFor( () => game.tree( "DialogsCont/DLGAwardCommon" ).Contains( "tm_count \"1500\"" ) );
		game.clickWhenShown( "DialogsCont/DLGAwardCommon/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"251500\"" ) );
		Assert.Contains( "ActiveMissionLight", game.tree( MAP + "/Mission__03" ) );

		// a new crusade: the map at its start again
		game.clickWhenShown( "Managers/crusadeCont/CrusadeContUI/BtnStartNewCrusade" );
		game.clickWhenShown( "DialogsCont/DLGStartNewCrusade/btn_ok" );
		game.waitFor( () => game.tree( MAP + "/Mission__01" ).Contains( "ActiveMissionLight" ) );
		Assert.Equal( "", game.errors.ToString() );
	}
}
