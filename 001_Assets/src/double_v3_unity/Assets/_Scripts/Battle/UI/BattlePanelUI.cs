/*
 * Drives the battle screen's overlay. Awake caches the six content roots and their panel
 * components, then shows everything with the prize counter at zero. initBattlePanel builds the
 * avatars and arena section from the current battle processor, initCurUnit shows or hides skills
 * for whichever unit acts, and onBattleFinished leaves only the avatars visible. Stage-change and
 * autobattle events arrive through handlers that are subscribed only while the object is enabled.
 * The prize chest counter animates each change starting from the number already on screen, and
 * taps during enemy turns are counted to raise a helper tip.
 */
using UnityEngine;

public class BattlePanelUI : MonoBehaviour {
	GameObject go_arena;
	GameObject go_avas;
	GameObject go_skill;
	GameObject go_order;
	GameObject go_state;
	GameObject go_btn;

	BattlePanelUIArena battle_panel_ui_arena;
	BattlePanelUIAvas battle_panel_ui_avas;
	BattlePanelUISkills battle_panel_ui_skills;
	BattlePanelUIOrder battle_panel_ui_order;
	BattlePanelUIState battle_panel_ui_state;

	InsideAnchor ia_chest_group;
	tk2dTextMesh txt_prize_count;
	TooltipBase tooltip_hero_info;
	TooltipBase tooltip_hero_buf;

	Coroutine chest_coroutine;
	Coroutine prize_coroutine;
	int prize_count = 0;

	/// <summary>
	/// Number of taps during an enemy turn that raises the battle helper tip; see addTapForEnemy.
	/// </summary>
	const int MAX_TAP_FOR_ENEMY = 2;
	int tap_for_enemy;

	BattlePanelTutorial battle_panel_tutorial;
	/// <summary>
	/// The three components are not a position but three alternative x offsets for the chest
	/// anchor, chosen in setPrizeChestPosition.
	/// </summary>
	Vector3 chest_pos = new Vector3( 40.0f, 110.0f, 140.0f );	// x-default, y-first_stage, z-other

	void Awake() {
		go_arena = transform.Find( "ContentArena" ).gameObject;
		go_avas = transform.Find( "ContentAvas" ).gameObject;
		go_skill = transform.Find( "ContentSkills" ).gameObject;
		go_order = transform.Find( "ContentOrder" ).gameObject;
		go_state = transform.Find( "ContentBattleState" ).gameObject;
		go_btn = transform.Find( "ContentBtn" ).gameObject;

		battle_panel_ui_arena = go_arena.GetComponent< BattlePanelUIArena >();
		battle_panel_ui_avas = go_avas.GetComponent< BattlePanelUIAvas >();
		battle_panel_ui_skills = go_skill.GetComponent< BattlePanelUISkills >();
		battle_panel_ui_order = go_order.GetComponent< BattlePanelUIOrder >();
		battle_panel_ui_state = go_state.GetComponent< BattlePanelUIState >();

		// The chest group sits under the avatars root, so hiding go_avas also hides the chest
		// whatever initPrizeChest set.
		ia_chest_group = go_avas.transform.Find( "ChestGroup" ).GetComponent< InsideAnchor >();
		txt_prize_count = ia_chest_group.GetComponentInChildren< tk2dTextMesh >();

		// Starts with every section visible, and this one-argument overload also sets the prize
		// counter and its text to 0.
		setActiveAllContent( true );
	}
	public BattlePanelUIArena arena { get { return battle_panel_ui_arena; } }
	public BattlePanelUIAvas avas { get { return battle_panel_ui_avas; } }
	public BattlePanelUISkills skills { get { return battle_panel_ui_skills; } }
	public BattlePanelUIOrder order { get { return battle_panel_ui_order; } }
	public BattlePanelUIState state { get { return battle_panel_ui_state; } }

	/// <summary>
	/// Handlers are added here and removed in OnDisable, so repeated enable and disable cycles do
	/// not stack subscriptions.
	/// </summary>
	void OnEnable() {
		ClientEventManagerBattle.onBattleAutobattleFlag += onBattleAutobattleFlag;
		ClientEventManagerBattle.onBattleStageChanged += onBattleStageChanged;
		setPrizeChestPosition( true );
		skills.needShowSkills = true;
	}

