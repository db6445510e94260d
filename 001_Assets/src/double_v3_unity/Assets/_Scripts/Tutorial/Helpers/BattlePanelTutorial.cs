/*
 * Scripts the in-battle helper tutorials on top of TutorialBase. showTalk picks a case from the
 * current help task, pauses the battle and shows a talk whose callback points a finger at a
 * button, avatar, skill or hero. Progress then runs through one-shot event handlers (tip opened or
 * closed, unit prepared, units order shown, battle finished, autobattle flag) that remove
 * themselves and mostly end in unblockTutorialPanel, which resumes the battle and picks the next
 * tutorial state. Dialog hooks add fingers to victory and battle-menu buttons, and a scene change
 * after victory calls exitBattle to apply the task change recorded by waitForExitBattle.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.UI.Battle;

public class BattlePanelTutorial : TutorialBase {
	bool go_to_next_task = false;
	bool go_to_no_task = false;
	bool block_panel = false;
	SkillItemBattleUI skill_item_battle;
	DlgBase dlg_victory;

	protected override void OnDisable() {
		base.OnDisable();
		UIEventManager.battleUnitPrepare -= battleUnitPrepare;
		UIEventManager.tipOpened -= onTipOpened;
		UIEventManager.tipClose -= onTipClosed;
		// Forgetting the victory dialog lets dlgVictoryOpen subscribe viewSceneSet again for the
		// next victory.
		dlg_victory = null;
	}

	/// <summary>
	/// Only records the choice; the task change happens in exitBattle after the scene changes. If
	/// both flags are set, go_to_next_task takes priority there.
	/// </summary>
	public void waitForExitBattle( bool is_help_mode, bool go_to_next_task, bool go_to_no_task ) {
		Dbg.logFormat( "BattlePanelTutorial.waitForExitBattle( is_help_mode {0}, go_to_next_task {1}, go_to_no_task {2}", is_help_mode, go_to_next_task, go_to_no_task );
		
		this.go_to_next_task = go_to_next_task;
		this.go_to_no_task = go_to_no_task;
		HelpManager.DELAY_BEFORE_HELPER = HelpManager.DELAY_BEFORE_HELPER_BASE;
		HelpManager.setHelpMode( is_help_mode );
	}

	void exitBattle() {
		HelpManager.DELAY_BEFORE_HELPER = HelpManager.DELAY_BEFORE_HELPER_BASE;
		HelpManager.setHelpMode( false );
		if ( go_to_next_task )
			Managers.tutorialManager().changeTutorialTaskToNext();
		else if ( go_to_no_task )
			Managers.tutorialManager().changeTutorialTaskToNoTask();
		
		if ( block_panel )
			Managers.tutorialManager().blockTutorialPanel();
		
		// Clearing the flags keeps a later exit from repeating the task change.
		go_to_next_task = false;
		go_to_no_task = false;
		block_panel = false;
	}

	/// <summary>
	/// Common end of the helper flows: detaches the battle-finished handler, unpauses, re-enables
	/// unit taps and stops the finger animation. Then it either hands over to the next in-battle
	/// helper (TT_USE_MAGIC_ITEM or TT_LINA_USE_SKILL_2) or blocks the panel and drops to no task.
	/// </summary>
	void unblockTutorialPanel() {
		ClientEventManagerBattle.onBattleFinished -= onBattleFinished;
		BattleModel.setPause( false );
		SkyViewEventManager.setBlockTapUnit( false );
		Managers.tutorialPanel().setAnimationType( false );

		if ( Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_0 ) )
			Managers.storyManager().nextDialog( StoryTalk.STORY_TALK_BATTLE_SHOW_AVA );

		if ( Managers.tutorialManager().nowThisTutorialTask( TutorialTask.TT_USE_MAGIC_ITEM ) ||
			Managers.tutorialManager().nowThisTutorialTask( TutorialTask.TT_LINA_USE_SKILL_2 ) ) {
			Managers.tutorialManager().unblockTutorialPanel();
			Managers.heroesBattleController().tutorial().showHelperBattle();
			HeroesBattlePlatform.setPlatformSelectLast();
		} else {
			Managers.tutorialManager().blockTutorialPanel();
			Managers.tutorialManager().changeTutorialTaskToNoTask();
		}
	}

	public void showTalk() {
		HelpManager hm = Managers.helpManager();
		BattlePanelUI bp = Managers.battlePanel();

		switch ( hm.curHelpTask ) {
		case HelpManager.HelpTask.HELP_TASK_BATTLE_FAST_BATTLE:
			showTalk( TutorialS.HELPER_BATTLE_FAST_BATTLE, () => helperClickBattleBtn( bp.GetComponentInChildren< BtnMenuBattle >().btnBase, finger_id ) ); 
			break;
		case HelpManager.HelpTask.HELP_TASK_BATTLE_AUTO_BATTLE_LITE:
			// The lite variant shows no talk; helpers are skipped as soon as the battle ends or
			// autobattle is switched on, whichever happens first.
			ClientEventManagerBattle.onBattleFinished += onBattleFinished6;
			ClientEventManagerBattle.onBattleAutobattleFlag += onBattleAutobattleFlag;
			Managers.scnManager().setSceneTutorial( true );
			helperClickBattleBtn( bp.GetComponentInChildren<BtnFastBattle>().btnBase, finger_id );
			break;
		case HelpManager.HelpTask.HELP_TASK_BATTLE_AUTO_BATTLE:
			// These counters cap a helper at two showings. At 2 the case returns before pausing;
			// at 0 or 1 it increments and shows the talk.
			if ( hm.help_battle_auto_battle_showed_count >= 2 ) return;
			BattleModel.setAutobattle( false );
			hm.help_battle_auto_battle_showed_count++;
			showTalk( TutorialS.HELPER_BATTLE_AUTO_BATTLE_0, () => helperClickBattleBtn( bp.GetComponentInChildren< BtnFastBattle >().btnBase, finger_id ) );
			break;
		case HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_SKILL_INFO:
			BattleModel.setAutobattle( false );
			showTalk( TutorialS.HELPER_BATTLE_SHOW_SKILL_INFO, () => helperClickSkillInfo( SkillItemId.SKI_ASSASSINGIRL_SKILL_1 ) );
			break;
		case HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_0:
		case HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_1:
			if ( hm.help_battle_show_ava_showed_count >= 2 ) return;
			// Task 0 points at the enemy avatar at POS_N1, and task 1 at POS_F2.
			UnitPos unit_pos = Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_0 ) ? UnitPos.POS_N1 : UnitPos.POS_F2;
			hm.help_battle_show_ava_showed_count++;
			showTalk( TutorialS.HELPER_BATTLE_SHOW_AVA, () => helperClickBattleAva( bp.avas.avaContentBattle( CurState.cur_battle_base.enemyTeamIdx, unit_pos ), finger_id ) );
			break;
		case HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_UNITS_ORDER:
			if ( hm.help_battle_show_unit_order_showed_count >= 2 ) return;
			AnimationControllerBase ac_base = findFirstEnemyHit();
			// With no alive enemy it returns before the counter is spent.
			if ( ac_base == null ) return;
			hm.help_battle_show_unit_order_showed_count++;
			showTalk( TutorialS.HELPER_BATTLE_SHOW_UNITS_ORDER, () => helperClickBattleHero( ac_base, finger_id ) );
			break;
		}
	}

	/// <summary>
	/// Marks the tutorial as playing and pauses the battle before the talk; the callback is passed
	/// on unchanged to showHelpTalk.
	/// </summary>
	void showTalk( string desc, System.Action callback ) {
		Managers.tutorialManager().setPlayTutorial( true );
		BattleModel.setPause( true );
		Managers.helpManager().showHelpTalk( desc, callback );
	}

	public void helperClickBattleBtn( ButtonScript btn_base, FingerId finger_id ) {
		// initializeDelay receives a lambda that re-invokes this method with the same arguments;
		// when it returns false, nothing more runs in this call. The other helper methods use the
		// same entry pattern.
		if ( !initializeDelay( () => helperClickBattleBtn( btn_base, finger_id ) ) ) return;
		
		addHelperFinger( string.Empty, btn_base, finger_id, "SceneLayer", false );

		if ( Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_AUTO_BATTLE ) ) {
			HeroesBattlePlatform.setPlatformSelectLast();
			// In the auto-battle task, clicking the highlighted button leads to the second talk
			// through showTalkAutoBattleOn.
			btn_base.action_click_destroy += showTalkAutoBattleOn;
		}
	}

	/// <summary>
	/// Clears playTutorial and subscribes two handlers: a viewer unit's prepare when fast battle
	/// can win, or the end of the battle, moves the flow on.
	/// </summary>
	void showTalkAutoBattleOn() {
		Managers.tutorialManager().setPlayTutorial( false );
		UIEventManager.battleUnitPrepare += battleUnitPrepare;
		ClientEventManagerBattle.onBattleFinished += onBattleFinished;
		Managers.helpManager().showHelpTalk( TutorialS.HELPER_BATTLE_AUTO_BATTLE_1, unblockTutorialPanel );
	}

	void onBattleAutobattleFlag() {
		if ( CurState.autobattle_mode ) 
			onBattleFinished6();
	}

	void onBattleFinished6() {
		ClientEventManagerBattle.onBattleFinished -= onBattleFinished6;
		ClientEventManagerBattle.onBattleAutobattleFlag -= onBattleAutobattleFlag;
		stopCoroutineHelper();
		Managers.helpManager().skipHelpers();
	}

	void battleUnitPrepare( BarrackItemId barrack_item_id, TeamIdx team_idx ) {
		if ( !BattleModel.isInViewerTeam( team_idx ) ) return;

		// One-shot: once a viewer unit prepares and canFastBattleViewerWin is true, the handler
		// detaches and the helper restarts as the fast-battle task.
		if ( BattleModel.canFastBattleViewerWin() ) {
			UIEventManager.battleUnitPrepare -= battleUnitPrepare;
			Managers.helpManager().setHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_FAST_BATTLE );
			showTalk();
		}
	}

	void helperClickSkillInfo( SkillItemId skill_item_id ) {
		if ( !initializeDelay( () => helperClickSkillInfo( skill_item_id ) ) ) return;

		// Only the skills of the unit now shown are searched; if none matches the id, no finger or
		// tip handlers are added.
		foreach ( SkillItemBattleUI skill_ui in Managers.battlePanel().skills.unitSkills ) {
			if ( skill_ui.getSkillId == skill_item_id ) {
				skill_item_battle = skill_ui;
				skill_item_battle.setBlockTap( true );
				UIEventManager.tipOpened += onTipOpened;
				UIEventManager.tipClose += onTipClosed;
				Managers.tutorialPanel().addTutorialFinger( "TUTORIAL_HOLD", skill_item_battle.transform, null, TutorialPanel.SIZE_BATTLE_SKILL );
				Managers.tutorialPanel().setAnimationType( true );
				break;
			}
		}
	}

	void onTipOpened() {
		// Releases the tap block set in helperClickSkillInfo; the tip-close handler stays
		// subscribed and finishes the flow through the local unblockTutorialPanel.
		if ( Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_SKILL_INFO ) ) {
			skill_item_battle.setBlockTap( false );
			skill_item_battle = null;
		}
		UIEventManager.tipOpened -= onTipOpened;
		Managers.tutorialManager().unblockTutorialPanel();
	}

	void onTipClosed() {
		UIEventManager.tipClose -= onTipClosed;
		unblockTutorialPanel();
	}

	public void helperClickBattleAva( AvaContentBattle ava_base, FingerId finger_id ) {
		if ( !initializeDelay( () => helperClickBattleAva( ava_base, finger_id ) ) ) return;

		// Tip handlers are attached only in the avatar tasks, but the finger is shown in every
		// case.
		if ( Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_0 ) || 
			Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_1 ) ) {
			HeroesBattlePlatform.setPlatformSelectLast();
			UIEventManager.tipOpened += onTipOpened;
			UIEventManager.tipClose += onTipClosed;
		}

		Managers.tutorialPanel().addTutorialFinger( "TUTORIAL_HOLD", ava_base.transform, null, TutorialPanel.SIZE_SQUARE_50 );
		Managers.tutorialPanel().setAnimationType( true );
	}

	public void helperClickBattleHero( AnimationControllerBase ac_base, FingerId finger_id ) {
		if ( !initializeDelay( () => helperClickBattleHero( ac_base, finger_id ) ) ) return;
		
		// Unit taps stay blocked until unblockTutorialPanel re-enables them.
		SkyViewEventManager.setBlockTapUnit( true );
		Transform bone_transform = ac_base.battle_platform.heroCenter;
		
		Managers.tutorialPanel().addTutorialFinger( "TUTORIAL_HOLD", null, bone_transform, TutorialPanel.SIZE_BATTLE_UNIT, false, false );
		Managers.tutorialPanel().setAnimationType( true );

		if ( Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_UNITS_ORDER ) )
			UIEventManager.battleUnitsOrderShowed += battleUnitsOrderShowed;
	}

	void battleUnitsOrderShowed() {
		UIEventManager.battleUnitsOrderShowed -= battleUnitsOrderShowed;
		unblockTutorialPanel();
	}

	/// <summary>
	/// Walks the sorted alive order and returns the animation controller of the first enemy, or
	/// null if only viewer units are alive.
	/// </summary>
	AnimationControllerBase findFirstEnemyHit() {
		List< BattleUnit > aliveUnitsOrder = CurState.cur_battle_processor.units_order.sortedAliveUnitsOrder;
		foreach ( BattleUnit battle_unit in aliveUnitsOrder ) {
			if ( ! BattleModel.isInViewerTeam( battle_unit.teamIdx ) )
				return HeroesBattleController.getCharacterAnimController( battle_unit.posInBrigade, battle_unit.teamIdx );
		}

		return null;
	}

	void onBattleFinished() {
		UIEventManager.battleUnitPrepare -= battleUnitPrepare;
		ClientEventManagerBattle.onBattleFinished -= onBattleFinished;
		unblockTutorialPanel();
	}

	protected override void dlgOpen( DlgBase dlg_base ) {
		// Dialogs matched by isDlgSettingInFirstStageTutorial skip both the base handling and the
		// helper fingers.
		if ( isDlgSettingInFirstStageTutorial( dlg_base ) ) return;

		base.dlgOpen( dlg_base );
		// Dialog-specific fingers are added only while a tutorial is playing.
		if ( !Managers.tutorialManager().playTutorial ) return;

		if ( dlg_base is DlgVictoryMission )
			dlgVictoryOpen( dlg_base );
		else if ( dlg_base is DlgBattleStatistic )
			dlgBaseOpen( dlg_base );
		else if ( dlg_base is DlgBattleMenu )
			dlgBattleMenuOpen( dlg_base );
	}

	protected override void dlgClose( DlgBase dlg_base ) {
		if ( isDlgSettingInFirstStageTutorial( dlg_base ) ) return;

		base.dlgClose( dlg_base );
		// When the statistics dialog closes and a victory dialog is remembered, the finger is put
		// back on the victory button.
		if ( dlg_victory != null && dlg_base is DlgBattleStatistic )
			dlgVictoryOpen( dlg_victory );
	}

	void dlgBattleMenuOpen( DlgBase dlg_base ) {
		if ( ! Managers.helpManager().isHelpTask( HelpManager.HelpTask.HELP_TASK_BATTLE_FAST_BATTLE ) ) return;
		addHelperFinger( string.Empty, dlg_base.btn_ok, dlg_base.sorting_layer_name, false );
		// Clicking the menu's OK button ends the fast-battle helper through unblockTutorialPanel.
		dlg_base.btn_ok.action_click_destroy += unblockTutorialPanel;
	}

	void dlgVictoryOpen( DlgBase dlg_base ) {
		// The first victory dialog is remembered and viewSceneSet is subscribed once; a repeat
		// call, such as from dlgClose, only re-adds the finger.
		if ( dlg_victory == null ) {
			dlg_victory = dlg_base;
			SkyViewEventManager.viewSceneSet += viewSceneSet;
		}
		if ( !initializeDelay( () => dlgVictoryOpen( dlg_base ) ) ) return;
		addHelperFinger( string.Empty, dlg_base.btn_ok, dlg_base.sorting_layer_name, false );
	}

	void viewSceneSet( SceneLocationId prev_location, SceneLocationId new_location ) {
		// One-shot: the first scene change after victory ends the battle tutorial.
		SkyViewEventManager.viewSceneSet -= viewSceneSet;
		exitBattle();
	}
}
