// The runes job through the start, as example/Player/runes.script plays it against player.scenario (see PlayedGame).
using System.Linq;
using Xunit;

public class RunesTests{
	const string HERO_INFO = "Managers/heroInfoCont/CharEditBase";
	const string RUNES = "DialogsCont/DLGTrophies/ContentDlg/ScrollRectRunes/tk2dUIScrollableArea/contentContainer";

	[ Fact ]
	public void runesAreFoundAssembledInsertedAndRaiseTheColourLevel(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		// the chest lists the player's runes as it opens; the fourth's drops
		game.fastMenu( "runes_pass_btn" );
		game.waitFor( () => game.tree( RUNES ).Split( "CHEST_RUNE_ITEM" ).Length == 13 );
		Assert.Contains( "\"x3\"", game.tree( RUNES + "/CHEST_RUNE_ITEM(Clone)@3" ) );
		Assert.Equal( "", game.run( "click " + RUNES + "/CHEST_RUNE_ITEM(Clone)@3" ) );
		game.clickWhenShown( "DialogsCont/DLGRuneItemLit/RuneItemInfo/ButtonFind" );
		game.waitFor( () => game.tree( "DialogsCont/DLGRuneItemLit/RuneItemFind" ).Contains( "TextMissionName \"2." ) );	// the mission that drops it
		game.clickWhenShown( "DialogsCont/DLGRuneItemLit/btn_close" );
		game.clickWhenShown( "DialogsCont/DLGTrophies/btn_close" );

		// the War Master's rune of set 3 assembled, then inserted: the dialog closes on the server's word
		game.fastMenu( "brigade_pass_btn" );
		game.waitFor( () => game.tree( "Managers/heroBrigade3dCont/BrigadeController/POS_N2/InnerObj/root_obj" ).Contains( "(Clone)" ) );
		game.run( "step 0.5" );
		Assert.Equal( "", game.run( "tap Managers/heroBrigade3dCont/BrigadeController/POS_N1/InnerObj" ) );
		game.clickWhenShown( HERO_INFO + "/runes_part/RuneTouchUI[3]/tk2dUIItem" );
		game.clickWhenShown( "DialogsCont/DLGRuneItemLit/RuneItemRecipe/ButtonCollect" );
		game.clickWhenShown( "DialogsCont/DLGRuneItemLit/RuneItemInfo/ButtonPutOn" );
		game.waitFor( () => !game.tree( "DialogsCont" ).Contains( "DLGRuneItemLit" ) );

		// the Axe's colour level raised: two stars when his hero info opens again
		game.clickWhenShown( HERO_INFO + "/btn_close" );
		game.waitFor( () => game.tree( "Managers/brigadeCont/BrigadePanelUI" ).Length > 0 );
		Assert.Equal( "", game.run( "tap Managers/heroBrigade3dCont/BrigadeController/POS_N2/InnerObj" ) );
		game.waitFor( () => game.tree( HERO_INFO + "/hero_name" ).Contains( HeroStrings.getHeroInfo( BarrackItemId.HERO_AXE ).name ) );
		Assert.Equal( "", game.run( "click " + HERO_INFO + "/runes_part/ButtonColorUp" ) );
		game.clickWhenShown( HERO_INFO + "/btn_close" );
		game.waitFor( () => game.tree( "Managers/brigadeCont/BrigadePanelUI" ).Length > 0 );
		Assert.Equal( "", game.run( "tap Managers/heroBrigade3dCont/BrigadeController/POS_N2/InnerObj" ) );
		game.waitFor( () => game.tree( HERO_INFO + "/ava_content/StarsInfoUI" ).Contains( "stars[1]" ) );
		Assert.Equal( "", game.errors.ToString() );

		var received = game.server.ReceivedCommands().Where( c => c.server == "main" ).ToList();
		Assert.Contains( received, c => c.id == 174 && c.payload.SequenceEqual( new byte[]{ 104, 0, 1, 0, 0, 0 } ) );	// one RUNE_COMPLEX_SPECIFIC_L2_HA
		Assert.Contains( received, c => c.id == 164 && c.payload.SequenceEqual( new byte[]{ 101, 0, 0, 0, 1, 3 } ) );	// in the War Master's fourth slot
		Assert.Contains( received, c => c.id == 165 && c.payload.SequenceEqual( new byte[]{ 102, 0, 0, 0 } ) );	// the Axe
	}
}
