// The potions job through the start, as example/Player/potions.script plays it against player.scenario (see PlayedGame).
using System.Linq;
using Xunit;

public class PotionsTests{
	const string POTIONS = "DialogsCont/DLGTrophies/ContentDlg/ContentPotions";
	const string SAMURAI_ROW = "DialogsCont/DLGUsePotions/ContentDlg/ScrollRect/contentContainer/HERO_EXP_UP_BY_POTION_UI(Clone)@0";

	[ Fact ]
	public void aHeroDrinksAnElixirFromHisHeroInfo(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		game.fastMenu( "brigade_pass_btn" );
		game.waitFor( () => game.tree( "Managers/brigadeCont/BrigadePanelUI/scroll" ).Contains( "CharAvaUI" ) );
		Assert.Equal( "", game.run( "tap Managers/brigadeCont/BrigadePanelUI/scroll/contentContainer/ava_prefab(Clone)@0/CharAvaUI" ) );
		game.clickWhenShown( "Managers/heroInfoCont/CharEditBase/ava_content/ButtonUsePotions/ButtonScript" );

		// the trophies open on their potions: the player's 5, 3 and 1 elixirs
		game.waitFor( () => game.tree( POTIONS ).Contains( "PotionUseUI[2]" ) );
		Assert.Contains( " 5\"", game.tree( POTIONS + "/PotionUseUI[0]/TextCont/CountText" ) );
		Assert.Contains( " 1\"", game.tree( POTIONS + "/PotionUseUI[2]/TextCont/CountText" ) );

		// a small elixir for the Samurai, the hero of the hero info, listed first: the counts and the experience the potion gives
		game.clickWhenShown( POTIONS + "/PotionUseUI[0]/ButtonScript" );
		game.waitFor( () => game.tree( SAMURAI_ROW ).Contains( "\"10000/23000\"" ) );
		Assert.Equal( "", game.run( "click " + SAMURAI_ROW + "/ButtonPlus" ) );
		game.waitFor( () => game.tree( SAMURAI_ROW ).Contains( "\"10500/23000\"" ) );
		Assert.Contains( "CountText \"4\"", game.tree( "DialogsCont/DLGUsePotions/ContentDlg/ContentDesc" ) );
		game.clickWhenShown( "DialogsCont/DLGUsePotions/btn_close" );
		game.waitFor( () => game.tree( POTIONS + "/PotionUseUI[0]/TextCont/CountText" ).Contains( " 4\"" ) );
		Assert.Equal( "", game.errors.ToString() );

		Assert.Contains( game.server.ReceivedCommands(), c => c.server == "main" && c.id == 240 && c.payload.SequenceEqual( new byte[]{ 106, 0, 0, 0, 0 } ) );
	}
}
