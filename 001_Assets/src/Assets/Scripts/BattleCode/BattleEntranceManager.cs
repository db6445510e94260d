

// Takes the client into the battle scene when the main server announces a battle (BATTLE_BASE_INFO):
// at once if the game scenes are shown, else (start, reconnect) as soon as the start loading is complete.
public class BattleEntranceManager
{
	static BattleEntranceManager instance = null;

	public static BattleEntranceManager Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = new BattleEntranceManager();
			}
			return instance;
		}
	}


	bool need_go_to_battle = false;
	bool is_listening = false;


	public void addListener()
	{
		if ( is_listening )
		{
			return;
		}

		is_listening = true;
		ClientEventManagerBattle.onBattleBaseInfo += onBattleBaseInfo;
	} // end addListener()


	void onBattleBaseInfo()
	{
		BattleBase bb = CurState.cur_battle_base;
		if ( bb == null )
		{
			return;
		}

		// a raid is fought by the server alone: its results come without a battle scene
		if ( bb.isRaid )
		{
			return;
		}

		Dbg.logFormat( "BattleEntranceManager.onBattleBaseInfo()   battle_id {0}   battle_type {1}", bb.battle_id, bb.battle_type );

		// no game scene is shown yet (start or reconnect): Starter calls goToBattleIfNeed() when loading is complete
		if ( Managers.scnManager().checkScene( SceneLocationId.LOC_DEFAULT ) )
		{
			need_go_to_battle = true;
			return;
		}

		goToBattle();
	} // end onBattleBaseInfo()


	public void goToBattleIfNeed()
	{
		if ( !need_go_to_battle )
		{
			return;
		}

		need_go_to_battle = false;

		if ( CurState.cur_battle_base == null )
		{
			return;
		}

		goToBattle();
	} // end goToBattleIfNeed()


	void goToBattle()
	{
		need_go_to_battle = false;

		SceneManager scn_manager = Managers.scnManager();
		Dbg.logFormat( "BattleEntranceManager.goToBattle()   from {0}", scn_manager.view_location );

		scn_manager.setViewScene( SceneLocationId.LOC_BATTLE, scn_manager.view_location );
	} // end goToBattle()

} // end class BattleEntranceManager
