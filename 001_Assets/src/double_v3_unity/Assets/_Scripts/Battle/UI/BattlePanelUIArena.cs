/*
 * Shows the arena header: both players' nicknames with an optional wager icon, whose turn it is,
 * and a countdown read from the battle processor. setTimerArena subscribes onBattleTimeLeft to the
 * time-left event, and stopTimerArena, also run from OnDisable, removes it. Each tick writes the
 * number; in the last five seconds it switches the text gradient and starts a blink coroutine,
 * which stops again once time rises above five or runs out.
 */
using UnityEngine;
using System.Collections;

public class BattlePanelUIArena : MonoBehaviour {
	Coroutine timer_arena_coroutine;
	tk2dTextMesh nickname_0_tm;
	tk2dTextMesh nickname_1_tm;
	tk2dSlicedSprite spr_icon_wager_0;
	tk2dSlicedSprite spr_icon_wager_1;
	GameObject go_timer;
	tk2dTextMesh timer_tm;
	tk2dTextMesh turn_tm;

	void Awake() {
		nickname_0_tm = transform.Find( "Nickname_0" ).GetComponent< tk2dTextMesh >();
		nickname_1_tm = transform.Find( "Nickname_1" ).GetComponent< tk2dTextMesh >();
		spr_icon_wager_0 = nickname_0_tm.transform.Find( "icon_wager" ).GetComponent< tk2dSlicedSprite >();
		spr_icon_wager_1 = nickname_1_tm.transform.Find( "icon_wager" ).GetComponent< tk2dSlicedSprite >();
		go_timer = transform.Find( "ContentTimer" ).gameObject;
		timer_tm = go_timer.transform.Find( "ATimer" ).GetComponent< tk2dTextMesh >();
		turn_tm = go_timer.transform.Find( "ATurn" ).GetComponent< tk2dTextMesh >();
	}

	void OnDisable() {
		stopTimerArena();
	}

	/// <summary>
	/// Subscribes to time ticks, so pair each call with stopTimerArena to keep the handler from
	/// being added twice. Nicknames come from the viewer and enemy team indices, and the wager
	/// icons start hidden.
	/// </summary>
	public void setTimerArena() {
		ClientEventManagerBattle.onBattleTimeLeft += onBattleTimeLeft;
		nickname_0_tm.text = BattleModel.getBUserName( CurState.cur_battle_base.viewerTeamIdx );
		nickname_1_tm.text = BattleModel.getBUserName( CurState.cur_battle_base.enemyTeamIdx );
		enableWagerIcon( false );
	}

	/// <summary>
	/// Overload for wager battles: the same setup, then both wager icons are shown with the
	/// matching sprite.
	/// </summary>
	public void setTimerArena( BattleArena1x1WagerType wager_type ) {
		setTimerArena();
		setWagerType( wager_type );
	}
	
	public void stopTimerArena() {
		ClientEventManagerBattle.onBattleTimeLeft -= onBattleTimeLeft;
	}

	/// <summary>
	/// Pulses the timer, labels whose move it is from the team index, and clears the countdown
	/// until the next tick.
	/// </summary>
	public void setTimerArenaMove( TeamIdx team_idx ) {
		StartCoroutine( TweenUI.scaleOriginalToNewAndBack( go_timer.gameObject, 1.0f, 1.05f, 0.1f, 0.1f ) );
		turn_tm.text = BattleModel.isInViewerTeam( team_idx ) ? DialogsS.PANEL_BATTLE_VIEWER_HIT : DialogsS.PANEL_BATTLE_ENEMY_HIT_WAIT;
		setDefaultTimer();
	}

	void onBattleTimeLeft() {
		int time_left = CurState.cur_battle_processor.getTimeLeft();
		// Example: 7 gives gradient 0 and no blink; 3 gives gradient 7 and starts the blink once,
		// since the null check prevents a second coroutine; 0 or below stops the blink and resets
		// the gradient.
		if ( time_left <= 0) {
			setDefaultTimer();
		} else {
			if ( time_left <= 5 ) {
				timer_tm.textureGradient = 7;
				if ( timer_arena_coroutine == null )
					timer_arena_coroutine = StartCoroutine( showTimerArena() );
			} else {
				stopTimerArenaCoroutine();
			}
		}

		timer_tm.text = string.Format( "{0}", time_left );
	}

	void stopTimerArenaCoroutine() {
		MonoBehaviourExpands.myStopCoroutine( this, ref timer_arena_coroutine );
		// The text is re-shown because the blink may have been stopped during its hidden phase.
		timer_tm.gameObject.SetActive( true );
		timer_tm.textureGradient = 0;
	}

	void setDefaultTimer() {
		stopTimerArenaCoroutine();
		timer_tm.text = string.Empty;
	}

	/// <summary>
	/// Endless blink with one cycle per second, hidden for 0.2 s and then visible for 0.8 s; it
	/// ends through stopTimerArenaCoroutine or when the object is disabled.
	/// </summary>
	IEnumerator showTimerArena() {
		while ( true ) {
			timer_tm.gameObject.SetActive( false );
			yield return new WaitForSeconds( 0.2f );
			timer_tm.gameObject.SetActive( true );
			yield return new WaitForSeconds( 0.8f );
		}
	}

	void setWagerType( BattleArena1x1WagerType wager_type ) {
		enableWagerIcon( true );
		string sprite_name = string.Empty;
		switch ( wager_type ) {
		case BattleArena1x1WagerType.A1X1_RATE:
			sprite_name = "Ic_32";
			break;
		case BattleArena1x1WagerType.A1X1_GOLD:
			sprite_name = "icon_gold";
			break;
		case BattleArena1x1WagerType.A1X1_CRYSTALS:
			sprite_name = "icon_crystal";
			break;
		}
		// Both icons get the one sprite chosen above.
		Managers.spriteHelper().setSpriteMainLit( spr_icon_wager_0, sprite_name );
		Managers.spriteHelper().setSpriteMainLit( spr_icon_wager_1, sprite_name );
	}

	void enableWagerIcon( bool enable ) {
		spr_icon_wager_0.gameObject.SetActive( enable );
		spr_icon_wager_1.gameObject.SetActive( enable );
	}
}
