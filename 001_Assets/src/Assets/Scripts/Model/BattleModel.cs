using System;
using System.Collections.Generic;



public static class BattleModel
{

	public static void initListeners()
	{
		ServerEventManagerBattle.onBattleBaseInfo += relayBattleBaseInfo;
		ServerEventManagerBattle.onBattleProcessorInfo += relayBattleProcessorInfo;
		ServerEventManagerBattle.onAllPlayersReady += relayAllPlayersReady;
		ServerEventManagerBattle.onBattleTimeLeft += relayBattleTimeLeft;
		ServerEventManagerBattle.onBattleState += relayBattleState;
		ServerEventManagerBattle.onBattleFinished += relayBattleFinished;
		ServerEventManagerBattle.onBattleIsTerminated += relayBattleIsTerminated;
		ServerEventManagerBattle.onNoConnectedBattleServers += relayNoConnectedBattleServers;
		ServerEventManagerBattle.onBattleMainResult += relayBattleMainResult;
		ServerEventManagerBattle.onBattleAutobattleMode += relayBattleAutobattleMode;
		ServerEventManagerBattle.onBattleMagicUsed += relayBattleMagicUsed;
		ServerEventManagerBattle.onBattlePlayerSurrendered += relayBattlePlayerSurrendered;
		ServerEventManagerBattle.onBattleStageChanged += relayBattleStageChanged;
		ServerEventManagerBattle.onBattleAlreadyFinished += relayBattleAlreadyFinished;
		ServerEventManagerBattle.onRaidBattleAwards += relayRaidBattleAwards;
	}

