


public static class BattleUnitModel
{

	// can the current unit of the battle hit this unit now
	public static bool canBeTarget( BattleUnit target )
	{
		BattleProcessor proc = CurState.cur_battle_processor;
		if ( proc == null || proc.curUnit == null || target == null )
		{
			return false;
		}

		if ( !target.canBeTarget( proc.curUnit ) )
		{
			return false;
		}

		// the battle server tells which units the current unit can reach
		return proc.isInCanAttack( target.idxInUnitsOrder );
	} // end canBeTarget()


	// can the current unit of the battle use this skill on this unit now
	public static bool canBeMagicTarget( BattleUnit target, BattleSkillBase battle_skill )
	{
		BattleProcessor proc = CurState.cur_battle_processor;
		if ( proc == null || proc.curUnit == null || target == null || battle_skill == null )
		{
			return false;
		}

		return target.canBeMagicTarget( proc.curUnit, battle_skill );
	} // end canBeMagicTarget()

} // end class BattleUnitModel
