/*
 * Runs a scripted, step-by-step tutorial. Awake subscribes onTutorialTask to task changes from
 * ClientEventManagerMain. Each accepted task is stored in cur_task and dispatched through a switch
 * to a handler that shows a talk or splash, places a finger helper, or routes the player to a
 * location through helpManager. Handlers end in a callback that asks MainModel for the next task
 * or for TT_NO_TASK; cur_task is only updated when that task comes back through onTutorialTask.
 * Handlers subscribe to static events (loadingComplete, animation ends, unit clicks) and remove
 * themselves when they fire; onReconnect removes them all and resets the local state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {

	/// <summary>
	/// Backing flag for playTutorial. It is written only through setPlayTutorial, which logs each
	/// change. onTutorialTask sets it to true once a task passes correctTask.
	/// </summary>
	bool tutorial_play	= false;
	public bool playTutorial	{ get { return tutorial_play; } }

	/// <summary>
	/// Last task accepted by onTutorialTask. addTextTask and addTextSplash choose their content
	/// from it. nowThisTutorialTask reads the player's stored task in GlobalCache instead, so the
	/// two can differ, for example after correctTask rejects a task.
	/// </summary>
	public TutorialTask cur_task	= TutorialTask.TT_NO_TASK;

	/// <summary>
	/// This is the only subscription to task changes. endTutorial is the only place that removes
	/// it, so once a task above 200 arrives, later tasks are ignored. onReconnect leaves it in
	/// place.
	/// </summary>
	void Awake() {
		ClientEventManagerMain.onTutorialTask += onTutorialTask;
	}

	/// <summary>
	/// Stops coroutines started on this component, such as delayed talks and waitAndDo advances. If
	/// a tutorial is playing, it also removes every static-event handler this class may have added.
	/// Removing a handler that was never added is a no-op for C# events, so the list does not need
	/// to match the current step.
	/// </summary>
	public void onReconnect() {
		StopAllCoroutines();
		if (playTutorial) {
			Managers.heroesBattleController().tutorial().showHelperBattles	= false;

			Managers.charEditPanel().btnClose.action_click_destroy	= null;
			Managers.brigadePanel().onReconnectTutorial();

			HeroesBattlePlatform.selected_talking	= false;
			UIEventManager.loadingComplete -= loadingComplete;
			UIEventManager.loadingComplete -= addTextSplash;
			UIEventManager.loadingComplete -= addDlgNewAward;
			SkyViewEventManager.onClickForBattleUnit -= onClickForBattleUnit;
			AnimationControllerBase.onMagAnimationEnded -= onMagAnimationEnded;
			AnimationControllerBase.onHitAnimationEnded -= onHitAnimationEnded;

			// With -1, the next showBaseStory call turns the talk background on again and restarts
			// the story at page 0.
			story_text_id	= -1;

			setPlayTutorial(false);
			cur_task	= TutorialTask.TT_NO_TASK;
		}
	}

	/// <summary>
	/// Sets up the scripted battle. loadingComplete will start it once loading ends, but only if
	/// the stored task is TT_BEGIN at that moment.
	/// </summary>
	public void startTutorialBattle() {
		HeroesBattlePlatform.selected_talking	= true;
		UIEventManager.loadingComplete += loadingComplete;
	}

	/// <summary>
	/// Callback of the TT_BASE_FINISHED splash. It clears the task first, then shows either the
	/// pending new-level dialog or, if there is none, the nickname dialog.
	/// </summary>
	void endBaseTutorial() {
		changeTutorialTaskToNoTask();

		if (Managers.upPanel().needShowNewLevel) {
			Managers.upPanel().forceShowDlgNewLevel();
		} else {
			Managers.dlgManager().addDlgEnterNickname();
		}
	}

	/// <summary>
	/// Reached only when onTutorialTask gets a task numbered above 200. It parks cur_task at
	/// TT_DEFAULT, lifts all tutorial restrictions and unsubscribes from task changes for good.
	/// </summary>
	void endTutorial() {
		setPlayTutorial(false);
		cur_task	= TutorialTask.TT_DEFAULT;
		tutorialFreeBehaviour();
		ClientEventManagerMain.onTutorialTask -= onTutorialTask;
	}

	/// <summary>
	/// Undoes the restrictions the steps impose. These are the camera tap and move blocks set in
	/// addTextTask and addTextSplash, brigade scrolling and drag/click blocks, main-menu captions
	/// hidden by addTextSplash, and a pending loadingComplete subscription. It then lets
	/// helpManager refresh the helpers for the current scene.
	/// </summary>
	void tutorialFreeBehaviour() {
		setPlayTutorial(false);
		unblockTutorialPanel();
		// Battle panel content is turned back on only while the battle scene is the one shown.
		if (Managers.scnManager().checkScene(SceneLocationId.LOC_BATTLE)) {
			Managers.battlePanel().setActiveAllContent(true);
		}
		Managers.mainCameraManager().setBlockTap(false);
		Managers.mainCameraManager().setBlockMove(false, true);
		Managers.brigadePanel().setAllowScrolling(true);
		Managers.brigadeController().setBlockDragClickAll(false, false);
		HeroesBattlePlatform.selected_talking	= false;
		SkyViewEventManager.onMainMenuCaptionsEnable(true);
		UIEventManager.loadingComplete -= loadingComplete;
		Managers.helpManager().skipHelpers();
		Managers.helpManager().onViewSceneSet();
	}

	public void setPlayTutorial(bool value) {
		Dbg.logFormat("TutorialManager().setPlayTutorial( tutorial_play {0} )", value);
		tutorial_play	= value;
	}

	public void blockTutorialPanel() {
		Managers.tutorialPanel().initPanelMode(TutorialPanelMode.Blocked);
	}

	public void unblockTutorialPanel() {
		Managers.tutorialPanel().initPanelMode(TutorialPanelMode.Unblocked);
	}

	/// <summary>
	/// Compares against the task stored on the player in GlobalCache, not against cur_task.
	/// </summary>
	public bool nowThisTutorialTask(TutorialTask tutorial_task) {
		return GlobalCache.p_viewer.tutorial_info.cur_tutorial_task == tutorial_task;
	}

	public void changeTutorialTaskToNext() {
		changeTutorialTaskToNext(true);
	}

	/// <summary>
	/// The next task is the stored task's numeric value plus one. For example, a stored value of 10
	/// requests task 11. The declaration order of TutorialTask therefore defines the tutorial
	/// order, and inserting a value there shifts every later step. The panel is blocked first,
	/// unless the caller passes false, so the player cannot tap while the request is pending.
	/// </summary>
	void changeTutorialTaskToNext(bool blocked_panel) {
		Dbg.log("TutorialManager.changeTutorialTaskToNext", true);
		if (blocked_panel) {
			blockTutorialPanel();
		}
		TutorialTask _task_to_set	= (TutorialTask)((1 + (ushort)GlobalCache.p_viewer.tutorial_info.cur_tutorial_task));
		MainModel.changeTutorialTask(_task_to_set);
	}

	/// <summary>
	/// If the stored task is already TT_NO_TASK, free behaviour is applied here rather than
	/// requesting the same task again. Otherwise the request goes out, and the TT_NO_TASK case of
	/// onTutorialTask applies free behaviour when the task arrives.
	/// </summary>
	public void changeTutorialTaskToNoTask() {
		Dbg.log("TutorialManager.changeTutorialTaskToNoTask", true);
		if (nowThisTutorialTask(TutorialTask.TT_NO_TASK)) {
			tutorialFreeBehaviour();
		} else {
			MainModel.changeTutorialTask(TutorialTask.TT_NO_TASK);
		}
	}

	/// <summary>
	/// Only two completion tasks are checked, and each is accepted only right after its own action
	/// task. For example, TT_SKILL_LEVEL_IS_UP arriving while cur_task is TT_GIRL_TALK_4 returns
	/// false, and onTutorialTask then drops to no task. Every other task is accepted whatever
	/// cur_task is.
	/// </summary>
	bool correctTask(TutorialTask tutorial_task) {
		if (tutorial_task == TutorialTask.TT_RUNE_2_IS_PUT_ON && cur_task != TutorialTask.TT_PUTON_RUNE_2) {
			return false;
		}
		if (tutorial_task == TutorialTask.TT_SKILL_LEVEL_IS_UP && cur_task != TutorialTask.TT_SKILL_LEVEL_UP) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Both bounds are exclusive on cur_task's numeric value, so 2 through 82 count as the first
	/// stage. Values 1 and 83 do not.
	/// </summary>
	public bool isFirstStageTutorial() {
		if (((ushort)cur_task > 1) &&
		    ((ushort)cur_task < 83)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// During the first stage, the settings button is enabled only when no dialog is shown and the
	/// stored task is not one of the battle or mission finished tasks. Outside the first stage it
	/// is always disabled.
	/// </summary>
	public void stateBtnSetting() {
		if (isFirstStageTutorial()) {
			bool _finished_battle =
				nowThisTutorialTask(TutorialTask.TT_TUTORIAL_BATTLE_FINISHED) ||
				nowThisTutorialTask(TutorialTask.TT_MISSION_1_FINISHED) ||
				nowThisTutorialTask(TutorialTask.TT_MISSION_2_FINISHED) ||
				nowThisTutorialTask(TutorialTask.TT_MISSION_3_FINISHED) ||
				nowThisTutorialTask(TutorialTask.TT_MISSION_4_FINISHED) ||
				nowThisTutorialTask(TutorialTask.TT_MISSION_5_FINISHED) ||
				false;
			Managers.tutorialPanel().stateBtnSetting(!Managers.dlgManager().anyDlgShown && !_finished_battle);
		} else {
			Managers.tutorialPanel().stateBtnSetting(false);
		}
	}

	/// <summary>
	/// Entry point for every task change. The order matters: validate, store cur_task, check for
	/// the end of the tutorial, mark it as playing, refresh the settings button, then switch the
	/// scene, mission panel and main menu into tutorial mode and skip ordinary helpers. Only after
	/// all that is the step-specific handler dispatched.
	/// </summary>
	void onTutorialTask(TutorialTask tutorial_task) {
		Dbg.logFormat("TutorialManager.onTutorialTask( tutorial_task {0} )", tutorial_task);

		// checkTask
		if (!correctTask(tutorial_task)) {
			changeTutorialTaskToNoTask();
			return;
		}

		cur_task	= tutorial_task;
		// Example: task 201 ends the whole tutorial and is not dispatched; task 200 still reaches
		// the switch below.
		if ((ushort)cur_task > 200) {
			endTutorial();
			return;
		}

		setPlayTutorial(true);

		stateBtnSetting();

		Managers.scnManager().setSceneTutorial(true);

		Managers.missionPanel().tutorial();

		Managers.mainMenuSceneryUI().tutorial();

		Managers.helpManager().skipHelpers();
		// Each case starts one step, and most handlers leave a callback that later requests the
		// next task. Completion tasks such as *_MOVED or *_OPENED advance immediately, because the
		// player's action that produced them was the step. Tasks with no case only receive the
		// common setup above.
		switch (cur_task) {

			case TutorialTask.TT_DEFAULT:
				break;
			case TutorialTask.TT_BEGIN:
				break;
			case TutorialTask.TT_APPEAR_USER_BRIGADE:
				showBaseStory();
				break;

			case TutorialTask.TT_ZEUS_TALK:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_1:
				addTextTask();
				break;

			case TutorialTask.TT_APPEAR_ENEMY_BRIGADE:
				appearEnemyBrigade();
				break;

			// This step has no UI of its own and jumps straight to TT_PUGNA_TALK_2 instead of
			// using the numeric increment.
			case TutorialTask.TT_PUGNA_TALK_1:
				MainModel.changeTutorialTask(TutorialTask.TT_PUGNA_TALK_2);
				break;
			case TutorialTask.TT_PUGNA_TALK_2:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_3:
				addTextTask();
				break;

			case TutorialTask.TT_PUGNA_TALK_3:
				addTextTask();
				break;

			case TutorialTask.TT_NAIX_FIGHT:
				waitForHitAnimationEnded();
				break;

			case TutorialTask.TT_PUDGE_FIGHT:
				waitForHitAnimationEnded();
				break;

			case TutorialTask.TT_SKELETON_FIGHT_1:
				waitForHitAnimationEnded();
				break;

			case TutorialTask.TT_WARMASTER_TALK_4:
				addTextTask();
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_FIGHT_1:
				waitForHitAnimationEnded();
				break;

			case TutorialTask.TT_SAMURAI_FIGHT:
				waitForHitAnimationEnded();
				break;

			case TutorialTask.TT_LINA_USE_SKILL_1:
				addTextSplash();
				break;

			case TutorialTask.TT_LINA_FIGHT_1:
				addTextSplash();
				break;

			case TutorialTask.TT_ZEUS_USE_SKILL:
				useSkill(SkillItemId.SKI_ZEUS_SKILL_2);
				break;

			case TutorialTask.TT_ZEUS_FIGHT:
				useFight(BarrackItemId.HERO_ZEVS);
				break;

			case TutorialTask.TT_WARMASTER_USE_SKILL_1:
				useSkill(SkillItemId.SKI_WARMASTER_SKILL_1);
				break;
			case TutorialTask.TT_WARMASTER_FIGHT_1:
				useFight(BarrackItemId.HERO_WAR_MASTER);
				break;
			case TutorialTask.TT_GRIFON_1_FIGHT:
				waitForHitAnimationEnded();
				break;

			// Pugna's skill steps wait for the magic animation instead of the hit animation. The
			// second one passes first_skill false.
			case TutorialTask.TT_PUGNA_SKILL_1:
				waitForHitAnimationEnded(true);
				break;
			case TutorialTask.TT_PUGNA_SKILL_2:
				waitForHitAnimationEnded(true, false);
				break;

			case TutorialTask.TT_PUGNA_FIGHT:
				waitForHitAnimationEnded();
				break;

			case TutorialTask.TT_PUGNA_TALK_4:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_5:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_USE_RING_INVICTUS:
				useInvictus();
				break;

			case TutorialTask.TT_WARMASTER_DISAPPEAR:
				disappearWarmaster();
				break;

			case TutorialTask.TT_END_BATTLE:
				BattleModel.terminateTutorialBattle();
				break;


			case TutorialTask.TT_TUTORIAL_BATTLE_FINISHED:
				endTutorialBattle();
				break;

			case TutorialTask.TT_SHOW_MAIN_CITY:
				addTextSplash();
				break;

			case TutorialTask.TT_WARMASTER_TALK_6:
				addTextTask();
				break;

			case TutorialTask.TT_GIRL_TALK_1:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_6_1:
				addTextTask();
				break;

			case TutorialTask.TT_GIRL_TALK_1_1:
				addTextTask();
				break;

			// show_splash is false, so the player is always routed to the brigade first and the
			// splash appears there.
			case TutorialTask.TT_ENTER_BARRACKS_1:
				enterLocation(SceneLocationId.LOC_BRIGADE, false, addTextSplash);
				break;

			case TutorialTask.TT_CALL_LIFESTEALER_GIRL:
				callHero(BarrackItemId.HERO_LIFESTEALER_GIRL);
				break;

			case TutorialTask.TT_MOVE_LIFESTEALER_GIRL:
				moveHero(BarrackItemId.HERO_LIFESTEALER_GIRL, UnitPos.POS_W1);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_MOVED:
				changeTutorialTaskToNext();
				break;

			case TutorialTask.TT_ENTER_MISSION_MAP_0_1:
				addTextSplash();
				break;
			// No splash for the first mission: the player is routed straight to the battle, and
			// the battle UI is prepared on arrival.
			case TutorialTask.TT_ENTER_MISSION_1:
				startMission(1, false, true);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_1:
				addTextTask();
				break;

			case TutorialTask.TT_SKELETON_TALK_1:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_7:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_FIGHT_2:
				useFight(BarrackItemId.HERO_WAR_MASTER);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_FIGHT_2:
				useFight(BarrackItemId.HERO_LIFESTEALER_GIRL);
				break;

			case TutorialTask.TT_WARMASTER_FIGHT_3:
				useFight(BarrackItemId.HERO_WAR_MASTER);
				break;

			// free_battle true: after this fight's animation ends, the battle is unlocked through
			// startFreeMissionBattle instead of staying scripted.
			case TutorialTask.TT_LIFESTEALER_GIRL_FIGHT_3:
				useFight(BarrackItemId.HERO_LIFESTEALER_GIRL, true);
				break;

			case TutorialTask.TT_MISSION_1_FINISHED:
				finishMission(true, true, false);
				break;

			case TutorialTask.TT_ENTER_MISSION_2:
				startMission(2, true, true);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_2:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_8:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_USE_SKILL_2:
				useSkill(SkillItemId.SKI_WARMASTER_SKILL_1);
				break;

			case TutorialTask.TT_WARMASTER_FIGHT_4:
				useFight(BarrackItemId.HERO_WAR_MASTER);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_USE_SKILL_1:
				useSkill(SkillItemId.SKI_ASSASSINGIRL_SKILL_1);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_FIGHT_4:
				useFight(BarrackItemId.HERO_LIFESTEALER_GIRL, true);
				break;

			case TutorialTask.TT_MISSION_2_FINISHED:
				finishMission(true, true, false);
				break;

			// The award dialog is shown here. TT_WINS_COUNT_AWARD_GOT advances only once
			// DlgNewAwards is closed, and checkCloseDlgShopItemAward offers another way forward.
			case TutorialTask.TT_GET_WINS_COUNT_AWARD:
				addDlgNewAward();
				break;

			case TutorialTask.TT_WINS_COUNT_AWARD_GOT:
				checkDlgNewAwardClosed();
				break;

			case TutorialTask.TT_ENTER_MISSION_3:
				startMission(3, true, true);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_3:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_9:
				addTextTask();
				break;

			case TutorialTask.TT_USE_MAGIC_ITEM:
				useSkill(SkillItemId.SKI_ELIXIR_HEALTH, true);
				break;

			case TutorialTask.TT_MISSION_3_FINISHED:
				finishMission(true, true, false);
				break;

			case TutorialTask.TT_ENTER_MISSION_4:
				startMission(4, true, true);
				break;

			// Lina is presented as a new hero in the brigade, then moved to POS_NORTH, and
			// TT_LINA_MOVED advances at once.
			case TutorialTask.TT_CHANGE_TEAM_1:
				newHero(BarrackItemId.HERO_LINA);
				break;
			case TutorialTask.TT_MOVE_LINA:
				moveHero(BarrackItemId.HERO_LINA, UnitPos.POS_NORTH);
				break;
			case TutorialTask.TT_LINA_MOVED:
				changeTutorialTaskToNext();
				break;

			// Re-enters mission 4 without a splash, so the battle starts directly.
			case TutorialTask.TT_ENTER_BATTLE:
				startMission(4, false, true);
				break;

			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_4:
				addTextTask();
				break;

			case TutorialTask.TT_WARMASTER_TALK_10:
				addTextTask();
				break;

			case TutorialTask.TT_LINA_USE_SKILL_2:
				useSkill(SkillItemId.SKI_LINA_SKILL_1, true);
				break;

			case TutorialTask.TT_MISSION_4_FINISHED:
				finishMission(true, true, false);
				break;

			case TutorialTask.TT_GIRL_TALK_2:
				addTextSplash();
				break;

			case TutorialTask.TT_PUTON_RUNE_1:
				runeTutorial();
				break;
			// After the first rune, closing hero info leads to the next task. The close button is
			// blocked, unlike the second rune step, which ends at no task.
			case TutorialTask.TT_RUNE_1_IS_PUT_ON:
				heroInfoWaitForClose(false, true, true);
				break;

			// show_splash is true. In the main menu, the mission 5 splash is shown first, and its
			// callback calls enterLocation again with false, so routing happens only once.
			case TutorialTask.TT_WARMASTER_TALK_11:
				enterLocation(SceneLocationId.LOC_MISSIONS, true, addTextTask);
				break;

			case TutorialTask.TT_ENTER_MISSION_5:
				startMission(5, true, true);
				break;

			// This talk step starts the free battle directly. startFreeMissionBattle counts it
			// among the rune-showing tasks and starts the battle helper instead of the fight
			// helper.
			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_5:
				startFreeMissionBattle();
				break;


			case TutorialTask.TT_MISSION_5_FINISHED:
				finishMission(true, true, false);
				break;

			case TutorialTask.TT_BASE_FINISHED:
				addTextSplash();
				break;


			// to_battle is false, so arriving at mission 9 skips the battle UI setup and advances
			// without blocking the panel.
			case TutorialTask.TT_GET_PRIZE_MISSION_9:
				startMission(9, false, false);
				break;

			// The splash is shown where a fast-menu button is reachable. Its callback points at
			// the brigade button and then shows the talk.
			case TutorialTask.TT_ENTER_MISSION_11:
				findUpPanel(addTextSplash);
				break;

			case TutorialTask.TT_CALL_SKELETON:
				callHero(BarrackItemId.HERO_SKELETON);
				break;

			case TutorialTask.TT_MOVE_SKELETON:
				moveHero(BarrackItemId.HERO_SKELETON, UnitPos.POS_W2);
				break;

			// This chain ends at no task rather than advancing numerically.
			case TutorialTask.TT_SKELETON_MOVED:
				changeTutorialTaskToNoTask();
				break;


			// Item steps come in threes. The talk step checks that the purchase is possible, the
			// buy step routes to hero info, and the done step clears the item helpers and ends at
			// no task.
			case TutorialTask.TT_GIRL_TALK_3:
				checkItemsTutorial(BarrackItemId.HERO_WAR_MASTER, ShopItemId.SI_AXE);
				break;
			case TutorialTask.TT_BUY_ITEM_1:
				itemsTutorial(BarrackItemId.HERO_WAR_MASTER, ShopItemId.SI_AXE);
				break;
			case TutorialTask.TT_ITEM_1_BOUGHT:
				itemsTutorialDone();
				break;

			case TutorialTask.TT_GIRL_TALK_4:
				checkSkillTutorial();
				break;
			case TutorialTask.TT_SKILL_LEVEL_UP:
				skillTutorial(BarrackItemId.HERO_WAR_MASTER);
				break;
			case TutorialTask.TT_SKILL_LEVEL_IS_UP:
				heroInfoWaitForClose(true, false, false);
				break;

			case TutorialTask.TT_GIRL_TALK_5:
				checkItemsTutorial(BarrackItemId.HERO_LIFESTEALER_GIRL, ShopItemId.SI_RING_LUCK);
				break;
			case TutorialTask.TT_MOVE_ITEM_RING:
				itemsTutorial(BarrackItemId.HERO_LIFESTEALER_GIRL, ShopItemId.SI_RING_LUCK);
				break;
			case TutorialTask.TT_ITEM_RING_MOVED:
				itemsTutorialDone();
				break;

			case TutorialTask.TT_GIRL_TALK_6:
				checkRuneTutorial();
				break;
			// The finger points at the brigade button. go_to_no_task is false, so the click
			// advances to TT_PUTON_RUNE_2.
			case TutorialTask.TT_ENTER_MISSION_8:
				upPanel(FastMenuBtn.BTN_BRIGADE, false);
				break;
			case TutorialTask.TT_PUTON_RUNE_2:
				runeTutorial();
				break;
			case TutorialTask.TT_RUNE_2_IS_PUT_ON:
				heroInfoWaitForClose(true, true, false);
				break;

			case TutorialTask.TT_GIRL_TALK_7:
				enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
				break;
			case TutorialTask.TT_BUY_STONE:
				workshopTutorial(StoneType.STONE_TYPE_0);
				break;
			case TutorialTask.TT_STONE_BOUGHT:
				changeTutorialTaskToNext();
				break;

			case TutorialTask.TT_GIRL_TALK_INC_ITEM_LVL:
				checkItemsImprove(BarrackItemId.HERO_WAR_MASTER, ShopItemId.SI_AXE);
				break;
			case TutorialTask.TT_INC_ITEM_LVL:
				itemsImprove(BarrackItemId.HERO_WAR_MASTER, ShopItemId.SI_AXE);
				break;
			case TutorialTask.TT_INC_ITEM_LVL_DONE:
				itemsTutorialDone();
				break;

			case TutorialTask.TT_GIRL_TALK_8:
				enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
				break;
			case TutorialTask.TT_ARENA_1X1:
				arena1X1Tutorial();
				break;
			case TutorialTask.TT_ARENA_1X1_DONE:
				changeTutorialTaskToNoTask();
				break;

			case TutorialTask.TT_GIRL_TALK_COMPLEX_ITEM:
				checkItemsTutorial(ShopItemId.SI_WOOD_SHIELD, ShopItemId.SI_HEAVY_SHIELD);
				break;
			// Two-part purchase: first the required item, then the combined item. itemsTutorial
			// can skip the first part if the chosen hero already holds it.
			case TutorialTask.TT_BUY_ITEM_2:
				itemsTutorial(ShopItemId.SI_WOOD_SHIELD, ShopItemId.SI_HEAVY_SHIELD, false);
				break;
			case TutorialTask.TT_ITEM_2_BOUGHT:
				changeTutorialTaskToNext();
				break;
			case TutorialTask.TT_BUY_COMPLEX_ITEM:
				itemsTutorial(ShopItemId.SI_WOOD_SHIELD, ShopItemId.SI_HEAVY_SHIELD, true);
				break;
			case TutorialTask.TT_COMPLEX_ITEM_BOUGHT:
				itemsTutorialDone();
				break;

			case TutorialTask.TT_GIRL_TALK_CHEST_PRIZE:
				enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
				break;
			// Opening chests needs no callback on arrival. The opened tasks advance without
			// blocking the panel.
			case TutorialTask.TT_OPEN_CHEST_PRIZE_0:
				enterLocation(SceneLocationId.LOC_CHEST, false, null);
				break;
			case TutorialTask.TT_CHEST_PRIZE_O_OPENED:
				changeTutorialTaskToNext(false);
				break;
			case TutorialTask.TT_OPEN_CHEST_PRIZE_1:
				enterLocation(SceneLocationId.LOC_CHEST, false, null);
				break;
			case TutorialTask.TT_CHEST_PRIZE_1_OPENED:
				changeTutorialTaskToNext(false);
				break;
			case TutorialTask.TT_SHOW_CHEST_HERO_1:
				enterLocation(SceneLocationId.LOC_BRIGADE, false, addTextSplash);
				break;
			case TutorialTask.TT_SHOW_CHEST_HERO_2:
				newHero(BarrackItemId.HERO_TROLL_BOSS);
				break;
			// On arrival in the brigade, moveHero() picks the first owned hero from newHeroes and
			// finds an empty slot for it.
			case TutorialTask.TT_MOVE_CHEST_HERO:
				enterLocation(SceneLocationId.LOC_BRIGADE, false, moveHero);
				break;
			case TutorialTask.TT_CHEST_HERO_MOVED:
				changeTutorialTaskToNoTask();
				break;

			case TutorialTask.TT_GIRL_TALK_ARENA_OFFLINE:
				enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
				break;
			case TutorialTask.TT_ARENA_OFFLINE:
				arenaOfflineTutorial();
				break;
			case TutorialTask.TT_ARENA_OFFLINE_DONE:
				changeTutorialTaskToNoTask();
				break;

			case TutorialTask.TT_GIRL_TALK_BOSSES:
				enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
				break;
			case TutorialTask.TT_BOSSES:
				bossesTutorial();
				break;
			case TutorialTask.TT_BOSSES_DONE:
				changeTutorialTaskToNoTask();
				break;

			case TutorialTask.TT_GIRL_TALK_CRUSADE:
				enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
				break;
			case TutorialTask.TT_CRUSADE:
				crusadeTutorial();
				break;
			case TutorialTask.TT_CRUSADE_DONE:
				changeTutorialTaskToNoTask();
				break;

			// Reached after any changeTutorialTaskToNoTask request; releases every tutorial
			// restriction.
			case TutorialTask.TT_NO_TASK:
				tutorialFreeBehaviour();
				break;


			default:
				break;
		}
	}

	#region story_sequence
	/// <summary>
	/// Index of the story page shown last. -1 means the story has not started, or onReconnect has
	/// reset it.
	/// </summary>
	int story_text_id = -1;

	/// <summary>
	/// Each call shows the next page, and every page passes this method as its callback, so closing
	/// a page opens the next. Trace: the first call sees -1, turns the background on and shows page
	/// 0. The fifth call reaches 4, turns the background off and shows the TT_APPEAR_USER_BRIGADE
	/// splash, which requests the next task. Calls past 4 do nothing.
	/// </summary>
	void showBaseStory() {
		if (story_text_id < 0) {
			Managers.tutorialPanel().setBackgroundTalk(true);
		}
		story_text_id++;
		switch (story_text_id) {
			// 0
			case 0:
				addTalk("TT_STORY_0",
					AnchorType.UpperLeft,
					TextAnchor.UpperLeft,
					new Vector2(70f, 70f),
					showBaseStory
				);
				break;
			// 1
			case 1:
				addTalk("TT_STORY_1",
					AnchorType.MiddleCenter,
					TextAnchor.MiddleCenter,
					new Vector2(0, 0),
					showBaseStory
				);
				break;
			// 2
			case 2:
				addTalk("TT_STORY_2",
					AnchorType.MiddleRight,
					TextAnchor.UpperLeft,
					new Vector2(-800f, 60f),
					showBaseStory
				);
				break;
			// 3
			case 3:
				addTalk("TT_STORY_3",
					AnchorType.MiddleCenter,
					TextAnchor.MiddleCenter,
					new Vector2(0, 0),
					showBaseStory
				);
				break;
			// 4
			case 4:
				Managers.tutorialPanel().setBackgroundTalk(false);
                addTextSplash();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// The talk is opened from a coroutine on this component, so if it has not run yet,
	/// StopAllCoroutines in onReconnect cancels it.
	/// </summary>
	void addTalk(string name_field, AnchorType text_anchor, TextAnchor text_pivot, Vector2 text_pos, Action callback) {
		StartCoroutine(TweenUI.waitAndDo(0f,
			() => {
				Managers.tutorialPanel().initPanelTalk(name_field, text_anchor, text_pivot, text_pos, callback);
			},
			1
		));
	}
	#endregion


	/// <summary>
	/// Blocks camera movement, then picks the text key and speaker from cur_task. The callback
	/// decides what follows: most talks advance. Warmaster talks 7 and 8 start the scripted mission
	/// battle, talks 9 and 10 start the free battle, and Pugna talk 3 leads to a splash. Pugna talk
	/// 3 is the only talk with in_center true, and only the Pugna and Skeleton talks pass
	/// talk_viewer false.
	/// </summary>
	void addTextTask() {
		Managers.mainCameraManager().setBlockMove(true, true);
		switch (cur_task) {
			case TutorialTask.TT_ZEUS_TALK:
				addTalk("TUTORIAL_TASK_ZEUS_TALK",
					BarrackItemId.HERO_ZEVS,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_1:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_1",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_PUGNA_TALK_2:
				addTalk("TUTORIAL_TASK_PUGNA_TALK_2",
					BarrackItemId.HERO_PUGNA,
					false,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_3:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_3",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_PUGNA_TALK_3:
				addTalk("TUTORIAL_TASK_PUGNA_TALK_3",
					BarrackItemId.HERO_PUGNA,
					false,
					true,
					addTextSplash
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_4:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_4",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_PUGNA_TALK_4:
				addTalk("TUTORIAL_TASK_PUGNA_TALK_4",
					BarrackItemId.HERO_PUGNA,
					false,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_5:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_5",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_6:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_6",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_1:
				addTalk("TUTORIAL_TASK_GIRL_TALK_1",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_6_1:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_6_1",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_1_1:
				addTalk("TUTORIAL_TASK_GIRL_TALK_1_1",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_1:
				addTalk("TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_1",
					BarrackItemId.HERO_LIFESTEALER_GIRL,
					true,
					false,
					changeTutorialTaskToNext
				);
				// Battle skills stay hidden from this talk until TT_LIFESTEALER_GIRL_TALK_2 turns
				// them back on.
				Managers.battlePanel().skills.needShowSkills	= false;
				break;
			case TutorialTask.TT_SKELETON_TALK_1:
				addTalk("TUTORIAL_TASK_SKELETON_TALK_1",
					BarrackItemId.HERO_SKELETON,
					false,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_7:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_7",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					startMissionBattle
				);
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_2:
				addTalk("TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_2",
					BarrackItemId.HERO_LIFESTEALER_GIRL,
					true,
					false,
					changeTutorialTaskToNext
				);
				Managers.battlePanel().skills.needShowSkills	= true;
				break;
			case TutorialTask.TT_WARMASTER_TALK_8:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_8",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					startMissionBattle
				);
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_3:
				addTalk("TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_3",
					BarrackItemId.HERO_LIFESTEALER_GIRL,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_9:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_9",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					startFreeMissionBattle
				);
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_TALK_4:
				addTalk("TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_4",
					BarrackItemId.HERO_LIFESTEALER_GIRL,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_10:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_10",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					startFreeMissionBattle
				);
				break;
			case TutorialTask.TT_GIRL_TALK_2:
				addTalk("TUTORIAL_TASK_GIRL_TALK_2",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_11:
				addTalk("TUTORIAL_TASK_WARMASTER_TALK_11",
					BarrackItemId.HERO_WAR_MASTER,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			// TT_ENTER_MISSION_11 reuses the lifestealer talk 6 text key.
			case TutorialTask.TT_ENTER_MISSION_11:
				addTalk("TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_6",
					BarrackItemId.HERO_LIFESTEALER_GIRL,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_3:
				addTalk("TUTORIAL_TASK_GIRL_TALK_3",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_4:
				addTalk("TUTORIAL_TASK_GIRL_TALK_4",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_5:
				addTalk("TUTORIAL_TASK_GIRL_TALK_5",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_6:
				addTalk("TUTORIAL_TASK_GIRL_TALK_6",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_7:
				addTalk("TUTORIAL_TASK_GIRL_TALK_WORKSHOP",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_INC_ITEM_LVL:
				addTalk("TUTORIAL_TASK_GIRL_TALK_INC_ITEM_LVL",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_8:
				addTalk("TUTORIAL_TASK_GIRL_TALK_ARENA_1X1",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_COMPLEX_ITEM:
				addTalk("TUTORIAL_TASK_GIRL_TALK_COMPLEX_ITEM",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_ARENA_OFFLINE:
				addTalk("TUTORIAL_TASK_GIRL_TALK_ARENA_OFFLINE",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_BOSSES:
				addTalk("TUTORIAL_TASK_GIRL_TALK_BOSSES",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_GIRL_TALK_CRUSADE:
				addTalk("TUTORIAL_TASK_GIRL_TALK_CRUSADE",
					BarrackItemId.HERO_LINA,
					true,
					false,
					changeTutorialTaskToNext
				);
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Opens a hero talk on the tutorial panel, passing the key together with typeof(TutorialS),
	/// the speaker and the placement flags.
	/// </summary>
	void addTalk(string name_field, BarrackItemId barrack_item_id, bool talk_viewer, bool in_center, Action callback) {
		Managers.tutorialPanel().initPanelTalk(name_field,
			typeof(TutorialS),
			barrack_item_id,
			talk_viewer,
			in_center,
			callback
		);
	}

	/// <summary>
	/// While the GUI is blocked by loading, the method subscribes itself to loadingComplete and
	/// returns. On the real run it first unsubscribes, so the deferred call fires once. It then
	/// blocks camera taps and movement and hides main-menu captions, which tutorialFreeBehaviour
	/// restores, and picks the splash from cur_task.
	/// </summary>
	void addTextSplash() {
		if (Managers.blockedGUI().isBlockedLoading) {
			UIEventManager.loadingComplete += addTextSplash;
			return;
		}
		UIEventManager.loadingComplete -= addTextSplash;
		Managers.mainCameraManager().setBlockTap(true);
		Managers.mainCameraManager().setBlockMove(true, true);
		SkyViewEventManager.onMainMenuCaptionsEnable(false);
		switch (cur_task) {
			case TutorialTask.TT_APPEAR_USER_BRIGADE:
				addSplash(TutorialS.TUTORIAL_SPLASH_0,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_PUGNA_TALK_3:
				addSplash(TutorialS.TUTORIAL_SPLASH_1,
					changeTutorialTaskToNext
				);
				// Alongside this splash, the battle UI, current unit and all fight bars are
				// switched on so the battle can continue after it closes.
				Managers.battlePanel().setActiveBattleStateContent(true);
				Managers.battlePanel().initCurUnit();
				Managers.heroesBattleController().tutorial().showAllFightBar(true);
				break;
			case TutorialTask.TT_LINA_USE_SKILL_1:
				addSplash(TutorialS.TUTORIAL_TASK_LINA_USE_SKILL_1,
					() => {
						useSkill(SkillItemId.SKI_LINA_SKILL_2);
					}
				);
				Managers.battlePanel().setActiveAllContent(true, false, false);
				Managers.battlePanel().initCurUnit();
				break;
			case TutorialTask.TT_LINA_FIGHT_1:
				addSplash(TutorialS.TUTORIAL_TASK_LINA_FIGHT_1,
					() => {
						useFight(BarrackItemId.HERO_LINA);
					}
				);
				break;

			case TutorialTask.TT_SHOW_MAIN_CITY:
				addSplash(TutorialS.TUTORIAL_TASK_SHOW_MAIN_CITY,
					changeTutorialTaskToNext
				);
				break;
			case TutorialTask.TT_ENTER_BARRACKS_1:
				addSplash(TutorialS.TUTORIAL_SPLASH_BRIGADE,
					changeTutorialTaskToNext
				);
				break;

			case TutorialTask.TT_ENTER_MISSION_MAP_0_1:
				addSplash(TutorialS.TUTORIAL_SPLASH_MISSION_1,
					changeTutorialTaskToNext
				);
				break;
			// Example: TT_ENTER_MISSION_2 in the main menu calls startMission(2, true, true),
			// which lands here. Closing the splash calls startMission(2, false, true), which
			// routes to the battle without showing the splash again.
			case TutorialTask.TT_ENTER_MISSION_2:
				addSplash(string.Format(
					TutorialS.TUTORIAL_SPLASH_MISSION_NN,
					2),
					() => {
						startMission(2, false, true);
					}
				);
				break;
			case TutorialTask.TT_ENTER_MISSION_3:
				addSplash(string.Format(
					TutorialS.TUTORIAL_SPLASH_MISSION_NN,
					3),
					() => {
						startMission(3, false, true);
					}
				);
				break;
			case TutorialTask.TT_ENTER_MISSION_4:
				addSplash(string.Format(
					TutorialS.TUTORIAL_SPLASH_MISSION_NN,
					4),
					() => {
						startMission(4, false, true);
					}
				);
				break;
			case TutorialTask.TT_ENTER_BATTLE:
				addSplash(TutorialS.TUTORIAL_TASK_ENTER_BATTLE,
					() => {
						startMission(4, false, true);
					}
				);
				break;
			case TutorialTask.TT_GIRL_TALK_2:
				addSplash(TutorialS.TUTORIAL_SPLASH_2,
					addTextTask
				);
				break;
			case TutorialTask.TT_WARMASTER_TALK_11:
				addSplash(string.Format(
					TutorialS.TUTORIAL_SPLASH_MISSION_NN,
					5),
					() => {
						enterLocation(SceneLocationId.LOC_MISSIONS, false, addTextTask);
					}
				);
				break;
			// The last base splash hands over to endBaseTutorial instead of advancing.
			case TutorialTask.TT_BASE_FINISHED:
				addSplash(TutorialS.TUTORIAL_TASK_END,
					endBaseTutorial
				);
				break;

			case TutorialTask.TT_ENTER_MISSION_11:
				addSplash(TutorialS.TUTORIAL_SPLASH_SKELETON,
					() => {
						upPanel(FastMenuBtn.BTN_BRIGADE, addTextTask);
					}
				);
				break;

			case TutorialTask.TT_GIRL_TALK_3:
				addSplash(TutorialS.TUTORIAL_SPLASH_3,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_4:
				addSplash(TutorialS.TUTORIAL_SPLASH_4,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_5:
				addSplash(TutorialS.TUTORIAL_SPLASH_5,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_7:
				addSplash(TutorialS.TUTORIAL_SPLASH_WORKSHOP,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_INC_ITEM_LVL:
				addSplash(TutorialS.TUTORIAL_SPLASH_INC_ITEM_LVL,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_8:
				addSplash(TutorialS.TUTORIAL_SPLASH_ARENA_1X1,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_COMPLEX_ITEM:
				addSplash(TutorialS.TUTORIAL_SPLASH_COMPLEX_ITEM,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_CHEST_PRIZE:
				addSplash(TutorialS.TUTORIAL_SPLASH_PRIZE_CHEST,
					changeTutorialTaskToNext
				);
				break;
			// After this splash the player is routed to the brigade, and newHero() chooses which
			// owned hero to present.
			case TutorialTask.TT_SHOW_CHEST_HERO_1:
				addSplash(TutorialS.TUTORIAL_SPLASH_NEW_HEROES,
					() => {
						enterLocation(SceneLocationId.LOC_BRIGADE, false, newHero);
					}
				);
				break;
			case TutorialTask.TT_GIRL_TALK_ARENA_OFFLINE:
				addSplash(TutorialS.TUTORIAL_SPLASH_ARENA_OFFLINE,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_BOSSES:
				addSplash(TutorialS.TUTORIAL_SPLASH_BOSSES,
					addTextTask
				);
				break;
			case TutorialTask.TT_GIRL_TALK_CRUSADE:
				addSplash(TutorialS.TUTORIAL_SPLASH_CRUSADE,
					addTextTask
				);
				break;

			default:
				break;
		}
	}

	void addSplash(string msg_splash, Action after_splash) {
		Managers.tutorialPanel().initPanelSplash(msg_splash, after_splash);
	}

	/// <summary>
	/// With show_splash set and the main menu shown, the splash for cur_task is displayed instead
	/// of routing. That splash's callback must call back with show_splash false. Otherwise the
	/// player is routed with no hero and no mission; callback may be null, as the chest steps pass.
	/// </summary>
	void enterLocation(SceneLocationId location, bool show_splash, Action callback) {
		if (show_splash && Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMENU)) {
			addTextSplash();
			return;
		}
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(location, BarrackItemId.NO_HERO_ID, null, callback));
	}

	/// <summary>
	/// Routes to the current location if it has fast-menu buttons, otherwise to the main menu, so
	/// the upper panel is reachable when the callback runs.
	/// </summary>
	void findUpPanel(Action callback) {
		SceneLocationId _loc	= Managers.scnManager().view_location;
		if (!Managers.scnManager().hasFastBtnInLocation(_loc)) {
			_loc = SceneLocationId.LOC_MAINMENU;
		}
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(_loc, BarrackItemId.NO_HERO_ID, null, callback));
	}

	/// <summary>
	/// By default the button click advances to the next task; with go_to_no_task it ends at no task
	/// instead.
	/// </summary>
	void upPanel(FastMenuBtn fast_menu_btn, bool go_to_no_task) {
		Action _callback	= () => {
			changeTutorialTaskToNext();
		};
		if (go_to_no_task) {
			_callback	= changeTutorialTaskToNoTask;
		}
		upPanel(fast_menu_btn, _callback);
	}

	/// <summary>
	/// Points the tutorial finger at the given upper-panel button and runs callback when it is
	/// clicked.
	/// </summary>
	void upPanel(FastMenuBtn fast_menu_btn, Action callback) {
		Managers.upPanel().tutorial().helperClickBtn(fast_menu_btn, callback, FingerId.TUTORIAL);
	}

	/// <summary>
	/// Deferred while loading, like addTextSplash. The deferral subscribes the parameterless
	/// overload. If the award's task was already taken, a hero-award dialog with one health elixir
	/// for the lifestealer hero is shown. Otherwise the new-awards dialog lists just this one
	/// award.
	/// </summary>
	void addDlgNewAward(AwardId award_id, byte award_level) {
		if (Managers.blockedGUI().isBlockedLoading) {
			UIEventManager.loadingComplete += addDlgNewAward;
			return;
		}
		if (GlobalCache.p_viewer.awards_info.wasTaskTaken(award_id, award_level)) {
			TaskAwardShopItem _task_award_shop_item	= AwardBaseUIFactory.getTaskAwardShopItem(ShopItemId.SI_ELIXIR_HEALTH, 1, BarrackItemId.HERO_LIFESTEALER_GIRL);
			Managers.dlgManager().addDlgAwardToHero(award_id, award_level, _task_award_shop_item);
		} else {
			List<AwardIdAndLevel> _awards_id_and_level	= new List<AwardIdAndLevel>();
			_awards_id_and_level.Add(new AwardIdAndLevel(award_id, award_level));
			Managers.dlgManager().addNewAwards(_awards_id_and_level);
		}
	}

	/// <summary>
	/// Parameterless form usable as a loadingComplete handler. It unsubscribes itself first, then
	/// shows the win-count award at level 1.
	/// </summary>
	void addDlgNewAward() {
		UIEventManager.loadingComplete -= addDlgNewAward;
		addDlgNewAward(AwardId.WINS_COUNT, 1);
	}

	/// <summary>
	/// Advances only once DlgNewAwards is no longer open; while it is open this does nothing.
	/// </summary>
	public void checkDlgNewAwardClosed() {
		if (!Managers.dlgManager().isDlgOpen(typeof(DlgNewAwards))) {
			changeTutorialTaskToNext();
		}
	}

	/// <summary>
	/// If the stored task is still TT_GET_WINS_COUNT_AWARD, this jumps straight to
	/// TT_ENTER_MISSION_3, skipping TT_WINS_COUNT_AWARD_GOT. If it is TT_WINS_COUNT_AWARD_GOT, it
	/// advances normally. Any other task is left alone.
	/// </summary>
	public void checkCloseDlgShopItemAward() {
		if (nowThisTutorialTask(TutorialTask.TT_GET_WINS_COUNT_AWARD)) {
			MainModel.changeTutorialTask(TutorialTask.TT_ENTER_MISSION_3);
		} else
			if (nowThisTutorialTask(TutorialTask.TT_WINS_COUNT_AWARD_GOT)) {
				Managers.tutorialManager().changeTutorialTaskToNext();
			}
	}

	/// <summary>
	/// Same splash-first rule as enterLocation. The mission id is built with 0 as its first part
	/// and mission_idx as its second. On arrival in the battle location, the overload below runs.
	/// </summary>
	void startMission(byte mission_idx, bool show_splash, bool to_battle) {
		if (show_splash && Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMENU)) {
			addTextSplash();
			return;
		}
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(
			SceneLocationId.LOC_BATTLE,
			BarrackItemId.NO_HERO_ID,
			new MissionId((byte)0, mission_idx),
			() => {
				startMission(to_battle);
			}
		));
	}

	/// <summary>
	/// For a battle, it enables the battle panel, marks talking and waits for loadingComplete
	/// before advancing with a blocked panel. Otherwise it advances without blocking.
	/// </summary>
	void startMission(bool to_battle) {
		if (to_battle) {
			Managers.battlePanel().setActiveAllContent(true, false, false);
			HeroesBattlePlatform.selected_talking	= true;
			UIEventManager.loadingComplete += loadingComplete;
		}
		changeTutorialTaskToNext(to_battle);
	}

	/// <summary>
	/// Closes every dialog first. If TT_MISSION_5_FINISHED arrives while the main menu is already
	/// shown, the battle is over, so it just advances. Otherwise it hides the battle helpers, shows
	/// the fight bars and lets the battle panel wait for the exit using the given flags.
	/// </summary>
	void finishMission(bool is_help_mode, bool go_to_next_task, bool go_to_no_task) {
		stateBtnSetting();
		Managers.dlgManager().CloseAllDlg();
		if (Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMENU) &&
			nowThisTutorialTask(TutorialTask.TT_MISSION_5_FINISHED)
		) {
			changeTutorialTaskToNext();
			return;
		}
		Managers.heroesBattleController().tutorial().showHelperBattles	= false;
		Managers.heroesBattleController().tutorial().showAllFightBar(true);
		Managers.battlePanel().tutorial().waitForExitBattle(is_help_mode, go_to_next_task, go_to_no_task);
	}

	/// <summary>
	/// Returns the first owned hero in the fixed order samurai, palladin, axe. For example, a
	/// player with axe and palladin gets palladin. Returns NO_HERO_ID if none is owned.
	/// </summary>
	BarrackItemId newHeroes() {
		List<BarrackItemId> heroes_list	= new List<BarrackItemId>();
		heroes_list.Add(BarrackItemId.HERO_SAMURAI);
		heroes_list.Add(BarrackItemId.HERO_PALLADIN);
		heroes_list.Add(BarrackItemId.HERO_AXE);
		foreach (BarrackItemId item in heroes_list) {
			if (GlobalCache.p_viewer.findUnitByBarrackId(item) != null) {
				return item;
			}
		}
		return BarrackItemId.NO_HERO_ID;
	}

	/// <summary>
	/// With no qualifying hero, the step is dropped to no task.
	/// </summary>
	void newHero() {
		BarrackItemId _barrack_item_id	= newHeroes();
		if (_barrack_item_id == BarrackItemId.NO_HERO_ID) {
			changeTutorialTaskToNoTask();
			return;
		}
		newHero(_barrack_item_id);
	}

	/// <summary>
	/// Outside the brigade scene, it routes there and calls itself again on arrival, so the
	/// presentation below always runs in the brigade.
	/// </summary>
	void newHero(BarrackItemId barrack_item_id) {
		if (!Managers.scnManager().checkScene(SceneLocationId.LOC_BRIGADE)) {
			enterLocation(SceneLocationId.LOC_BRIGADE, false, () => {
				newHero(barrack_item_id);
			});
			return;
		}
		Managers.scnManager().forciblySetUpMenuVisible(false);
		Managers.brigadePanel().tutorial().helperNewHero();
		Managers.brigadePanel().new_hero_ui.setNewHero(barrack_item_id);
	}
	/// <summary>
	/// Routes to the brigade with this hero selected, then shows the call-unit helper.
	/// </summary>
	void callHero(BarrackItemId barrack_item_id) {
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_BRIGADE, barrack_item_id, null,
			Managers.brigadePanel().tutorial().showHelperCallUnitHero
		));
	}

	/// <summary>
	/// Chooses the hero like newHero and starts the search for an empty slot at POS_N1.
	/// </summary>
	void moveHero() {
		BarrackItemId _barrack_item_id	= newHeroes();
		if (_barrack_item_id == BarrackItemId.NO_HERO_ID) {
			changeTutorialTaskToNoTask();
			return;
		}
		moveHero(_barrack_item_id, UnitsModel.getEmptyUnitPos(UnitPos.POS_N1));
	}
	/// <summary>
	/// The requested slot is first resolved to an empty one. A POS_RESERVE result drops the step to
	/// no task. The lambda captures unit_pos after reassignment, so the helper uses the resolved
	/// slot.
	/// </summary>
	void moveHero(BarrackItemId barrack_item_id, UnitPos unit_pos) {
		unit_pos = UnitsModel.getEmptyUnitPos(unit_pos);
		if (unit_pos == UnitPos.POS_RESERVE) {
			changeTutorialTaskToNoTask();
			return;
		}
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_BRIGADE, barrack_item_id, null,
			() => {
				Managers.brigadePanel().tutorial().showHelperMoveUnitHero(unit_pos);
			}
		));
	}

	void heroInfoWaitForClose(bool go_to_no_task, bool help_runes_or_skills, bool block_btn_close) {
		Managers.charEditPanel().tutorial().waitForClose(go_to_no_task, help_runes_or_skills, block_btn_close);
	}

	/// <summary>
	/// Clears leftover hero-info helpers. If any rune can be inserted, it routes to missions and
	/// shows the talk; otherwise it skips to no task.
	/// </summary>
	void checkRuneTutorial() {
		Managers.charEditPanel().tutorial().removeHeroInfoTutorials();
		if (HelpManagerCommon.canInsertAnyRune()) {
			enterLocation(SceneLocationId.LOC_MISSIONS, false, addTextTask);
		} else {
			changeTutorialTaskToNoTask();
		}
	}

	/// <summary>
	/// Arms the rune part for the put-on step, then routes to hero info for the unit
	/// HelpManagerCommon reports as able to take a rune.
	/// </summary>
	public void runeTutorial() {
		Managers.charEditPanel().runes_part.tutorial().tutorialTaskPutOn();
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_HERO_INFO,
			HelpManagerCommon.unitCanInsertAnyRune(),
			null,
			Managers.charEditPanel().tutorial().showHelperRunes));
	}

	/// <summary>
	/// Same pattern as checkRuneTutorial, for skill upgrades, but the talk is preceded by a splash
	/// in the main menu.
	/// </summary>
	void checkSkillTutorial() {
		Managers.charEditPanel().tutorial().removeHeroInfoTutorials();
		if (HelpManagerCommon.canUpAnySkill()) {
			enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
		} else {
			changeTutorialTaskToNoTask();
		}
	}

	/// <summary>
	/// If the requested hero has no skill to raise, any unit that has one is used instead.
	/// </summary>
	void skillTutorial(BarrackItemId barrack_item_id) {
		if (!HelpManagerCommon.canUpAnySkill(barrack_item_id)) {
			barrack_item_id	= HelpManagerCommon.unitCanUpAnySkill();
		}
		Managers.charEditPanel().skills_part.tutorial().tutorialTaskSkillUp();
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_HERO_INFO, barrack_item_id, null,
			Managers.charEditPanel().tutorial().showHelperSkills));
	}

	void checkItemsTutorial(ShopItemId si_req, ShopItemId si_complex) {
		checkItemsTutorial(HelpManagerCommon.canBuyItem(si_req, si_complex));
	}
	void checkItemsTutorial(BarrackItemId barrack_item_id, ShopItemId shop_item_id) {
		checkItemsTutorial(HelpManagerCommon.canBuyItem(barrack_item_id, shop_item_id));
	}
	/// <summary>
	/// Both overloads above reduce to this flag. It continues to the splash and talk only when the
	/// purchase is possible; otherwise it ends at no task.
	/// </summary>
	void checkItemsTutorial(bool can_buy_item) {
		Managers.charEditPanel().tutorial().removeHeroInfoTutorials();
		if (can_buy_item) {
			enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
		} else {
			changeTutorialTaskToNoTask();
		}
	}

	/// <summary>
	/// Candidates are units from allUnitsHasLevel for the combined item's required level. To buy
	/// the combined item, it picks the first candidate holding the part and aborts if none exists,
	/// money or level fail, or the hero already has the result. To buy the part, it takes the war
	/// master if present, else the last candidate. For example, [Lina, Axe] gives Axe. If that hero
	/// already holds the part, it jumps to TT_BUY_COMPLEX_ITEM.
	/// </summary>
	void itemsTutorial(ShopItemId si_req, ShopItemId si_complex, bool buy_complex) {
		short _req_level				= GlobalCache.getShopItem(si_complex).req_level;
		List<UnitHero> _allUnitsHasLevel	= GlobalCache.p_viewer.allUnitsHasLevel(_req_level);
		BarrackItemId barrack_item_id	= BarrackItemId.NO_HERO_ID;
		if (buy_complex) {
			foreach (UnitHero item in _allUnitsHasLevel) {
				if (item.items_holder.containsItem(si_req)) {
					barrack_item_id= item.barrackItemId;
					break;
				}
			}
			if (barrack_item_id == BarrackItemId.NO_HERO_ID) {
				changeTutorialTaskToNoTask();
				return;
			}
			if (!ShopModel.checkMoneyAndLevel(GlobalCache.getShopItem(si_complex), _req_level)) {
				changeTutorialTaskToNoTask();
				return;
			}
			UnitHero _unit	= GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);
			if (_unit.items_holder.containsItem(si_complex)) {
				changeTutorialTaskToNoTask();
				return;
			}
		} else {
			foreach (UnitHero item in _allUnitsHasLevel) {
				barrack_item_id	= item.barrackItemId;
				if (barrack_item_id == BarrackItemId.HERO_WAR_MASTER) {
					break;
				}
			}
			UnitHero _unit	= GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);
			if (_unit.items_holder.containsItem(si_req)) {
				Dbg.logFormat("TutorialManager.itemsTutorial()   unit {0} has req_item", barrack_item_id);
				MainModel.changeTutorialTask(TutorialTask.TT_BUY_COMPLEX_ITEM);
				return;
			}
		}
		itemsTutorial(barrack_item_id, buy_complex ? si_complex : si_req);
	}
	/// <summary>
	/// Arms the inventory for buying this item, routes to hero info for the hero and shows the item
	/// helper.
	/// </summary>
	void itemsTutorial(BarrackItemId barrack_item_id, ShopItemId shop_item_id) {
		Managers.charEditPanel().inventory_char.tutorial().taskBuyItems(shop_item_id);
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_HERO_INFO, barrack_item_id, null,
			Managers.charEditPanel().tutorial().showHelperItems));
	}

	void checkItemsImprove(BarrackItemId barrack_item_id, ShopItemId shop_item_id) {
		Managers.charEditPanel().tutorial().removeHeroInfoTutorials();
		if (HelpManagerCommon.canImproveItem(barrack_item_id, shop_item_id)) {
			enterLocation(SceneLocationId.LOC_MAINMENU, false, addTextSplash);
		} else {
			changeTutorialTaskToNoTask();
		}
	}

	/// <summary>
	/// Same as itemsTutorial but arms the inventory for improving the item.
	/// </summary>
	void itemsImprove(BarrackItemId barrack_item_id, ShopItemId shop_item_id) {
		Managers.charEditPanel().inventory_char.tutorial().taskImproveItems(shop_item_id);
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_HERO_INFO, barrack_item_id, null,
			Managers.charEditPanel().tutorial().showHelperItems));
	}

	/// <summary>
	/// Shared finish of the buy, ring-move, combine and improve steps: turns the item helper off,
	/// removes the inventory tutorial and ends at no task.
	/// </summary>
	void itemsTutorialDone() {
		Managers.charEditPanel().inventory_char.tutorial().showHelperItems	= false;
		Managers.charEditPanel().inventory_char.removeTutorial();
		changeTutorialTaskToNoTask();
	}

	/// <summary>
	/// Routes to the workshop and then shows the helper for this stone type.
	/// </summary>
	void workshopTutorial(StoneType stone_type) {
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_WORKSHOP, BarrackItemId.NO_HERO_ID, null,
			() => {
				Managers.workshopPanel().tutorial().showHelperStone(stone_type);
			}
		));
	}

	/// <summary>
	/// The arena, boss and crusade steps route to their location and call that panel's tutorial
	/// entry on arrival.
	/// </summary>
	void arena1X1Tutorial() {
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_ARENA_1X1, BarrackItemId.NO_HERO_ID, null,
			Managers.arenaPanelUI().tutorial().arena1X1Tutorial
		));
	}

	void arenaOfflineTutorial() {
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_ARENA_OFFLINE, BarrackItemId.NO_HERO_ID, null,
			Managers.arenaPanelUI().tutorial().arenaOfflineTutorial
		));
	}

	void bossesTutorial() {
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_BOSS, BarrackItemId.NO_HERO_ID, null,
			Managers.bossPanel().tutorial().startBossesBattle
		));
	}

	void crusadeTutorial() {
		Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_CRUSADE, BarrackItemId.NO_HERO_ID, null,
			Managers.crusadePanel().tutorial().startCrusadeBattle
		));
	}

	/// <summary>
	/// Selects the last battle platform before arming the ring skill helper.
	/// </summary>
	void useInvictus() {
		HeroesBattlePlatform.setPlatformSelectLast();
		useSkill(SkillItemId.SKI_RING_INVICTUS);
	}
	/// <summary>
	/// Set by useSkill and useFight, read by the animation-end handlers and cleared by
	/// startFreeMissionBattle. When true, the battle is unlocked after the next animation.
	/// </summary>
	bool is_no_blocked	= false;
	void useSkill(SkillItemId skill_id, bool free_battle = false) {
		Managers.heroesBattleController().tutorial().helperUseSkill(skill_id);
		is_no_blocked	= free_battle;
	}
	void useFight(BarrackItemId barrack_item_id, bool free_battle = false) {
		Managers.heroesBattleController().tutorial().helperUseFight(barrack_item_id);
		is_no_blocked	= free_battle;
	}


	/// <summary>
	/// One-shot handler: it removes itself, hides fight bars, battle content and buff parameters.
	/// It then starts the scripted battle only if the stored task is TT_BEGIN.
	/// </summary>
	void loadingComplete() {
		UIEventManager.loadingComplete -= loadingComplete;
		Managers.heroesBattleController().tutorial().showAllFightBar(false);
		Managers.battlePanel().setActiveAllContent(false);
		SkyViewEventManager.onShowBattleBufParams(false);

		if (nowThisTutorialTask(TutorialTask.TT_BEGIN)) {
			tutorialBattleInit();
		}
	}

	/// <summary>
	/// Plays the battle-start sound, blocks the panel and advances after 0.5 seconds through a
	/// coroutine that onReconnect can stop.
	/// </summary>
	public void tutorialBattleInit() {
        Managers.audioManager().playUI(SoundUIId.BATTLE_START_04);
		blockTutorialPanel();
		StartCoroutine(TweenUI.waitAndDo(0.5f,
			changeTutorialTaskToNext
		));
	}

	/// <summary>
	/// For TT_PUGNA_FIGHT, it marks talking instead of selecting the last platform. It then
	/// subscribes to the matching animation-end event before BattleModel makes the current unit
	/// act, so the end of that action advances the tutorial.
	/// </summary>
	void waitForHitAnimationEnded(bool use_skill = false, bool first_skill = true) {
		if (nowThisTutorialTask(TutorialTask.TT_PUGNA_FIGHT)) {
			HeroesBattlePlatform.selected_talking	= true;
		} else {
			HeroesBattlePlatform.setPlatformSelectLast();
		}
		if (use_skill) {
			AnimationControllerBase.onMagAnimationEnded += onMagAnimationEnded;
			BattleModel.tutorialUseCurUnitSkill(first_skill);
		} else {
			AnimationControllerBase.onHitAnimationEnded += onHitAnimationEnded;
			BattleModel.tutorialMakeCurUnitHit();
		}
	}
	/// <summary>
	/// Both animation handlers remove both subscriptions, so whichever fires first advances exactly
	/// once, even when onClickForBattleUnit added both.
	/// </summary>
	void onHitAnimationEnded(bool is_hard	= false) {
		AnimationControllerBase.onMagAnimationEnded -= onMagAnimationEnded;
		AnimationControllerBase.onHitAnimationEnded -= onHitAnimationEnded;

		changeTutorialTaskToNext();
		if (is_no_blocked) {
			startFreeMissionBattle();
		}
	}

	void onMagAnimationEnded() {
		AnimationControllerBase.onMagAnimationEnded -= onMagAnimationEnded;
		AnimationControllerBase.onHitAnimationEnded -= onHitAnimationEnded;

		changeTutorialTaskToNext();
		if (is_no_blocked) {
			startFreeMissionBattle();
		}
	}

	/// <summary>
	/// One-shot: it removes itself, blocks the panel and frees camera taps. It then waits for
	/// whichever of the magic or hit animations ends first.
	/// </summary>
	void onClickForBattleUnit() {
		blockTutorialPanel();
		SkyViewEventManager.setBlockTapCamera(false);
		SkyViewEventManager.onClickForBattleUnit -= onClickForBattleUnit;

		AnimationControllerBase.onMagAnimationEnded += onMagAnimationEnded;
		AnimationControllerBase.onHitAnimationEnded += onHitAnimationEnded;
	}

	/// <summary>
	/// Callback of Warmaster talks 7 and 8: shows fight bars and battle content and advances
	/// without blocking the panel.
	/// </summary>
	void startMissionBattle() {
		Managers.heroesBattleController().tutorial().showAllFightBar(true);
		Managers.battlePanel().setActiveAllContent(true, false, true);
		HeroesBattlePlatform.setPlatformSelectLast();
		changeTutorialTaskToNext(false);
	}

	/// <summary>
	/// The rune check is evaluated at entry, before the possible advance below. It unlocks taps,
	/// resets battle_end and the current unit, then starts the battle helper for rune-showing tasks
	/// and the ordinary fight helper otherwise.
	/// </summary>
	void startFreeMissionBattle() {
		is_no_blocked	= false;
		unblockTutorialPanel();
		bool _is_showing_rune	= nowThisTutorialTask(TutorialTask.TT_USE_MAGIC_ITEM) ||
			nowThisTutorialTask(TutorialTask.TT_LINA_USE_SKILL_2) ||
			nowThisTutorialTask(TutorialTask.TT_LIFESTEALER_GIRL_TALK_5);

		Managers.heroesBattleController().tutorial().showAllFightBar(true);
		Managers.battlePanel().setActiveAllContent(true, false, true);
		SkyViewEventManager.onShowBattleBufParams(true);
		SkyViewEventManager.setBlockTapUnit(false);
		HeroesBattlePlatform.setPlatformSelectLast();
		BattleController.battle_end	= false;
		Managers.battlePanel().initCurUnit();
		// Warmaster talks 9 and 10 use this method as their callback and also need the task to
		// move on.
		if (nowThisTutorialTask(TutorialTask.TT_WARMASTER_TALK_9) ||
			nowThisTutorialTask(TutorialTask.TT_WARMASTER_TALK_10)
		) {
			changeTutorialTaskToNext(false);
		}
		if (_is_showing_rune) {
			Managers.helpManager().initBattleHelper();
		} else {
			Managers.heroesBattleController().tutorial().showHelperBattle();
		}
	}

	/// <summary>
	/// Waits 10% longer than the returned appearance time, for example 2.2 s for 2 s, before
	/// advancing.
	/// </summary>
	void appearEnemyBrigade() {
		float _anim_time	= Managers.heroesBattleController().heroesBattleAppearences().setActiveHeroAppear(false);
		StartCoroutine(TweenUI.waitAndDo(_anim_time * 1.1f,
			changeTutorialTaskToNext
		));
	}

	/// <summary>
	/// Hides the battle UI, plays the disappear animation on every living unit and advances after
	/// one second.
	/// </summary>
	void disappearWarmaster() {
		Managers.battlePanel().setActiveAllContent(false);
		Managers.heroesBattleController().tutorial().showAllFightBar(false);
		BattleUnitsHolder _units	= CurState.cur_battle_processor.units_order;
		for (byte idx = 0; idx < _units.Count; idx++) {
			BattleUnit _battle_unit	= _units[idx];
			if (_battle_unit.isAlive) {
				AnimationControllerBase _acb	= HeroesBattleController.getCharacterAnimController(_battle_unit);
				Managers.heroesBattleController().heroesBattleAppearences().setHeroDisappear(_acb, false);
			}
		}
		StartCoroutine(TweenUI.waitAndDo(1f,
			changeTutorialTaskToNext
		));
	}

	/// <summary>
	/// Switches the view to the main menu, then advances.
	/// </summary>
	void endTutorialBattle() {
		Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU,
			SceneLocationId.LOC_MAINMENU);
		changeTutorialTaskToNext();
	}

	/// <summary>
	/// Called from outside; picks the target slot, team and hint text from the stored task. Attacks
	/// and skills target the enemy team, while the magic item and Lina's second skill target the
	/// viewer's team. Other tasks do nothing.
	/// </summary>
	public void selectBattleUnit() {
		switch (GlobalCache.p_viewer.tutorial_info.cur_tutorial_task) {
			case TutorialTask.TT_LINA_USE_SKILL_1:
				selectBattleUnit(UnitPos.POS_W1, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_USE_SKILL");
				break;
			case TutorialTask.TT_LINA_FIGHT_1:
				selectBattleUnit(UnitPos.POS_W1, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_ZEUS_USE_SKILL:
				selectBattleUnit(UnitPos.POS_W2, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_USE_SKILL");
				break;
			case TutorialTask.TT_ZEUS_FIGHT:
				selectBattleUnit(UnitPos.POS_N1, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_WARMASTER_USE_SKILL_1:
				selectBattleUnit(UnitPos.POS_W2, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_USE_SKILL");
				break;
			case TutorialTask.TT_WARMASTER_FIGHT_1:
				selectBattleUnit(UnitPos.POS_N1, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_WARMASTER_USE_RING_INVICTUS:
				selectBattleUnit(UnitPos.POS_NORTH, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_USE_MAGIC_ITEM");
				break;
			case TutorialTask.TT_WARMASTER_FIGHT_2:
				selectBattleUnit(UnitPos.POS_W3, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_FIGHT_2:
				selectBattleUnit(UnitPos.POS_W3, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_WARMASTER_FIGHT_3:
				selectBattleUnit(UnitPos.POS_NORTH, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_FIGHT_3:
				selectBattleUnit(UnitPos.POS_NORTH, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_WARMASTER_USE_SKILL_2:
				selectBattleUnit(UnitPos.POS_W3, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_USE_SKILL");
				break;
			case TutorialTask.TT_WARMASTER_FIGHT_4:
				selectBattleUnit(UnitPos.POS_N1, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_USE_SKILL_1:
				selectBattleUnit(UnitPos.POS_W1, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_USE_SKILL");
				break;
			case TutorialTask.TT_LIFESTEALER_GIRL_FIGHT_4:
				selectBattleUnit(UnitPos.POS_N1, CurState.cur_battle_base.enemyTeamIdx, "TUTORIAL_TASK_FIGHT_ENEMY");
				break;
			case TutorialTask.TT_USE_MAGIC_ITEM:
				selectBattleUnit(UnitPos.POS_W1, CurState.cur_battle_base.viewerTeamIdx, "TUTORIAL_TASK_USE_MAGIC_ITEM");
				break;
			case TutorialTask.TT_LINA_USE_SKILL_2:
				selectBattleUnit(UnitPos.POS_W1, CurState.cur_battle_base.viewerTeamIdx, "TUTORIAL_TASK_USE_SKILL");
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// Logs an error and returns if no unit stands in that slot. Otherwise it blocks camera taps
	/// but unblocks the target, puts the finger on its hero center and waits for the click through
	/// onClickForBattleUnit.
	/// </summary>
	void selectBattleUnit(UnitPos unit_pos, TeamIdx team_idx, string name_field) {
		AnimationControllerBase _acb_target	= HeroesBattleController.getCharacterAnimController(unit_pos, team_idx);
		if (_acb_target == null) {
			Dbg.logErr("TutorialManager.selectBattleUnit()   acb_target == null");
			return;
		}

		SkyViewEventManager.setBlockTapCamera(true);

		_acb_target.setBlockTap	= false;
		Transform _heroCenter	= _acb_target.battle_platform.heroCenter;
		Managers.tutorialPanel().addTutorialFinger(name_field,
			null,
			_heroCenter,
			TutorialPanel.SIZE_BATTLE_UNIT,
			false,
			false
		);
		SkyViewEventManager.onClickForBattleUnit += onClickForBattleUnit;
	}
}