	void OnDisable() {
		ClientEventManagerBattle.onBattleAutobattleFlag -= onBattleAutobattleFlag;
		ClientEventManagerBattle.onBattleStageChanged -= onBattleStageChanged;
		stopBattlePanelCoroutines();
		// Leaving the panel drops the buff tooltip, returns the battle mode to hit selection and
		// unforces the skill position, so the next enable starts from that state.
		tooltipHeroBufParams = null;
		BattleModel.setMode( BATTLE_SCREEN_MODE.MODE_SELECT_HIT );
		skills.forcePositionSkills( false );
	}

	void onBattleAutobattleFlag() {
		state.setTextStateMain( CurState.autobattle_mode );
	}

	public void onBattleStageChanged( BattleStageId stage_id ) {
		Dbg.logFormat( "BattlePanelUI.onBattleStageChanged( BattleStageId {0} )", stage_id );
		// Stage splashes are suppressed while a tutorial plays; the first stage and any other id
		// fall through with no splash.
		if ( Managers.tutorialManager().playTutorial )
			return;
		
		switch ( stage_id ) {
		case BattleStageId.BATTLE_STAGE_SECOND:
			state.showSplash( DialogsS.PANEL_BATTLE_BATTLE_STAGE_SECOND, DialogsS.PANEL_BATTLE_BATTLE_STAGE_DESC );
			break;
		case BattleStageId.BATTLE_STAGE_THIRD:
			state.showSplash( DialogsS.PANEL_BATTLE_BATTLE_STAGE_THIRD, DialogsS.PANEL_BATTLE_BATTLE_STAGE_DESC );
			break;
		case BattleStageId.BATTLE_STAGE_FOURTH:
			state.showSplash( DialogsS.PANEL_BATTLE_BATTLE_STAGE_FOURTH, DialogsS.PANEL_BATTLE_BATTLE_STAGE_DESC );
			break;
		}
	}

	public void initBattlePanel() {
		BattleProcessor bp = CurState.cur_battle_processor;
		avas.initAvas( bp.units_order, bp.teamAuras );
		skills.setSkillBorder( false, false, false );

		resetTapForEnemy();

		// The arena section (nicknames, timer) is shown only for the three arena battle types;
		// every other type hides it.
		switch ( bp.battle_type ) {
		case BattleType.ARENA_OFFLINE_BATTLE:
		case BattleType.ARENA_REALTIME_BATTLE_1x1:
		case BattleType.ARENA_REALTIME_REQUEST_BATTLE:
			go_arena.SetActive( true );
			break;
		default:
			go_arena.SetActive( false );
			break;
		}
	}

	public void initCurUnit() {
		BattleUnit battle_unit = CurState.cur_battle_processor.curUnit;
		// With no current unit nothing is updated.
		if ( battle_unit == null ) return;
		
		state.setTextStateMain( battle_unit.teamIdx );
		// Skills are offered only for a unit of the viewer's team; on an enemy turn the skill bar
		// is hidden.
		if ( !BattleModel.isInViewerTeam( battle_unit.teamIdx ) ) {
			skills.hideSkills();
		} else {
			skills.initUnitSkills( battle_unit );
			skills.showSkills();
		}
	}

	public void onBattleFinished() {
		stopBattlePanelCoroutines();
		setActiveBattleStateContent( false );
		go_avas.SetActive( true );
		go_arena.SetActive( false );
		go_btn.SetActive( false );
		go_skill.SetActive( false );
		skills.forcePositionSkills( false );
	}

	/// <summary>
	/// Unlike the three-argument overload, this also zeroes prize_count and the shown text, so a
	/// later refreshPrizeCount tweens up from 0.
	/// </summary>
	public void setActiveAllContent( bool enable ) {
		setActiveAllContent( enable, enable, enable );
		prize_count = 0;
		txt_prize_count.text = "0";
	}
	public void setActiveAllContent( bool enable, bool show_btn, bool show_chest ) {
		Dbg.logFormat( "BattlePanelUI.setActiveAllContent()   enable {0} show_btn {1} show_chest {2}", enable, show_btn, show_chest );
		stopBattlePanelCoroutines();
		setActiveBattleStateContent( enable );
		go_avas.SetActive( enable );
		go_skill.SetActive( enable );
		go_btn.SetActive( show_btn );
		initPrizeChest( show_chest );
	}

