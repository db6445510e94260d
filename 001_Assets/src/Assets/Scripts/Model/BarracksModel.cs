using System.Collections.Generic;

public static class BarracksModel
{
	public enum BuyUnitState : byte
	{
		CAN_BUY = 0,
		NOT_ENOUGH_GOLD,
		NOT_ENOUGH_SOULS
	}


	public static List<BuyUnitState> canBuyUnit( BarrackItemId barrack_item_id, int gold_cost )
	{
		HumanPerson hp = GlobalCache.p_viewer;
		List<BuyUnitState> states = new List<BuyUnitState>();

		if ( !hp.hasGoldMoney( gold_cost ) ) { states.Add( BuyUnitState.NOT_ENOUGH_GOLD ); }

		if ( hp.soulsCount( barrack_item_id ) < BarrackItem.neededSoulsForBuy( barrack_item_id ) ) { states.Add( BuyUnitState.NOT_ENOUGH_SOULS ); }

		if ( states.Count == 0 ) { states.Add( BuyUnitState.CAN_BUY ); }

		return states;
	} // end canBuyUnit()


	// купленный герой придёт от сервера (UNIT_BOUGHT)
	public static bool buyUnit( BarrackItemId barrack_item_id, int gold_cost )
	{
		if ( !canBuyUnit( barrack_item_id, gold_cost ).Contains( BuyUnitState.CAN_BUY ) ) { return false; }

		Dbg.logFormat( "BarracksModel.buyUnit( barrack_item_id {0}, gold_cost {1} )", barrack_item_id, gold_cost );
		bool res = ServerBarracks.buyUnitGold( barrack_item_id );
		if ( res )
		{
			GlobalCache.p_viewer.money.gold_money -= gold_cost;
		}
		return res;
	} // end buyUnit()

} // end class BarracksModel