	static void relayBattleBaseInfo ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleBaseInfo );
	}

	static void relayBattleProcessorInfo ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleProcessorInfo );
	}

	static void relayAllPlayersReady ( byte cur_unit_idx )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onAllPlayersReady, cur_unit_idx );
	}

	static void relayBattleTimeLeft ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleTimeLeft );
	}

	static void relayBattleState ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleState );
	}

	static void relayBattleFinished ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleFinished );
	}

	static void relayBattleIsTerminated ( int reason )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleIsTerminated );
	}

	static void relayNoConnectedBattleServers ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onNoConnectedBattleServers );
	}

	static void relayBattleMainResult ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleMainResult );
	}

	static void relayBattleAutobattleMode ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleAutobattleFlag );
	}

	static void relayBattleMagicUsed ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onMagicUsed );
	}

	static void relayBattlePlayerSurrendered ( BigUid uid )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattlePlayerSurrendered, uid );
	}

	static void relayBattleStageChanged ( BattleStageId stage_id )
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleStageChanged, stage_id );
	}

	static void relayBattleAlreadyFinished ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onBattleAlreadyFinished );
	}

	static void relayRaidBattleAwards ()
	{
		ClientEventManagerBase.invoke( ClientEventManagerBattle.onRaidBattleAwards );
	}

	static BATTLE_SCREEN_MODE screen_mode = BATTLE_SCREEN_MODE.MODE_SELECT_HIT;


	//========================================================  teams

	public static bool isInViewerTeam( TeamIdx team_idx )
	{
		BattleBase bb = CurState.cur_battle_base;
		if ( bb == null )
		{
			return false;
		}

		TeamIdx viewer_team_idx = bb.viewerTeamIdx;
		return viewer_team_idx != TeamIdx.TEAM_IDX_NONE && team_idx == viewer_team_idx;
	} // end isInViewerTeam()


	public static string getBUserName( TeamIdx team_idx )
	{
		return CurState.cur_battle_base.getBUserName( team_idx );
	} // end getBUserName()


	// a fast battle is played without magic, hit for hit: the viewer wins it when his alive units
	// would kill all alive enemies before the enemies kill them, by the current health and damage
	public static bool canFastBattleViewerWin()
	{
		BattleBase bb = CurState.cur_battle_base;
		BattleProcessor proc = CurState.cur_battle_processor;
		if ( bb == null || proc == null )
		{
			return false;
		}

		long viewer_health = 0, viewer_damage = 0;
		long enemy_health = 0, enemy_damage = 0;

		foreach ( BattleUnit bu in proc.units_order.units )
		{
			if ( !bu.isAlive )
			{
				continue;
			}

			if ( isInViewerTeam( bu.teamIdx ) )
			{
				viewer_health += bu.curHealth;
				viewer_damage += bu.variableStats.damage;
			}
			else
			{
				enemy_health += bu.curHealth;
				enemy_damage += bu.variableStats.damage;
			}
		}

		if ( viewer_health == 0 )	return false;
		if ( enemy_health == 0 )	return true;
		if ( viewer_damage <= 0 )	return false;
		if ( enemy_damage <= 0 )	return true;

		// enemy_health / viewer_damage  <  viewer_health / enemy_damage
		return enemy_health * enemy_damage < viewer_health * viewer_damage;
	} // end canFastBattleViewerWin()


	//========================================================  skills and hits

	public static bool canUnitUseSkill( BattleUnit unit, BattleSkillBase battle_skill )
	{
		if ( unit == null || battle_skill == null )
		{
			return false;
		}

		if ( battle_skill.isDeleted )										return false;
		if ( !battle_skill.noCooldown )									return false;
		if ( !battle_skill.hasEnoughManaToUse( unit.curMana ) )				return false;
		if ( !unit.canUseMagic )											return false;
		if ( battle_skill.makeOnlyPhysicDamage && !unit.canMakePhysicDamage )	return false;

		// there must be somebody to use it on
		BattleProcessor proc = CurState.cur_battle_processor;
		if ( proc == null )
		{
			return false;
		}

		return proc.units_order.units.Exists( x => x.canBeMagicTarget( unit, battle_skill ) );
	} // end canUnitUseSkill()


	// the viewer taps a unit: hit it, or use the selected skill on it
	public static bool onHeroDown( BattleUnit target, BattleSkillBase battle_skill )
	{
		BattleProcessor proc = CurState.cur_battle_processor;
		if ( proc == null || target == null )
		{
			return false;
		}

		BattleUnit cur_unit = proc.curUnit;
		if ( cur_unit == null || !isInViewerTeam( cur_unit.teamIdx ) )
		{
			return false;
		}

		if ( battle_skill == null )
		{
			if ( !BattleUnitModel.canBeTarget( target ) )
			{
				return false;
			}

			return ServerBattle.makeHit( target.idxInUnitsOrder );
		}

		if ( !canUnitUseSkill( cur_unit, battle_skill ) || !BattleUnitModel.canBeMagicTarget( target, battle_skill ) )
		{
			return false;
		}

		return ServerBattle.useSkill( target.idxInUnitsOrder, battle_skill.skill_item_id );
	} // end onHeroDown()


	// crit size comes in percents of the usual hit: 150 is x1.5
	public static float getRealCritSize( ushort crit_size )
	{
		return (float)Math.Round( crit_size / 100d, 2 );
	} // end getRealCritSize()


	//========================================================  elite award

	// the viewer won the current battle and it has an elite award
	public static bool hasEliteAward()
	{
		BattleBase bb = CurState.cur_battle_base;
		BattleResult br = CurState.battle_result;
		if ( bb == null || br == null )
		{
			return false;
		}

		if ( !isInViewerTeam( br.team_won ) )
		{
			return false;
		}

		List<TaskAwardBase> elite = bb.eliteAwards;
		return elite != null && elite.Count > 0;
	} // end hasEliteAward()


	// these awards (of one unit) hold the elite award of the current battle
	public static bool hasEliteAward( List<TaskAwardBase> awards )
	{
		BattleBase bb = CurState.cur_battle_base;
		if ( bb == null || awards == null )
		{
			return false;
		}

		List<TaskAwardBase> elite = bb.eliteAwards;
		if ( elite == null || elite.Count == 0 )
		{
			return false;
		}

		return awards.Contains( elite[0] );
	} // end hasEliteAward()


	//========================================================  screen mode

	public static void setMode( BATTLE_SCREEN_MODE mode )
	{
		if ( screen_mode == mode )
		{
			return;
		}

		screen_mode = mode;
		ClientEventManagerBattle.battleScreenModeChanged( mode );
	} // end setMode()


	public static bool checkMode( BATTLE_SCREEN_MODE mode )
	{
		return screen_mode == mode;
	} // end checkMode()


	//========================================================  commands to the battle server

	public static bool battleServerHandshake()
	{
		return ServerBattle.sendBattleServerHandshake();
	} // end battleServerHandshake()


	// the battle scene is ready: the battle server may start the battle
	public static bool allResourcesLoaded()
	{
		BattleProcessor proc = CurState.cur_battle_processor;
		if ( proc == null )
		{
			Dbg.logErr( "BattleModel.allResourcesLoaded()   CurState.cur_battle_processor == null" );
			return false;
		}

		return ServerBattle.sendClientIsReadyForBattle( proc.battle_id );
	} // end allResourcesLoaded()


	public static bool hitAnimationEnded( ushort animation_idx )
	{
		return ServerBattle.hitAnimationEnded( animation_idx );
	} // end hitAnimationEnded()


	public static bool setAutobattle( bool is_on )
	{
		return ServerBattle.setAutobattle( is_on );
	} // end setAutobattle()


	public static bool setPause( bool is_on )
	{
		return ServerBattle.setPause( is_on );
	} // end setPause()


	public static bool doFastBattle()
	{
		return ServerBattle.doFastBattle();
	} // end doFastBattle()


	public static bool doSurrender()
	{
		return ServerBattle.doSurrender();
	} // end doSurrender()


	public static bool doEscape()
	{
		return ServerBattle.doEscape();
	} // end doEscape()


	public static bool tutorialMakeCurUnitHit()
	{
		return ServerBattle.tutorialMakeCurUnitHit();
	} // end tutorialMakeCurUnitHit()


	public static bool tutorialUseCurUnitSkill( bool first_skill )
	{
		return ServerBattle.tutorialUseCurUnitSkill( first_skill );
	} // end tutorialUseCurUnitSkill()


	public static bool terminateTutorialBattle()
	{
		return ServerBattle.terminateTutorialBattle();
	} // end terminateTutorialBattle()

} // end class BattleModel