	public void setActiveBattleStateContent( bool enable ) {
		if ( go_state.activeSelf != enable )
			go_state.SetActive( enable );
	}

	void stopBattlePanelCoroutines() {
		skills.stopSkillsMoveCoroutine();
		state.stopCoroutineStateMain();
	}

	public TooltipBase tooltipHeroInfo {
		get { return tooltip_hero_info; }
		set { tooltip_hero_info = value; }
	}

	public TooltipBase tooltipHeroBufParams {
		get { return tooltip_hero_buf; }
		set { tooltip_hero_buf = value; }
	}

	void initPrizeChest( bool enable ) {
		if ( ia_chest_group.gameObject.activeSelf != enable )
			ia_chest_group.gameObject.SetActive( enable );
	}
	
	/// <summary>
	/// Example: outside the first-stage tutorial, true gives offset 40 and false gives 140; inside
	/// it the argument is ignored and 110 is used. The anchor is then asked to update with the new
	/// offset.
	/// </summary>
	public void setPrizeChestPosition( bool default_position ) {
		if ( Managers.tutorialManager().isFirstStageTutorial() )
			ia_chest_group.xyz_offset.x = chest_pos.y;
		else
			ia_chest_group.xyz_offset.x = default_position ? chest_pos.x : chest_pos.z;

		ia_chest_group.forceUpdateAnchors();
	}

	public Vector3 prizeChestPos { get { return ia_chest_group.transform.position; } }
	/// <summary>
	/// Stops the running number tween, counts one more prize (or resets to 0), and tweens from
	/// whatever number the text shows now. Example: text reads "2" mid-tween and prize_count
	/// becomes 3, so the tween runs from 2 to 3 instead of jumping.
	/// </summary>
	public void refreshPrizeCount( bool reset = false ) {
		MonoBehaviourExpands.myStopCoroutine( this, ref prize_coroutine );
		if ( reset )
			prize_count = 0;
		else
			prize_count++;

		int start_prize_count;
		// If the text is not a number, TryParse leaves start_prize_count at 0 and the tween starts
		// from 0.
		int.TryParse( txt_prize_count.text, out start_prize_count );
		prize_coroutine = StartCoroutine( TweenUI.tweenNumber( txt_prize_count, start_prize_count, prize_count ) );

		// The pulse is skipped on reset and while an earlier chest pulse is still held in
		// chest_coroutine; stopChestCorutine, handed to the chest tween, clears it so a later
		// prize can pulse again.
		if ( reset || chest_coroutine != null )
			return;

		StartCoroutine( TweenUI.scaleOriginalToNewAndBack( txt_prize_count.gameObject, 1.0f, 1.2f, 0.15f, 0.075f, 0, 0.1f ) );
		chest_coroutine = StartCoroutine( TweenUI.scaleOriginalToNewAndBack( ia_chest_group.gameObject, ia_chest_group.transform.localScale.x, 1.0f, 0.05f, 0.025f, 0.0f, 0.01f, stopChestCorutine ) );
	}

	void stopChestCorutine() {
		MonoBehaviourExpands.myStopCoroutine( this, ref chest_coroutine );
	}

	/// <summary>
	/// Counts taps only while an enemy unit acts. Example: tap one gives 1; tap two gives 2, which
	/// reaches MAX_TAP_FOR_ENEMY, so the helper fires and the count returns to 0.
	/// </summary>
	public void addTapForEnemy() {
		if ( BattleModel.isInViewerTeam( CurState.cur_battle_processor.curUnit.teamIdx ) ) return;

		tap_for_enemy++;
		if ( tap_for_enemy >= MAX_TAP_FOR_ENEMY )
			addBattleHelper();
	}

	public void resetTapForEnemy() {
		tap_for_enemy = 0;
	}

	void addBattleHelper() {
		if ( !Managers.tipManager().AnyTipOpened )
			Managers.tipManager().AddTooltipMessage( DialogsS.PANEL_BATTLE_HELPER_TYPE1 );
		// The counter restarts even when an open tip blocks the message.
		resetTapForEnemy();
	}

	public BattlePanelTutorial tutorial() { 
		// Created on the first request and cached; later calls return the same component.
		if ( battle_panel_tutorial == null ) battle_panel_tutorial = gameObject.AddComponent< BattlePanelTutorial >();
		return battle_panel_tutorial; 
	}
}
