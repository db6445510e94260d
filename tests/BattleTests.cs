// The battle rules (BattleModel, BattleUnitModel, BattleEntranceManager) on a battle that the main
// server announces (BATTLE_BASE_INFO) and the battle server describes (BATTLE_PROCESSOR_INFO), fed as bytes
// through the game's own handlers; the commands the viewer's taps send are read back from the battle socket.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : IDisposable{
	const ulong BOT_UID = 7;
	static readonly SkillItemId SKILL = (SkillItemId)501;
	static readonly SkillItemId ITEM_SKILL = (SkillItemId)502;
	static readonly ShopItemId MAGIC_ITEM = (ShopItemId)901;

	readonly QSockHandlers main_handlers = new QSockHandlers( ServerPeer.MAX_COMMAND );
	readonly QSockHandlers battle_handlers = new QSockHandlers( ServerPeer.MAX_COMMAND );
	ServerPeer peer;

	public BattleTests(){
		Game.reset();
		AddingHandlers.addHandlers( main_handlers );
		AddingHandlers.addBattleHandlers( battle_handlers );
		GlobalCache.reCreateDailyQuestPrizeInfo();
		GlobalCache.addDailyQuestPrizeInfo( new DailyQuestPrizeInfo() );
		Game.barrackItem( BarrackItemId.HERO_SKELETON );
		Game.barrackItem( BarrackItemId.HERO_PROPHET_2, attack: AttackType.ATTACK_TYPE_HEALING );
	}

	public void Dispose(){
		if( peer != null ){ peer.Dispose(); }
	}

	// one unit as the battle server sends it
	public class U{
		public TeamIdx team = TeamIdx.TEAM_IDX_FIRST;
		public ulong owner = Game.VIEWER_UID;
		public bool healer;
		public int health = 100, mana = 50, damage = 10;
		public byte skill_cooldown;
		public short no_magic_use, in_astral, magic_immunity;
	}

	static void skill( ByteArray b, SkillItemId id ){
		b.writeUnsignedShort( (ushort)id ); b.writeShort( 1 ); b.writeInt( 0 ); b.writeShort( 0 );
		b.writeByte( 0 ); b.writeByte( 0 ); b.writeByte( 0 );
	}

	// BATTLE_BASE_INFO of a boss battle: the viewer (unless left out) in the first team, a bot in the second
	void announce( bool with_viewer = true, byte flags = 0, byte elite_award_idx = 255, int awards = 0 ){
		ByteArray b = new ByteArray();
		b.writeByte( (byte)BattleType.BOSS_BATTLE );
		b.writeInt( 77 ); b.writeByte( (byte)BattleType.BOSS_BATTLE ); b.writeByte( flags );
		b.writeByte( (byte)( with_viewer ? 2 : 1 ) );
		if( with_viewer ){
			// the viewer's person is read whole (HumanPerson): its uid, then fields left empty
			b.writeByte( 0 ); b.writeUnsignedLong( Game.VIEWER_UID );
			for( int i = 9; i < humanPersonLength(); i++ ){ b.writeByte( 0 ); }
			b.writeByte( (byte)TeamIdx.TEAM_IDX_FIRST );
		}
		b.writeByte( BigUid.UID_BOT ); b.writeUnsignedLong( BOT_UID ); b.writeShort( 5 ); b.writeInt( 0 );
		b.writeByte( (byte)TeamIdx.TEAM_IDX_SECOND );
		b.writeByte( elite_award_idx );
		b.writeByte( (byte)awards );
		for( int i = 0; i < awards; i++ ){ b.writeByte( (byte)TaskAwardType.TAT_GOLD ); b.writeInt( 100 * ( i + 1 ) ); }
		b.writeString( "127.0.0.1" ); b.writeInt( 0 );
		b.writeByte( 0 );	// background
		main_handlers.processCommand( QConst.BATTLE_BASE_INFO, Game.reader( b ) );
	}

	static int humanPersonLength(){
		System.IO.MemoryStream zeros = new System.IO.MemoryStream( new byte[ 4096 ] );
		new HumanPerson( new BigUid( 1, 0 ) ).fromBytes( new MyBinaryReader( zeros ) );
		return (int)zeros.Position;
	}

	// BATTLE_PROCESSOR_INFO: the units, whose turn it is and whom that unit can hit
	void describe( byte cur_unit, byte[] can_attack, params U[] units ){
		if( GlobalCache.getSkillItem( SKILL ) == null ){ Game.skillItem( SKILL, ACTIVE_SUBTYPE.AST_ON_ENEMY, 20 ); }
		if( GlobalCache.getShopItem( MAGIC_ITEM ) == null ){
			Game.skillItem( ITEM_SKILL, ACTIVE_SUBTYPE.AST_ON_ENEMY, 0 );
			Game.shopItem( MAGIC_ITEM, skill: ITEM_SKILL, item_type: 2 );	// used once
		}
		ByteArray b = new ByteArray();
		b.writeInt( 77 ); b.writeByte( (byte)BattleType.BOSS_BATTLE ); b.writeUnsignedShort( 0 ); b.writeUnsignedShort( 0 );
		b.writeByte( (byte)units.Length );
		for( byte i = 0; i < units.Length; i++ ){
			U u = units[ i ];
			b.writeInt( 100 + i );
			b.writeUnsignedShort( (ushort)( u.healer ? BarrackItemId.HERO_PROPHET_2 : BarrackItemId.HERO_SKELETON ) );
			b.writeSignedByte( 0 );
			b.writeByte( (byte)( u.owner == Game.VIEWER_UID ? 0 : BigUid.UID_BOT ) ); b.writeUnsignedLong( u.owner );
			b.writeShort( 10 ); b.writeByte( 0 );
			b.writeByte( 1 ); skill( b, SKILL ); b.writeByte( 0 ); b.writeByte( 0 );	// active, aura, passive skills
			b.writeByte( 0 ); b.writeByte( 1 );	// items: simple, magic
			b.writeInt( 500 + i ); b.writeUnsignedShort( (ushort)MAGIC_ITEM ); b.writeByte( 1 ); skill( b, ITEM_SKILL );
			for( int k = 0; k < 7; k++ ){ b.writeInt( 0 ); }
			for( int k = 0; k < 13; k++ ){ b.writeUnsignedShort( 0 ); }
			b.writeUnsignedLong( 0 );
			b.writeByte( i ); b.writeByte( 0 ); b.writeByte( (byte)u.team );
		}
		foreach( U u in units ){
			b.writeInt( 100 ); b.writeInt( 100 ); b.writeInt( u.health ); b.writeInt( u.mana );
			b.writeByte( 0 ); b.writeByte( 0 ); b.writeByte( 0 );
			b.writeInt( u.damage ); for( int k = 0; k < 5; k++ ){ b.writeInt( 0 ); }
			for( int k = 0; k < 3; k++ ){ b.writeUnsignedShort( 0 ); }
			for( int k = 0; k < 5; k++ ){ b.writeByte( 0 ); }	// effects
			b.writeShort( 0 ); for( int k = 0; k < 4; k++ ){ b.writeShort( 0 ); }
			b.writeShort( u.in_astral ); b.writeShort( 0 ); b.writeShort( 0 ); b.writeShort( u.no_magic_use ); b.writeShort( u.magic_immunity );
			b.writeByte( 0 ); b.writeByte( 0 );	// orb
			b.writeByte( u.skill_cooldown ); b.writeByte( 0 ); b.writeByte( 0 ); b.writeByte( 0 );	// cooldowns: skill, item
		}
		b.writeByte( cur_unit ); b.writeByte( (byte)can_attack.Length ); foreach( byte idx in can_attack ){ b.writeByte( idx ); }
		for( int k = 0; k < 10; k++ ){ b.writeUnsignedShort( 0 ); }	// team auras
		b.writeInt( 30 );
		b.writeByte( 0 ); b.writeByte( 255 ); b.writeUnsignedShort( 0 ); b.writeByte( 0 );	// last move
		b.writeUnsignedShort( 0 ); b.writeByte( 0 ); b.writeInt( 1 );
		battle_handlers.processCommand( QConst.CMD_BPM_BPR_IAM, Game.reader( b ) );
	}

	static BattleUnit unit( byte idx ){ return CurState.cur_battle_processor.getUnitByIdx( idx ); }

	static U viewerUnit(){ return new U(); }
	static U enemy(){ return new U{ team = TeamIdx.TEAM_IDX_SECOND, owner = BOT_UID }; }

	[ Theory ]
	[ InlineData( true, TeamIdx.TEAM_IDX_FIRST, true ) ]
	[ InlineData( true, TeamIdx.TEAM_IDX_SECOND, false ) ]
	[ InlineData( false, TeamIdx.TEAM_IDX_SECOND, false ) ]
	public void viewerTeamIsTheTeamTheViewerFightsIn( bool viewer_in_battle, TeamIdx team, bool in_viewer_team ){
		Assert.False( BattleModel.isInViewerTeam( TeamIdx.TEAM_IDX_FIRST ) );
		announce( viewer_in_battle );
		Assert.Equal( in_viewer_team, BattleModel.isInViewerTeam( team ) );
	}

	public static IEnumerable<object[]> targets(){
		// current unit 0, target 1, can-attack list, can be hit
		yield return new object[]{ viewerUnit(), enemy(), new byte[]{}, false };
		yield return new object[]{ viewerUnit(), new U{ team = TeamIdx.TEAM_IDX_SECOND, owner = BOT_UID, health = 0 }, new byte[]{ 1 }, false };
		yield return new object[]{ viewerUnit(), viewerUnit(), new byte[]{ 1 }, false };
		yield return new object[]{ new U{ healer = true }, viewerUnit(), new byte[]{ 1 }, true };
		yield return new object[]{ new U{ healer = true }, enemy(), new byte[]{ 1 }, false };
		yield return new object[]{ new U{ owner = 99 }, enemy(), new byte[]{ 1 }, false };
	}

	[ Theory ]
	[ MemberData( nameof( targets ) ) ]
	public void currentUnitHitsOnlyWhomItMay( U cur_unit, U target, byte[] can_attack, bool can_be_target ){
		announce();
		describe( 0, can_attack, cur_unit, target );
		Assert.Equal( can_be_target, BattleUnitModel.canBeTarget( unit( 1 ) ) );
	}

	public static IEnumerable<object[]> skillCases(){
		// the viewer's current unit 0, an ally 1, an enemy 2; the skill: on whom, its flags; use the spent magic item;
		// then: can the unit use it, on the ally, on the enemy
		yield return new object[]{ viewerUnit(), enemy(), ACTIVE_SUBTYPE.AST_ON_ALLY, 0, false, true, true, false };
		yield return new object[]{ viewerUnit(), enemy(), ACTIVE_SUBTYPE.AST_BOTH, 0, false, true, true, true };
		yield return new object[]{ new U{ skill_cooldown = 1 }, enemy(), ACTIVE_SUBTYPE.AST_ON_ENEMY, 0, false, false, false, false };
		yield return new object[]{ new U{ mana = 19 }, enemy(), ACTIVE_SUBTYPE.AST_ON_ENEMY, 0, false, false, false, true };
		yield return new object[]{ new U{ no_magic_use = 2 }, enemy(), ACTIVE_SUBTYPE.AST_ON_ENEMY, 0, false, false, false, true };
		yield return new object[]{ new U{ in_astral = 1 }, enemy(), ACTIVE_SUBTYPE.AST_ON_ENEMY, 4, false, false, false, true };	// physical-only skill
		yield return new object[]{ viewerUnit(), new U{ team = TeamIdx.TEAM_IDX_SECOND, owner = BOT_UID, magic_immunity = 1 }, ACTIVE_SUBTYPE.AST_ON_ENEMY, 0, false, false, false, false };
		yield return new object[]{ viewerUnit(), new U{ team = TeamIdx.TEAM_IDX_SECOND, owner = BOT_UID, magic_immunity = 1 }, ACTIVE_SUBTYPE.AST_ON_ENEMY, 2, false, true, false, true };	// works on the immune
		yield return new object[]{ viewerUnit(), new U{ team = TeamIdx.TEAM_IDX_SECOND, owner = BOT_UID, health = 0 }, ACTIVE_SUBTYPE.AST_ON_ENEMY, 0, false, false, false, false };
		yield return new object[]{ viewerUnit(), enemy(), ACTIVE_SUBTYPE.AST_ON_ENEMY, 0, true, false, false, true };
	}

	[ Theory ]
	[ MemberData( nameof( skillCases ) ) ]
	public void skillIsUsedOnlyWhenAndOnWhomItMayBe( U cur_unit, U target, ACTIVE_SUBTYPE on, byte skill_flags, bool spent_item, bool can_use, bool on_ally, bool on_enemy ){
		announce();
		Game.skillItem( SKILL, on, 20, skill_flags );
		describe( 0, new byte[]{ 2 }, cur_unit, viewerUnit(), target );
		BattleUnit cur = unit( 0 );
		BattleSkillBase used = cur.skills.activeSkills[ 0 ];
		if( spent_item ){
			used = cur.items_holder.getActiveMagicItems()[ 0 ].battleSkillBase;
			Assert.True( cur.items_holder.isConsumableItem( ITEM_SKILL ) );
		}
		Assert.Equal( can_use, BattleModel.canUnitUseSkill( cur, used ) );
		Assert.Equal( on_ally, BattleUnitModel.canBeMagicTarget( unit( 1 ), used ) );
		Assert.Equal( on_enemy, BattleUnitModel.canBeMagicTarget( unit( 2 ), used ) );
	}

	// the enemy's turn: a tap with its unit's skill sends nothing
	[ Fact ]
	public void viewersTapSendsNothingOnTheEnemysTurn(){
		peer = new ServerPeer( ServerConst.ServerKind.BATTLE, battle_handlers );
		announce();
		describe( 1, new byte[]{ 0, 1 }, viewerUnit(), enemy() );
		Assert.False( BattleModel.onHeroDown( unit( 0 ), unit( 1 ).skills.activeSkills[ 0 ] ) );
		Assert.Null( peer.receive( 300 ) );
	}

	[ Theory ]
	[ InlineData( 100, 20, 100, 10, true ) ]
	[ InlineData( 100, 10, 0, 50, true ) ]
	[ InlineData( 0, 50, 100, 10, false ) ]
	[ InlineData( 100, 0, 100, 10, false ) ]
	[ InlineData( 100, 10, 100, 0, true ) ]
	public void fastBattleIsWonByTheViewerWhoKillsFirst( int viewer_health, int viewer_damage, int enemy_health, int enemy_damage, bool viewer_wins ){
		announce();
		describe( 0, new byte[]{ 1 }, new U{ health = viewer_health, damage = viewer_damage }, new U{ team = TeamIdx.TEAM_IDX_SECOND, owner = BOT_UID, health = enemy_health, damage = enemy_damage } );
		Assert.Equal( viewer_wins, BattleModel.canFastBattleViewerWin() );
	}

	[ Fact ]
	public void critSizeComesInPercents(){
		Assert.Equal( 1.5f, BattleModel.getRealCritSize( 150 ) );
	}

	[ Theory ]
	[ InlineData( TeamIdx.TEAM_IDX_FIRST, 1, true ) ]
	[ InlineData( TeamIdx.TEAM_IDX_SECOND, 1, false ) ]
	[ InlineData( TeamIdx.TEAM_IDX_FIRST, 255, false ) ]
	public void eliteAwardIsTheWinnersAndItsUnits( TeamIdx team_won, byte elite_award_idx, bool has_elite ){
		announce( elite_award_idx: elite_award_idx, awards: 2 );
		describe( 0, new byte[]{ 1 }, viewerUnit(), enemy() );
		ByteArray result = new ByteArray();
		result.writeByte( 1 ); result.writeByte( 0 ); result.writeByte( (byte)team_won ); result.writeByte( 3 );
		result.writeInt( 100 ); result.writeByte( 0 ); result.writeUnsignedLong( Game.VIEWER_UID ); result.writeByte( 0 );
		for( int k = 0; k < 5; k++ ){ result.writeInt( 0 ); }
		main_handlers.processCommand( QConst.BATTLE_MAIN_RESULT, Game.reader( result ) );

		Assert.Equal( has_elite, BattleModel.hasEliteAward() );
		Assert.Equal( elite_award_idx != 255, BattleModel.hasEliteAward( unit( 1 ).battle_awards ) );
		Assert.False( BattleModel.hasEliteAward( new List<TaskAwardBase>{ CurState.cur_battle_base.battle_awards.mission_awards[ 0 ] } ) );
	}

	// the battle announced before a screen is shown (start, reconnect) is opened when the loading completes; a raid is not
	[ Theory ]
	[ InlineData( false ) ]
	[ InlineData( true ) ]
	public void announcedBattleIsOpenedWhenAScreenIsShown( bool raid ){
		new GameObject( "Events" ).AddComponent<ClientEventManagerBase>();
		new GameObject( "Managers" ){ isPlaceholder = true };
		new GameObject( "Main Camera" ){ tag = "MainCamera" }.AddComponent<Camera>();
		BattleEntranceManager.Instance.addListener();
		SceneManager scenes = Managers.scnManager();
		SceneLocationId shown = scenes.view_location;

		announce( flags: raid ? BattleBase.FLAG_RAID : (byte)0 );
		EngineLoop.Run( 0.2f, 0.02f );
		Assert.Equal( shown, scenes.view_location );

		BattleEntranceManager.Instance.goToBattleIfNeed();
		Assert.Equal( raid ? shown : SceneLocationId.LOC_BATTLE, scenes.view_location );
	}
}
