// A mission's battle through the start (see PlayedGame), as example/Player/battle.script plays it against the
// battle server of player.scenario: a hit and a spell on the viewer's turns, autobattle, the menu's fast end, the victory.
using System.Linq;
using Xunit;

public class BattleJobTests{
	const string FIELD = "Managers/battleCont3d/HeroesBattleController";
	const string PANEL = "Managers/battleCont/BattlePanelUI";

	static bool sent( PlayedGame game, ushort id ){
		return game.server.ReceivedCommands().Any( c => c.server == "battle" && c.id == id );
	}

	[ Fact ]
	public void hitAndSpellShowTheServersDamageAndFastEndBringsTheVictory(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		game.run( "tap Managers/mainMenuCont3d/MainMenuSceneryUI/Main_Castle_Missions(Clone)/BoxCollider" );
		game.waitFor( () => game.tree( "Managers/mainMapCont" ).Length > 0 );
		game.run( "step 0.1" );	// a frame of the map of maps before a touch
		game.run( "click Managers/mainMapCont/MapOfMapsController/ScrollRect/contentContainer/MapOfMapsItemUI[0]" );
		game.waitFor( () => game.tree( "Managers/missionCont3d/MissionRootUI/MapMission_Green(Clone)/Mission__04" ).Length > 0 );
		game.run( "tap Managers/missionCont3d/MissionRootUI/MapMission_Green(Clone)/Mission__04" );
		game.clickWhenShown( "DialogsCont/DLGMissionEnterLit/btn_ok" );
		game.clickWhenShown( "DialogsCont/DLGPrepareBattleLit/btn_ok" );

		// the War Master's turn (once the battle has begun, taps reach the units): his hit on the first goblin
		game.waitFor( () => game.tree( PANEL + "/ContentSkills/UnitSkills" ).Contains( "tk2dTextMesh \"20\"" ) );	// his skill's level
		game.waitFor( () => game.run( "tap " + FIELD + "/F0/Gedis(Clone)/Animator/collider_click" ) == "" && sent( game, 520 ) );
		game.waitFor( () => game.tree( PANEL + "/FightBar2DF0" ).Contains( "hp_text \"1262\"" ) );

		// the Axe's turn, once the hit's animation has ended: his first skill on the second goblin
		game.waitFor( () => sent( game, 523 ) && game.tree( PANEL + "/ContentSkills/UnitSkills" ).Contains( "tk2dTextMesh \"18\"" ) );
		game.run( "click " + PANEL + "/ContentSkills/UnitSkills/SkillItemBattleUI[0]" );
		game.waitFor( () => game.run( "tap " + FIELD + "/F1/Gedis(Clone)/Animator/collider_click" ) == "" && sent( game, 522 ) );
		game.waitFor( () => game.tree( PANEL + "/FightBar2DF1" ).Contains( "hp_text \"730\"" ) );
		game.waitFor( () => game.tree( PANEL + "/FightBar2DM1" ).Contains( "mp_text \"99\"" ) );

		// once the spell's animation has ended: autobattle, the menu (the battle paused), its fast end: the victory
		game.waitFor( () => game.server.ReceivedCommands().Count( c => c.id == 523 ) == 2 );
		game.run( "click " + PANEL + "/ContentBtn/BtnFastBattle" );
		game.run( "click " + PANEL + "/ContentBtn/BtnMenuBattle" );
		game.clickWhenShown( "DialogsCont/DLGBattleMenuLit/btn_ok" );
		game.waitFor( () => game.tree( "DialogsCont/DlgVictoryMission" ).Contains( "tm_count \"1500\"" ) );
		Assert.Equal( "", game.errors.ToString() );

		var battle = game.server.ReceivedCommands().Where( c => c.server == "battle" ).ToList();
		Assert.Equal( new ushort[]{ 501, 502, 520, 523, 522, 523, 534, 535, 532 }, battle.Select( c => c.id ) );
		Assert.Equal( new byte[]{ 5 }, battle[ 2 ].payload );	// the hit on unit 5
		Assert.Equal( new byte[]{ 6, 1, 0 }, battle[ 4 ].payload );	// SKI_AXE_SKILL_1 on unit 6
	}
}
