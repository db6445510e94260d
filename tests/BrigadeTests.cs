// The brigade job through the start, as example/Player/brigade.script plays it against player.scenario (see PlayedGame);
// then, in the test's own process, the hero info's stats and immunities and BarracksModel's refusals.
using System.Linq;
using UnityEngine;
using Xunit;

public class BrigadeTests{
	const string PANEL = "Managers/brigadeCont/BrigadePanelUI";
	const string HERO_INFO = "Managers/heroInfoCont/CharEditBase";

	[ Fact ]
	public void heroesAreImprovedMovedAndCalledInTheBrigade(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );
		game.fastMenu( "brigade_pass_btn" );
		game.waitFor( () => game.tree( PANEL + "/scroll" ).Contains( "CharAvaUI" ) );

		// the Samurai from the reserve: a soul into health; the server's stats and souls shown
		Assert.Equal( "", game.run( "tap " + PANEL + "/scroll/contentContainer/ava_prefab(Clone)@0/CharAvaUI" ) );
		game.waitFor( () => game.tree( HERO_INFO + "/hero_name" ).Contains( "\"" + HeroStrings.getHeroInfo( BarrackItemId.HERO_SAMURAI ).name + "\"" ) );
		Assert.Equal( "", game.run( "click " + HERO_INFO + "/souls_part/ParamsUperBySoulUI[0]/ButtonScript" ) );
		game.waitFor( () => game.tree( HERO_INFO + "/params_part/StatItemContent/StatItemUI[1]" ).Contains( "TextValue \"1115\"" ) );
		Assert.Contains( "\"x11\"", game.tree( HERO_INFO + "/souls_part/SoulContent/UpperContent" ) );

		// the War Master dragged from the brigade to the reserve
		Assert.Equal( "", game.run( "click " + HERO_INFO + "/btn_close" ) );
		game.waitFor( () => game.tree( PANEL + "/scroll" ).Contains( "CharAvaUI" ) );
		Assert.Equal( "", game.run( "drag Managers/heroBrigade3dCont/BrigadeController/POS_N1/InnerObj 0 100" ) );
		game.waitFor( () => game.tree( PANEL + "/scroll" ).Split( "CharAvaUI" ).Length == 3 );

		// Pugna called from the far row
		Assert.Equal( "", game.run( "click " + PANEL + "/btn_far" ) );
		Assert.Equal( "", game.run( "tap " + PANEL + "/scroll/contentContainer/ava_prefab(Clone)@1/CharAvaUI" ) );
		game.clickWhenShown( "DialogsCont/DLGCallUnitLit/btn_ok" );
		game.waitFor( () => game.tree( PANEL + "/new_hero_ui/HeroName" ).Contains( HeroStrings.getHeroInfo( BarrackItemId.HERO_PUGNA ).name ) );
		Assert.Equal( "", game.errors.ToString() );

		var received = game.server.ReceivedCommands().Where( c => c.server == "main" ).ToList();
		Assert.Contains( received, c => c.id == 230 && c.payload.SequenceEqual( new byte[]{ 106, 0, 0, 0, 0 } ) );	// the Samurai's health
		Assert.Contains( received, c => c.id == 161 && c.payload.SequenceEqual( new byte[]{ 101, 0, 0, 0, 0xff } ) );	// the War Master to the reserve
		Assert.Contains( received, c => c.id == 160 && c.payload.SequenceEqual( new byte[]{ 14, 0 } ) );	// HERO_PUGNA
	}

	// the hero info's stats: the power and the main stats, a zero one written as 0, the added ones only when the hero
	// has them; the souls put into health (a byte a stat), five health a soul
	[ Fact ]
	public void heroInfoShowsTheMainStatsWithTheSoulsPutIntoThem(){
		Game.reset();
		GlobalCache.reCreateNeededRunes();
		GlobalCache.addNeededRune( new NeededRunesForLevel() );	// runes set 0, none inserted
		UnitHero unit = Game.hero( 1, Game.barrackItem( BarrackItemId.HERO_SAMURAI ) );
		unit.totalPower = 700;
		ByteArray souls = new ByteArray();
		souls.writeUnsignedLong( 11 );
		unit.souls_in_stats.fromBytes( Game.reader( souls ) );

		ParamsPart part = new GameObject( "params_part" ){ isPlaceholder = true }.AddComponent<ParamsPart>();
		part.setUnit( unit, 0f );
		Assert.Equal( new[]{ "700", "55", "0", "0", "0", "0%", "0", "0" }, part.GetComponentsInChildren<StatItemUI>().Select( row => row.tkValue.text ) );
	}

	// the hero info's immunities: the attack types whose bits the hero's mask holds
	[ Fact ]
	public void heroInfoNamesTheImmunitiesOfTheMasksBits(){
		Game.reset();
		BarrackItem bi = Game.barrackItem( BarrackItemId.HERO_SAMURAI );
		bi.battle_properties.immunities = 1 << ( int )AttackType.ATTACK_TYPE_FIRE;
		HeroDescriptionUI description = new GameObject( "description" ){ isPlaceholder = true }.AddComponent<HeroDescriptionUI>();
		description.setDescription( bi );
		Assert.Equal( CharEditS.ATTACK_TYPE_FIRE, description.transform.Find( "BaseParams/ImmunitiesValue" ).GetComponent<tk2dTextMesh>().text );
	}

	[ Theory ]
	[ InlineData( 499, 70, BarracksModel.BuyUnitState.NOT_ENOUGH_GOLD ) ]
	[ InlineData( 500, 69, BarracksModel.BuyUnitState.NOT_ENOUGH_SOULS ) ]
	public void heroIsNotBoughtShortOfGoldOrSouls( int gold, short souls, BarracksModel.BuyUnitState state ){
		HumanPerson viewer = Game.reset( gold: gold );
		using ServerPeer peer = ServerPeer.main();
		viewer.souls.counts[ BarrackItemId.HERO_PUGNA ] = souls;
		Assert.Equal( new[]{ state }, BarracksModel.canBuyUnit( BarrackItemId.HERO_PUGNA, 500 ) );
		Assert.False( BarracksModel.buyUnit( BarrackItemId.HERO_PUGNA, 500 ) );
		Assert.Equal( gold, viewer.money.gold_money );
		Assert.Null( peer.receive( 300 ) );
	}
}
