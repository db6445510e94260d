// The tutorial through the start (see PlayedGame), with tutorial.scenario: the heroes' talks shown and closed by a
// tap each, the finger on the barracks, the barracks tapped; the client asks the server for each next step.
using System.Linq;
using Xunit;

public class TutorialTests{
	const string PANEL = "Managers/tutorialCont/TutorialPanel";

	[ Fact ]
	public void tutorialStepsShowTheirTextsAndFingerAndGoOnWithTheTaps(){
		using PlayedGame game = new PlayedGame( "tutorial.scenario" );
		game.toMainMenu();

		// the splash goes by itself; then the talks, a tap each
		waitForTalk( game, "Нам нужно больше героев. Лина, ты с нами?" );
		foreach( string talk in new[]{ "Конечно! Мой огонь сожжёт любую нечисть.", "Отлично. Встань в задний ряд - оттуда твоя магия бьёт точнее.", "Как скажешь, Воевода. Я готова!" } ){
			game.run( "click " + PANEL + "/BlockPanel" );
			waitForTalk( game, talk );
		}
		game.run( "click " + PANEL + "/BlockPanel" );

		// the finger on the barracks: the barracks tapped, the next step in the barracks
		game.waitFor( () => game.tree( PANEL + "/TapPanel" ).Contains( "TutorialFinger" ) );
		Assert.Equal( "", game.tree( PANEL + "/TalkPanel" ) );
		game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Brigade(Clone)/BoxCollider" );
		game.waitFor( () => game.server.ReceivedCommands().Any( c => c.id == 4 && c.payload[ 0 ] == ( byte )TutorialTask.TT_CALL_LIFESTEALER_GIRL ) );

		var asked = game.server.ReceivedCommands().Where( c => c.server == "main" && c.id == 4 ).Select( c => ( TutorialTask )c.payload[ 0 ] );
		Assert.Equal( new[]{ TutorialTask.TT_SHOW_MAIN_CITY, TutorialTask.TT_WARMASTER_TALK_6, TutorialTask.TT_GIRL_TALK_1, TutorialTask.TT_WARMASTER_TALK_6_1,
			TutorialTask.TT_GIRL_TALK_1_1, TutorialTask.TT_ENTER_BARRACKS_1, TutorialTask.TT_CALL_LIFESTEALER_GIRL }, asked );
		Assert.Equal( "", game.errors.ToString() );
	}

	// the talk's text written out, its arrow shown: a tap goes on
	static void waitForTalk( PlayedGame game, string text ){
		game.waitFor( () => game.tree( PANEL + "/TalkPanel" ).Contains( "TextDesc \"" + text + "\"" ) && game.tree( PANEL + "/TalkPanel" ).Contains( "SpriteArrow" ) );
	}
}
