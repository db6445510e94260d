/*
 * Drives the scripted story dialogs shown during campaign battles as a chain of StoryTalk steps.
 * showStoryTalk picks a starting step from the map and mission numbers, initStoryManager blocks
 * the camera, panels and battle, and onStoryTalk dispatches the current step. A step can be a talk
 * panel, a boss model appearing or leaving, or a wait on a battle event. Each step's callback
 * either moves on with nextDialog, which adds one to the enum value, or finishes with endDialog,
 * which restores the UI, clears the state and forwards the battle result. Wait steps release the
 * battle through pauseDialog and resume from the static onHitAnimationEnded or onBattleMainResult
 * events, which onReconnect unsubscribes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Deferred talk, appear and disappear steps run as coroutines started on this MonoBehaviour, so in
/// Unity they stop if its GameObject is deactivated or destroyed.
/// </summary>
public class StoryManager : MonoBehaviour
{
	/// <summary>
	/// Id of the battle in which the current chain was started or jumped into. checkBattleId drops
	/// a stored step when a different battle id arrives, so a step left over from one battle is not
	/// resumed in another.
	/// </summary>
	private int battle_id;
	/// <summary>
	/// Map and mission last passed to showStoryTalk. It stays null until the first call; when a
	/// different mission arrives it is replaced, and the counter and story state are reset.
	/// </summary>
	private MissionId mission_id;
	/// <summary>
	/// Number of fresh starts for the current mission. showStoryTalk stops choosing a story once
	/// this passes 3, and both a new mission and onReconnect set it back to 0.
	/// </summary>
	private int show_story_count;
	/// <summary>
	/// Current step of the chain; public so other code can read or set it. ST_NO_TALK means no
	/// story is running: nowStoryTalk tests for it and initStoryManager treats it as nothing to do.
	/// </summary>
	public StoryTalk story_talk;
	/// <summary>
	/// Boss whose death a WAIT_DEAD_BOSS step waits for. bossAnimController looks it up among the
	/// enemy units, and resetStory sets it back to NO_HERO_ID.
	/// </summary>
	private BarrackItemId boss_barrack_item_id;
	/// <summary>
	/// Cache for bossAnimController. resetStory clears it so the next boss is searched for again.
	/// </summary>
	private AnimationControllerBase boss_anim_controller;
	/// <summary>
	/// Last living enemy found by onHitAnimationEnded. showTalk uses it once as the speaker in
	/// place of the step's own id, then sets it back to NO_HERO_ID.
	/// </summary>
	private BarrackItemId last_enemy_barrack_item_id;
	/// <summary>
	/// Battle unit list captured by waitLastEnemy and scanned after each hit animation. It is set
	/// to null once the wait resolves with at most one enemy left.
	/// </summary>
	private BattleUnitsHolder units_order;
	/// <summary>
	/// Set when onBattleMainResult has fired for this chain. onReconnect uses it to tell that the
	/// result already arrived and the story must be reset rather than kept.
	/// </summary>
	private bool on_battle_main_result;
	/// <summary>
	/// Animation controller added to the boss model loaded for a BOSS_APPEAR step. It is null when
	/// no such model is shown; then talkerMode does nothing and disappearBossHero skips its
	/// animation.
	/// </summary>
	private AnimationControllerBase talker_ac;
	
	/// <summary>
	/// Returns the manager to a neutral state after a reconnect. Both event handlers are removed
	/// first so that a stale wait cannot resume the chain. story_talk itself survives unless the
	/// battle result was already received, so a later showStoryTalk in the same battle continues
	/// from the stored step.
	/// </summary>
	public void onReconnect()
	{
		AnimationControllerBase.onHitAnimationEnded -= onHitAnimationEnded;
		ClientEventManagerBattle.onBattleMainResult -= onBattleMainResult;
		// Only an active step has blocking state to undo. Here the talking flag, camera and
		// tutorial panel are released and any boss model is handed back to the loader.
		if(nowStoryTalk)
		{
			HeroesBattlePlatform.selected_talking = false;
			Managers.mainCameraManager().setBlockMove(false, true);
			Managers.tutorialPanel().initPanelMode(TutorialPanelMode.Unblocked);
			resetBossHero();
		}
		// Once the result has arrived, the step, boss id, boss controller cache and result flag
		// are all cleared.
		if(on_battle_main_result)
			resetStory();
		// With the counter at 0, showStoryTalk can start this mission's story up to three more
		// times after the reconnect.
		show_story_count = 0;
	}
	
	/// <summary>
	/// Called with a battle id. If it differs from the one the stored step was started in, the step
	/// is dropped so showStoryTalk picks a fresh story instead of resuming. Only story_talk is
	/// cleared here; the boss fields and flags keep their values.
	/// </summary>
	public void checkBattleId(int battle_id)
	{
		if(this.battle_id != battle_id)
			story_talk = StoryTalk.ST_NO_TALK;
	}
	
	/// <summary>
	/// Puts the battle into story mode: it marks the platforms as talking, blocks camera movement
	/// and the tutorial panel, sets the scene tutorial flag, hides the fight bars and pauses the
	/// battle model. deinitStoryManager undoes these settings.
	/// </summary>
	private void initStoryManager()
	{
		// With no step set nothing changes, which is how showStoryTalk ends up with no effect for
		// missions that have no story.
		if(story_talk == StoryTalk.ST_NO_TALK)
			return;
		
		HeroesBattlePlatform.selected_talking = true;
		Managers.mainCameraManager().setBlockMove(true, true);
		Managers.tutorialPanel().initPanelMode(TutorialPanelMode.Blocked);
		Managers.scnManager().setSceneTutorial(true);
		// During this tutorial task the helper battle hint is switched off while the story runs;
		// deinitStoryManager shows it again through showHelperBattle.
		if(Managers.tutorialManager().nowThisTutorialTask(TutorialTask.TT_LIFESTEALER_GIRL_TALK_5))
			Managers.heroesBattleController().tutorial().showHelperBattles = false;
		Managers.battlePanel().setActiveAllContent(true, false, false);
		Managers.heroesBattleController().tutorial().showAllFightBar(false);
		// The pause is lifted again by deinitStoryManager, but only while the battle has not
		// ended.
		BattleModel.setPause(true);
	}
	
	/// <summary>
	/// Leaves story mode without touching story_talk. It serves both as the pause before a wait
	/// step and as the first part of endDialog.
	/// </summary>
	private void deinitStoryManager()
	{
		HeroesBattlePlatform.selected_talking = false;
		Managers.mainCameraManager().setBlockMove(false, true);
		Managers.tutorialPanel().initPanelMode(TutorialPanelMode.Unblocked);
		
		// The scene tutorial flag set by initStoryManager is cleared only when no tutorial is
		// playing, so a running tutorial keeps it.
		if(!Managers.tutorialManager().playTutorial)
			Managers.scnManager().setSceneTutorial(false);
		
		// While the battle continues, the panel, fight bars and battle model are brought back and
		// setPause(false) is called. Once the battle has ended, only the panel content is switched
		// and setPause(false) is not called.
		if(!BattleController.battle_end)
		{
			if(Managers.tutorialManager().nowThisTutorialTask(TutorialTask.TT_LIFESTEALER_GIRL_TALK_5))
			{
				Managers.battlePanel().setActiveAllContent(true, false, true);
				Managers.scnManager().setSceneTutorial(true);
				Managers.heroesBattleController().tutorial().showHelperBattle();
			}
			else
				Managers.battlePanel().setActiveAllContent(true);
			
			Managers.heroesBattleController().tutorial().showAllFightBar(true);
			BattleModel.setPause(false);
		}
		else
			Managers.battlePanel().setActiveAllContent(true, false, true);
		
		// Platform selection is restored through setPlatformSelectLast after the talking flag has
		// been cleared above.
		HeroesBattlePlatform.setPlatformSelectLast();
	}
	
	/// <summary>
	/// True while any step is set, including wait steps during which the battle runs unblocked.
	/// </summary>
	public bool nowStoryTalk
	{get{return story_talk != StoryTalk.ST_NO_TALK;}}
	
	/// <summary>
	/// Moves to the StoryTalk member whose underlying value is one higher than the current one,
	/// then runs it. Each scene's members must therefore be declared consecutively in playing
	/// order. Inserting or reordering enum members changes which step plays next.
	/// </summary>
	private void nextDialog()
	{
		story_talk = (StoryTalk)((short)story_talk + 1);
		onStoryTalk();
	}
	
	/// <summary>
	/// Public entry that jumps straight to a given step, records the current battle's id for
	/// checkBattleId and runs the step. initStoryManager is not called, so the blocking UI state
	/// stays as it currently is.
	/// </summary>
	public void nextDialog(StoryTalk story_talk)
	{
		this.story_talk = story_talk;
		battle_id = CurState.cur_battle_base.battle_id;
		onStoryTalk();
	}
	
	/// <summary>
	/// A pause only leaves story mode. story_talk keeps the wait step so that resumeDialog can move
	/// past it.
	/// </summary>
	private void pauseDialog()
	{
		deinitStoryManager();
	}
	
	/// <summary>
	/// Re-enters story mode and advances past the wait step that paused the chain, so the step
	/// after the wait plays next.
	/// </summary>
	private void resumeDialog()
	{
		initStoryManager();
		nextDialog();
	}
	
	/// <summary>
	/// Releases the battle and checks the units after each hit animation until the viewer's side is
	/// wiped out or at most one enemy is alive.
	/// </summary>
	private void waitLastEnemy()
	{
		pauseDialog();
		// The list reference is taken from the current battle processor now, and
		// onHitAnimationEnded judges every later hit against it.
		units_order = CurState.cur_battle_processor.units_order;
		AnimationControllerBase.onHitAnimationEnded += onHitAnimationEnded;
	}
	
	/// <summary>
	/// Releases the battle and waits for the battle's main result event, which onBattleMainResult
	/// handles.
	/// </summary>
	private void waitEndBattle()
	{
		pauseDialog();
		ClientEventManagerBattle.onBattleMainResult += onBattleMainResult;
	}
	
	/// <summary>
	/// Records the boss id before waiting so bossAnimController can find it. If the boss is found
	/// among the enemy units, wait_for_dead is set on its controller, and deadBoss clears it when
	/// the chain reaches the boss's last line.
	/// </summary>
	private void waitDeadBoss(BarrackItemId barrack_item_id)
	{
		boss_barrack_item_id = barrack_item_id;
		waitEndBattle();
		if(bossAnimController() != null)
			bossAnimController().wait_for_dead = true;
	}
	
	/// <summary>
	/// Callback for a boss's last line when more lines follow its death.
	/// </summary>
	private void deadBossNext()
	{
		deadBoss(true);
	}
	
	/// <summary>
	/// Callback for a boss's last line that also ends the story.
	/// </summary>
	private void deadBossEnd()
	{
		deadBoss(false);
	}
	
	/// <summary>
	/// Clears wait_for_dead and plays the death animation if the boss controller can still be
	/// found, then continues or ends the chain. The chain moves on even when the boss is not found.
	/// </summary>
	private void deadBoss(bool next_dialog)
	{
		if(bossAnimController() != null)
		{
			bossAnimController().wait_for_dead = false;
			bossAnimController().showDeathAnimation();
		}
		if(next_dialog)
			nextDialog();
		else
			endDialog();
	}
	
	/// <summary>
	/// Finishes the story in a fixed order: leave story mode, clear all story state, then forward
	/// the battle result. By the time the result is handed on, the UI is unblocked and nowStoryTalk
	/// is false.
	/// </summary>
	private void endDialog()
	{
		deinitStoryManager();
		resetStory();
		showBattleMainResult();
	}
	
	/// <summary>
	/// Clears the step, boss id, boss controller cache and result flag. last_enemy_barrack_item_id,
	/// units_order and talker_ac are left as they are.
	/// </summary>
	private void resetStory()
	{
		Dbg.logFormat("StoryManager.resetStory()");
		story_talk = StoryTalk.ST_NO_TALK;
		boss_barrack_item_id = BarrackItemId.NO_HERO_ID;
		boss_anim_controller = null;
		on_battle_main_result = false;
	}
	
	/// <summary>
	/// Returns the enemy controller whose barrack item id equals boss_barrack_item_id. A non-null
	/// cached value is returned without searching; otherwise enemy positions from POS_N1 up to, but
	/// not including, POS_VERY_FRONT are checked in order. Returns null when no position holds that
	/// boss.
	/// </summary>
	private AnimationControllerBase bossAnimController()
	{
		if(boss_anim_controller != null)
			return boss_anim_controller;
		
		// The enemy side is read from CurState.cur_battle_base, so this has to run while the
		// current battle is set there.
		TeamIdx enemy_team_idx = CurState.cur_battle_base.enemyTeamIdx;
		
		for(UnitPos unit_pos = UnitPos.POS_N1; unit_pos < UnitPos.POS_VERY_FRONT; unit_pos++)
		{
			boss_anim_controller = HeroesBattleController.getCharacterAnimController(unit_pos, enemy_team_idx);
			if(boss_anim_controller != null && boss_anim_controller.barrackItemId == boss_barrack_item_id)
				return boss_anim_controller;
		}
		
		return null;
	}
	
	/// <summary>
	/// Hands control to BattleController.onBattleMainResult only when the battle has ended or a
	/// result is stored; otherwise nothing happens here.
	/// </summary>
	private void showBattleMainResult()
	{
		if(BattleController.battle_end || CurState.battle_result != null) //после endDialog может не успеть прийти onBattleMainResult
			Managers.battleController().onBattleMainResult();
	}
	
	/// <summary>
	/// Callback for two talk steps that hand over to the battle panel's own help talk. Each of
	/// these steps maps to its help task, and any other step simply ends the story. Once the help
	/// has been shown two or more times, the task is cleared and the story ends normally; otherwise
	/// the fight bars and panel come back and the panel's talk is shown.
	/// </summary>
	private void battleHelper()
	{
		switch(story_talk)
		{
			case StoryTalk.MAP0_M10_LINA_0:
				Managers.helpManager().setHelpTask(HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_0);
				break;
			case StoryTalk.MAP0_M19_WARMASTER_0:
				Managers.helpManager().setHelpTask(HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_1);
				break;
			default:
				endDialog();
				return;
		}
		// Counts 0 and 1 still show the help; a count of 2 or more skips it.
		if(Managers.helpManager().help_battle_show_ava_showed_count >= 2)
		{
			Managers.helpManager().setHelpTask(HelpManager.HelpTask.HELP_TASK_NONE);
			endDialog();
			return;
		}
		Managers.heroesBattleController().tutorial().showAllFightBar(true);
		Managers.battlePanel().setActiveAllContent(true);
		// In the deferred action story_talk becomes ST_NO_TALK directly, without endDialog.
		// nowStoryTalk turns false, and on this path neither deinitStoryManager nor
		// showBattleMainResult runs.
		StartCoroutine(TweenUI.waitAndDo(0f, () =>
		{
			Managers.battlePanel().tutorial().showTalk();
			story_talk = StoryTalk.ST_NO_TALK;
		}, 1));
	}
	
	/// <summary>
	/// Runs once per wait because the handler unsubscribes itself first. If the viewer's team won,
	/// the chain resumes with the step after the wait; otherwise endDialog ends the story and
	/// forwards the result.
	/// </summary>
	private void onBattleMainResult()
	{
		ClientEventManagerBattle.onBattleMainResult -= onBattleMainResult;
		// Lets onReconnect see that the result already came in for this chain.
		on_battle_main_result = true;
		
		// CurState.battle_result is read here, so it must already be set when the event fires.
		if(BattleModel.isInViewerTeam(CurState.battle_result.team_won))
			resumeDialog();
		else
			endDialog();
	}
	
	/// <summary>
	/// Recounts living units after each hit animation: viewer units on one side, all others as
	/// enemies. Example: one living viewer unit, one living enemy and one dead enemy give counts of
	/// 1 and 1, so the chain resumes and that enemy speaks the next line.
	/// </summary>
	private void onHitAnimationEnded(bool is_hard)
	{
		int viewer_team_count = 0;
		int enemy_team_count = 0;
		// With no unit list both counts stay 0, so the first branch below ends the story.
		if(units_order != null)
			for(byte i = 0; i < units_order.Count; i++)
			{
				BattleUnit battle_unit = units_order[i];
				if(battle_unit.isAlive)
				{
					if(BattleModel.isInViewerTeam(battle_unit.teamIdx))
						viewer_team_count++;
					else
					{
						// This is overwritten for each living enemy, so with several enemies it
						// ends up holding the last one in list order.
						last_enemy_barrack_item_id = battle_unit.barrackItemId;
						enemy_team_count++;
					}
				}
			}
		
		// No living viewer units: the story ends at once, and the stored enemy id is cleared so it
		// is not used as the next speaker.
		if(viewer_team_count < 1)
		{
			AnimationControllerBase.onHitAnimationEnded -= onHitAnimationEnded;
			last_enemy_barrack_item_id = BarrackItemId.NO_HERO_ID;
			endDialog();
		}
		else if(enemy_team_count <= 1)
		{
			// At most one enemy is alive, or none: the handler unsubscribes, the chain resumes,
			// and the list is dropped afterwards.
			AnimationControllerBase.onHitAnimationEnded -= onHitAnimationEnded;
			resumeDialog();
			units_order = null;
		}
	}
	
	#region 3Dchar FOR BOSS
	/// <summary>
	/// Asks the loader to place the boss model at the boss battle position. The id travels in an
	/// options list that comes back to processing3DChar, and the chain waits until that callback
	/// runs.
	/// </summary>
	private void loadBossHero(BarrackItemId barrack_item_id)
	{
		List<object> options = new List<object>();
		options.Add(barrack_item_id);
		Managers.loaderManager().setHero((BarrackItemId)(options[0]), Managers.heroesBattleController().bossBattlePos, null, processing3DChar, options);
	}
	
	/// <summary>
	/// Loader callback. options[0] is the id added by loadBossHero, and options[1] must be the
	/// loaded GameObject, so the loader has to append the object before calling back. The next step
	/// runs after twice the time returned by the appear call; for example, a return value of 0.4
	/// gives 0.8 seconds.
	/// </summary>
	private void processing3DChar(List<object> options)
	{
		// The controller added here is kept in talker_ac. talkerMode, disappearBossHero and
		// resetBossHero all work through it.
		talker_ac = AnimControllerFactory.addStateBehaviour((GameObject)options[1], (BarrackItemId)options[0]);
		float disappear_time = Managers.heroesBattleController().heroesBattleAppearences().setActiveHeroAppear(talker_ac);
		StartCoroutine(TweenUI.waitAndDo(disappear_time * 2f, nextDialog));
	}
	
	/// <summary>
	/// Plays the boss's disappear animation, then continues or ends the chain. Two timers run from
	/// the returned time d: the model goes back to the loader at d + 1 seconds and the chain moves
	/// on at 2 × d. For d = 0.5 the chain moves on at 1.0 s and the model goes at 1.5 s; for d = 2
	/// the model goes at 3 s and the chain moves on at 4 s.
	/// </summary>
	private void disappearBossHero(bool next_dialog)
	{
		// With no boss model loaded there is nothing to animate, so the chain moves on at once.
		if(talker_ac == null)
		{
			disappearedBossHero(next_dialog);
			return;
		}
		float disappear_time = Managers.heroesBattleController().heroesBattleAppearences().setHeroDisappear(talker_ac, true);
		float reset_hero_time = disappear_time + 1f;
		StartCoroutine(TweenUI.waitAndDo(reset_hero_time, resetBossHero));
		StartCoroutine(TweenUI.waitAndDo(disappear_time * 2f, () =>
		{
			disappearedBossHero(next_dialog);
		}));
	}
	
	/// <summary>
	/// Gives the model's GameObject back to the loader and destroys the controller component added
	/// in processing3DChar. A second call does nothing because talker_ac has been cleared;
	/// onReconnect relies on this too.
	/// </summary>
	private void resetBossHero()
	{
		if(talker_ac != null)
		{
			Managers.loaderManager().resetHero(talker_ac.characterAnimCoef.cur_transform.gameObject);
			Destroy(talker_ac);
			talker_ac = null;
		}
	}
	
	/// <summary>
	/// Shared end of disappearBossHero for both the immediate path and the timed path.
	/// </summary>
	private void disappearedBossHero(bool next_dialog)
	{
		if(next_dialog)
			nextDialog();
		else
			endDialog();
	}
	#endregion
	
	/// <summary>
	/// Entry point when a battle of the given mission is shown. A stored step is resumed at once
	/// without counting. Otherwise the mission is compared with the last one and a starting step is
	/// looked up by map and mission number.
	/// </summary>
	public void showStoryTalk(MissionId mission_idx)
	{
		// The battle id is refreshed on every call, before either path, so checkBattleId compares
		// against the battle shown now.
		battle_id = CurState.cur_battle_base.battle_id;
		
		if(story_talk != StoryTalk.ST_NO_TALK)
		{
			initStoryManager();
			onStoryTalk();
			return;
		}
		
		// The first call only stores the mission, so the comparison below matches and the counter
		// is not reset.
		if(mission_id == null)
			mission_id = new MissionId(mission_idx.map_id, mission_idx.mission_id);
		// A different map or mission starts over with a new stored id, a counter of 0 and cleared
		// story state.
		if(!mission_id.compareMissionId(mission_idx))
		{
			mission_id = new MissionId(mission_idx.map_id, mission_idx.mission_id);
			show_story_count = 0;
			resetStory();
		}
		
		show_story_count++;
		// Only the first three fresh starts per mission choose a story; the fourth and later calls
		// return here.
		if(show_story_count > 3)
			return;
		
		// Maps and missions with no entry leave story_talk at ST_NO_TALK. Most inner switches
		// return early on unlisted missions. Maps 4 and 7, and maps with no case such as map 5,
		// fall through to initStoryManager and onStoryTalk, and both do nothing with that value.
		switch(mission_id.map_id)
		{
			case 0:
				switch(mission_id.mission_id)
				{
					case 5:  story_talk = StoryTalk.MAP0_M5_BOSS_APPEAR; break;
					case 7:  story_talk = StoryTalk.MAP0_M7_LINA_0; break;
					case 10: story_talk = StoryTalk.MAP0_M10_LINA_0; break;
					case 11: story_talk = StoryTalk.MAP0_M11_LIFESTEALER_GIRL_0; break;
					case 12: story_talk = StoryTalk.MAP0_M12_GOLEM_0; break;
					case 13: story_talk = StoryTalk.MAP0_M13_WARMASTER_0; break;
					case 17: story_talk = StoryTalk.MAP0_M17_BOSS_APPEAR; break;
					case 19: story_talk = StoryTalk.MAP0_M19_LIFESTEALER_GIRL_0; break;
					case 20: story_talk = StoryTalk.MAP0_M20_GOLEM_0; break;
					case 22: story_talk = StoryTalk.MAP0_M22_WARMASTER_0; break;
					case 24: story_talk = StoryTalk.MAP0_M24_LIFESTEALER_GIRL_0; break;
					case 25: story_talk = StoryTalk.MAP0_M25_BOSS_APPEAR; break;
					case 27: story_talk = StoryTalk.MAP0_M27_LINA_0; break;
					case 29: story_talk = StoryTalk.MAP0_M29_WARMASTER_0; break;
					case 31: story_talk = StoryTalk.MAP0_M31_LIFESTEALER_GIRL_0; break;
					case 33: story_talk = StoryTalk.MAP0_M33_BOSS_TROLLKING_0; break;
					default: return;
				}
				break;
			case 1:
				switch(mission_id.mission_id)
				{
					case 1:  story_talk = StoryTalk.MAP1_M1_WARMASTER_0; break;
					case 14: story_talk = StoryTalk.MAP1_M14_ZEVS_0; break;
					case 30: story_talk = StoryTalk.MAP1_M30_BOSS_NECROKNIGHT_0; break;
					default: return;
				}
				break;
			case 2:
				switch(mission_id.mission_id)
				{
					case 1:  story_talk = StoryTalk.MAP2_M1_WARMASTER_0; break;
					case 4:  story_talk = StoryTalk.MAP2_M4_KENTAVR_1_0; break;
					case 6:  story_talk = StoryTalk.MAP2_M6_BOSS_APPEAR; break;
					case 10: story_talk = StoryTalk.MAP2_M10_LIFESTEALER_GIRL_0; break;
					case 13: story_talk = StoryTalk.MAP2_M13_AXE_0; break;
					case 14: story_talk = StoryTalk.MAP2_M14_AXE_0; break;
					// This mission starts with a wait: the battle runs until its result arrives,
					// and the talk follows only if the viewer's team won.
					case 17: story_talk = StoryTalk.MAP2_M17_WAIT_END_BATTLE; break;
					case 19: story_talk = StoryTalk.MAP2_M19_GOLEM_0; break;
					case 22: story_talk = StoryTalk.MAP2_M22_SAMURAI_0; break;
					case 26: story_talk = StoryTalk.MAP2_M26_WARMASTER_0; break;
					case 31: story_talk = StoryTalk.MAP2_M31_BOSS_SATANO_0; break;
					default: return;
				}
				break;
			case 3:
				switch(mission_id.mission_id)
				{
					case 1:  story_talk = StoryTalk.MAP3_M1_LIFESTEALER_GIRL_0; break;
					case 5:  story_talk = StoryTalk.MAP3_M5_PROPHET_2_0; break;
					case 6:  story_talk = StoryTalk.MAP3_M6_BOSS_APPEAR; break;
					case 10: story_talk = StoryTalk.MAP3_M10_LIFESTEALER_GIRL_0; break;
					case 13: story_talk = StoryTalk.MAP3_M13_BOSS_APPEAR; break;
					case 16: story_talk = StoryTalk.MAP3_M16_WARMASTER_0; break;
					case 20: story_talk = StoryTalk.MAP3_M20_BOSS_APPEAR; break;
					case 22: story_talk = StoryTalk.MAP3_M22_ZEVS_0; break;
					case 27: story_talk = StoryTalk.MAP3_M27_BOSS_DEATH_0; break;
					default: return;
				}
				break;
			case 4:
				switch(mission_id.mission_id)
				{
					case 3:  story_talk = StoryTalk.MAP4_M3_PUDGE_0; break;
					case 7:  story_talk = StoryTalk.MAP4_M7_BOSS_APPEAR; break;
					case 9:  story_talk = StoryTalk.MAP4_M9_GRIFON_2_0; break;
					case 14: story_talk = StoryTalk.MAP4_M14_BOSS_APPEAR; break;
					case 15: story_talk = StoryTalk.MAP4_M15_NAIX_BOSS_0; break;
					case 22: story_talk = StoryTalk.MAP4_M22_BOSS_APPEAR; break;
					case 27: story_talk = StoryTalk.MAP4_M27_BOSS_DEAMON_0; break;
				}
				break;
			case 6:
				switch(mission_id.mission_id)
				{
					case 1:  story_talk = StoryTalk.MAP6_M1_LINA_0; break;
					case 4:  story_talk = StoryTalk.MAP6_M4_BOSS_APPEAR; break;
					case 7:  story_talk = StoryTalk.MAP6_M7_HERO_GRIFON_0; break;
					case 11: story_talk = StoryTalk.MAP6_M11_HERO_TALI_0; break;
					case 12: story_talk = StoryTalk.MAP6_M12_BOSS_APPEAR; break;
					case 17: story_talk = StoryTalk.MAP6_M17_AXE_0; break;
					case 24: story_talk = StoryTalk.MAP6_M24_GOLEM_0; break;
					case 32: story_talk = StoryTalk.MAP6_M32_BOSS_DEAMON_0; break;
					default: return;
				}
				break;
			case 7:
				switch(mission_id.mission_id)
				{
					case 2:  story_talk = StoryTalk.MAP7_M2_GOLEM_0; break;
					case 3:  story_talk = StoryTalk.MAP7_M3_WAIT_END_BATTLE; break;
					case 11: story_talk = StoryTalk.MAP7_M11_NAIX_BOSS_0; break;
					case 15: story_talk = StoryTalk.MAP7_M15_BOSS_APPEAR; break;
					case 17: story_talk = StoryTalk.MAP7_M17_WARMASTER_0; break;
					case 24: story_talk = StoryTalk.MAP7_M24_PUDGE; break;
					case 33: story_talk = StoryTalk.MAP7_M33_BOSS_0; break;
				}
				break;
		}
		
		// Reached with either a chosen starting step or ST_NO_TALK; with ST_NO_TALK both calls do
		// nothing.
		initStoryManager();
		onStoryTalk();
	}
	
	/// <summary>
	/// Runs the current step. Talk steps pass their own member name as the text key, plus the
	/// speaker's id, the talk_viewer flag and the callback for when the line is dismissed.
	/// BOSS_APPEAR steps load a boss model, BOSS_DISAPPEAR steps animate it away, and WAIT steps
	/// pause the chain until a battle event. Values with no case, ST_NO_TALK among them, do
	/// nothing.
	/// </summary>
	private void onStoryTalk()
	{
		switch(story_talk)
		{
			// The chain continues from processing3DChar once the model has appeared.
			case StoryTalk.MAP0_M5_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_TROLLKING); break;
			case StoryTalk.MAP0_M5_BOSS_TROLLKING_0: onStoryTalk("MAP0_M5_BOSS_TROLLKING_0", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M5_WARMASTER_0: onStoryTalk("MAP0_M5_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M5_BOSS_TROLLKING_1: onStoryTalk("MAP0_M5_BOSS_TROLLKING_1", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			// true continues with the next step after the boss leaves; false ends the story at
			// that point.
			case StoryTalk.MAP0_M5_BOSS_DISAPPEAR: disappearBossHero(true); break;
			// Waits until one enemy is left. showTalk then replaces the next line's speaker with
			// that stored enemy.
			case StoryTalk.MAP0_M5_WAIT_LAST_ENEMY: waitLastEnemy(); break;
			case StoryTalk.MAP0_M5_MOB_GOBLIN_STUFF_0: onStoryTalk("MAP0_M5_MOB_GOBLIN_STUFF_0", BarrackItemId.MOB_GOBLIN_STUFF, false, nextDialog); break;
			case StoryTalk.MAP0_M5_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M5_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M5_WARMASTER_1: onStoryTalk("MAP0_M5_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP0_M7_LINA_0: onStoryTalk("MAP0_M7_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M7_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M7_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M7_MOB_CREEPER_0: onStoryTalk("MAP0_M7_MOB_CREEPER_0", BarrackItemId.MOB_CREEPER, false, nextDialog); break;
			case StoryTalk.MAP0_M7_WARMASTER_0: onStoryTalk("MAP0_M7_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			// This line's callback is battleHelper instead of nextDialog, so the chain may hand
			// over to the battle panel's help talk here.
			case StoryTalk.MAP0_M10_LINA_0: onStoryTalk("MAP0_M10_LINA_0", BarrackItemId.HERO_LINA, true, battleHelper); break;
			case StoryTalk.MAP0_M10_WAIT_LAST_ENEMY: waitLastEnemy(); break;
			case StoryTalk.MAP0_M10_MOB_GOBLIN_SPEAR_0: onStoryTalk("MAP0_M10_MOB_GOBLIN_SPEAR_0", BarrackItemId.MOB_GOBLIN_SPEAR, false, nextDialog); break;
			case StoryTalk.MAP0_M10_WARMASTER_0: onStoryTalk("MAP0_M10_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M10_LINA_1: onStoryTalk("MAP0_M10_LINA_1", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M10_WARMASTER_1: onStoryTalk("MAP0_M10_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP0_M11_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M11_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M11_WARMASTER_0: onStoryTalk("MAP0_M11_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M11_MEDUZA_0: onStoryTalk("MAP0_M11_MEDUZA_0", BarrackItemId.HERO_MEDUZA, false, endDialog); break;
			case StoryTalk.MAP0_M12_GOLEM_0: onStoryTalk("MAP0_M12_GOLEM_0", BarrackItemId.HERO_GOLEM, false, nextDialog); break;
			case StoryTalk.MAP0_M12_WARMASTER_0: onStoryTalk("MAP0_M12_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP0_M13_WARMASTER_0: onStoryTalk("MAP0_M13_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M13_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M13_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			// The battle result decides the rest: a win plays the following lines and a loss ends
			// the story.
			case StoryTalk.MAP0_M13_WAIT_END_BATTLE: waitEndBattle(); break;
			case StoryTalk.MAP0_M13_LINA_0: onStoryTalk("MAP0_M13_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M13_WARMASTER_1: onStoryTalk("MAP0_M13_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M13_LINA_1: onStoryTalk("MAP0_M13_LINA_1", BarrackItemId.HERO_LINA, true, endDialog); break;
			case StoryTalk.MAP0_M17_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_TROLLKING); break;
			case StoryTalk.MAP0_M17_BOSS_TROLLKING_0: onStoryTalk("MAP0_M17_BOSS_TROLLKING_0", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M17_WARMASTER_0: onStoryTalk("MAP0_M17_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M17_BOSS_TROLLKING_1: onStoryTalk("MAP0_M17_BOSS_TROLLKING_1", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M17_WARMASTER_1: onStoryTalk("MAP0_M17_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M17_BOSS_TROLLKING_2: onStoryTalk("MAP0_M17_BOSS_TROLLKING_2", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M17_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP0_M19_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M19_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M19_LINA_0: onStoryTalk("MAP0_M19_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M19_WARMASTER_0: onStoryTalk("MAP0_M19_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, battleHelper); break;
			case StoryTalk.MAP0_M20_GOLEM_0: onStoryTalk("MAP0_M20_GOLEM_0", BarrackItemId.HERO_GOLEM, false, nextDialog); break;
			case StoryTalk.MAP0_M20_LINA_0: onStoryTalk("MAP0_M20_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M20_GOLEM_1: onStoryTalk("MAP0_M20_GOLEM_1", BarrackItemId.HERO_GOLEM, false, nextDialog); break;
			case StoryTalk.MAP0_M20_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M20_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, endDialog); break;
			case StoryTalk.MAP0_M22_WARMASTER_0: onStoryTalk("MAP0_M22_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M22_LINA_0: onStoryTalk("MAP0_M22_LINA_0", BarrackItemId.HERO_LINA, true, endDialog); break;
			case StoryTalk.MAP0_M24_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M24_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M24_MEDUZA_0: onStoryTalk("MAP0_M24_MEDUZA_0", BarrackItemId.HERO_MEDUZA, false, endDialog); break;
			case StoryTalk.MAP0_M25_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_TROLLKING); break;
			case StoryTalk.MAP0_M25_BOSS_TROLLKING_0: onStoryTalk("MAP0_M25_BOSS_TROLLKING_0", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M25_WARMASTER_0: onStoryTalk("MAP0_M25_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M25_BOSS_TROLLKING_1: onStoryTalk("MAP0_M25_BOSS_TROLLKING_1", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M25_BOSS_DISAPPEAR: disappearBossHero(true); break;
			case StoryTalk.MAP0_M25_WARMASTER_1: onStoryTalk("MAP0_M25_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M25_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M25_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, endDialog); break;
			case StoryTalk.MAP0_M27_LINA_0: onStoryTalk("MAP0_M27_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M27_WARMASTER_0: onStoryTalk("MAP0_M27_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP0_M29_WARMASTER_0: onStoryTalk("MAP0_M29_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M29_GOLEM_0: onStoryTalk("MAP0_M29_GOLEM_0", BarrackItemId.HERO_GOLEM, false, endDialog); break;
			case StoryTalk.MAP0_M31_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M31_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M31_WARMASTER_0: onStoryTalk("MAP0_M31_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M31_LIFESTEALER_GIRL_1: onStoryTalk("MAP0_M31_LIFESTEALER_GIRL_1", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M31_LINA_0: onStoryTalk("MAP0_M31_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M31_NAIX_BOSS_0: onStoryTalk("MAP0_M31_NAIX_BOSS_0", BarrackItemId.HERO_NAIX_BOSS, false, endDialog); break;
			case StoryTalk.MAP0_M33_BOSS_TROLLKING_0: onStoryTalk("MAP0_M33_BOSS_TROLLKING_0", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M33_WARMASTER_0: onStoryTalk("MAP0_M33_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M33_BOSS_TROLLKING_1: onStoryTalk("MAP0_M33_BOSS_TROLLKING_1", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M33_WARMASTER_1: onStoryTalk("MAP0_M33_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M33_BOSS_TROLLKING_2: onStoryTalk("MAP0_M33_BOSS_TROLLKING_2", BarrackItemId.BOSS_TROLLKING, false, nextDialog); break;
			case StoryTalk.MAP0_M33_LINA_0: onStoryTalk("MAP0_M33_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP0_M33_WARMASTER_2: onStoryTalk("MAP0_M33_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			// The battle goes on with the boss held by wait_for_dead; the lines after this step
			// play only if the viewer's team wins.
			case StoryTalk.MAP0_M33_WAIT_DEAD_BOSS: waitDeadBoss(BarrackItemId.BOSS_TROLLKING); break;
			case StoryTalk.MAP0_M33_WARMASTER_3: onStoryTalk("MAP0_M33_WARMASTER_3", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			// This line's callback plays the boss's death animation and then continues with the
			// next line.
			case StoryTalk.MAP0_M33_BOSS_TROLLKING_3: onStoryTalk("MAP0_M33_BOSS_TROLLKING_3", BarrackItemId.BOSS_TROLLKING, false, deadBossNext); break;
			case StoryTalk.MAP0_M33_LIFESTEALER_GIRL_0: onStoryTalk("MAP0_M33_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP0_M33_WARMASTER_4: onStoryTalk("MAP0_M33_WARMASTER_4", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP0_M33_WARMASTER_5: onStoryTalk("MAP0_M33_WARMASTER_5", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP1_M1_WARMASTER_0: onStoryTalk("MAP1_M1_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP1_M1_LINA_0: onStoryTalk("MAP1_M1_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			// Same id as the viewer's war master but with talk_viewer false, so the flag is set
			// independently of the speaker's id.
			case StoryTalk.MAP1_M1_ENEMY_WARMASTER_0: onStoryTalk("MAP1_M1_ENEMY_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, false, nextDialog); break;
			case StoryTalk.MAP1_M1_WARMASTER_1: onStoryTalk("MAP1_M1_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP1_M1_ENEMY_WARMASTER_1: onStoryTalk("MAP1_M1_ENEMY_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, false, endDialog); break;
			case StoryTalk.MAP1_M14_ZEVS_0: onStoryTalk("MAP1_M14_ZEVS_0", BarrackItemId.HERO_ZEVS, false, nextDialog); break;
			case StoryTalk.MAP1_M14_WARMASTER_0: onStoryTalk("MAP1_M14_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP1_M14_ZEVS_1: onStoryTalk("MAP1_M14_ZEVS_1", BarrackItemId.HERO_ZEVS, false, nextDialog); break;
			case StoryTalk.MAP1_M14_WARMASTER_1: onStoryTalk("MAP1_M14_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP1_M14_ZEVS_2: onStoryTalk("MAP1_M14_ZEVS_2", BarrackItemId.HERO_ZEVS, false, nextDialog); break;
			case StoryTalk.MAP1_M14_WARMASTER_2: onStoryTalk("MAP1_M14_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP1_M30_BOSS_NECROKNIGHT_0: onStoryTalk("MAP1_M30_BOSS_NECROKNIGHT_0", BarrackItemId.BOSS_NECROKNIGHT, false, nextDialog); break;
			case StoryTalk.MAP1_M30_WARMASTER_0: onStoryTalk("MAP1_M30_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP1_M30_BOSS_NECROKNIGHT_1: onStoryTalk("MAP1_M30_BOSS_NECROKNIGHT_1", BarrackItemId.BOSS_NECROKNIGHT, false, nextDialog); break;
			case StoryTalk.MAP1_M30_WAIT_DEAD_BOSS: waitDeadBoss(BarrackItemId.BOSS_NECROKNIGHT); break;
			case StoryTalk.MAP1_M30_WARMASTER_1: onStoryTalk("MAP1_M30_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			// With deadBossEnd, the boss's death animation plays and the story ends on this line.
			case StoryTalk.MAP1_M30_BOSS_NECROKNIGHT_2: onStoryTalk("MAP1_M30_BOSS_NECROKNIGHT_2", BarrackItemId.BOSS_NECROKNIGHT, false, deadBossEnd); break;
			case StoryTalk.MAP2_M1_WARMASTER_0: onStoryTalk("MAP2_M1_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M1_KENTAVR_1_0: onStoryTalk("MAP2_M1_KENTAVR_1_0", BarrackItemId.HERO_KENTAVR_1, false, nextDialog); break;
			case StoryTalk.MAP2_M1_WARMASTER_1: onStoryTalk("MAP2_M1_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP2_M4_KENTAVR_1_0: onStoryTalk("MAP2_M4_KENTAVR_1_0", BarrackItemId.HERO_KENTAVR_1, false, nextDialog); break;
			case StoryTalk.MAP2_M4_WARMASTER_0: onStoryTalk("MAP2_M4_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M4_KENTAVR_1_1: onStoryTalk("MAP2_M4_KENTAVR_1_1", BarrackItemId.HERO_KENTAVR_1, false, endDialog); break;
			case StoryTalk.MAP2_M6_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_SATANO); break;
			case StoryTalk.MAP2_M6_WARMASTER_0: onStoryTalk("MAP2_M6_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M6_BOSS_SATANO_0: onStoryTalk("MAP2_M6_BOSS_SATANO_0", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M6_WARMASTER_1: onStoryTalk("MAP2_M6_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M6_BOSS_DISAPPEAR: disappearBossHero(true); break;
			case StoryTalk.MAP2_M6_KENTAVR_1_0: onStoryTalk("MAP2_M6_KENTAVR_1_0", BarrackItemId.HERO_KENTAVR_1, false, endDialog); break;
			case StoryTalk.MAP2_M10_LIFESTEALER_GIRL_0: onStoryTalk("MAP2_M10_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP2_M10_WARMASTER_0: onStoryTalk("MAP2_M10_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M10_MOB_CREEPER_0: onStoryTalk("MAP2_M10_MOB_CREEPER_0", BarrackItemId.MOB_CREEPER, false, nextDialog); break;
			case StoryTalk.MAP2_M10_LIFESTEALER_GIRL_1: onStoryTalk("MAP2_M10_LIFESTEALER_GIRL_1", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP2_M10_WARMASTER_1: onStoryTalk("MAP2_M10_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP2_M13_AXE_0: onStoryTalk("MAP2_M13_AXE_0", BarrackItemId.HERO_AXE, false, nextDialog); break;
			case StoryTalk.MAP2_M13_WAIT_END_BATTLE: waitEndBattle(); break;
			case StoryTalk.MAP2_M13_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_SATANO); break;
			case StoryTalk.MAP2_M13_BOSS_SATANO_0: onStoryTalk("MAP2_M13_BOSS_SATANO_0", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M13_WARMASTER_0: onStoryTalk("MAP2_M13_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M13_LIFESTEALER_GIRL_0: onStoryTalk("MAP2_M13_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP2_M13_WARMASTER_1: onStoryTalk("MAP2_M13_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M13_BOSS_SATANO_1: onStoryTalk("MAP2_M13_BOSS_SATANO_1", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M13_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP2_M14_AXE_0: onStoryTalk("MAP2_M14_AXE_0", BarrackItemId.HERO_AXE, false, nextDialog); break;
			case StoryTalk.MAP2_M14_AXE_1: onStoryTalk("MAP2_M14_AXE_1", BarrackItemId.HERO_AXE, false, nextDialog); break;
			case StoryTalk.MAP2_M14_WARMASTER_0: onStoryTalk("MAP2_M14_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M14_AXE_2: onStoryTalk("MAP2_M14_AXE_2", BarrackItemId.HERO_AXE, false, endDialog); break;
			case StoryTalk.MAP2_M17_WAIT_END_BATTLE: waitEndBattle(); break;
			case StoryTalk.MAP2_M17_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_SATANO); break;
			case StoryTalk.MAP2_M17_WARMASTER_0: onStoryTalk("MAP2_M17_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M17_BOSS_SATANO_0: onStoryTalk("MAP2_M17_BOSS_SATANO_0", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M17_WARMASTER_1: onStoryTalk("MAP2_M17_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M17_BOSS_SATANO_1: onStoryTalk("MAP2_M17_BOSS_SATANO_1", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M17_BOSS_DISAPPEAR: disappearBossHero(true); break;
			case StoryTalk.MAP2_M17_LIFESTEALER_GIRL_0: onStoryTalk("MAP2_M17_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP2_M17_WARMASTER_2: onStoryTalk("MAP2_M17_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP2_M19_GOLEM_0: onStoryTalk("MAP2_M19_GOLEM_0", BarrackItemId.HERO_GOLEM, false, nextDialog); break;
			case StoryTalk.MAP2_M19_WARMASTER_0: onStoryTalk("MAP2_M19_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M19_GOLEM_1: onStoryTalk("MAP2_M19_GOLEM_1", BarrackItemId.HERO_GOLEM, false, endDialog); break;
			case StoryTalk.MAP2_M22_SAMURAI_0: onStoryTalk("MAP2_M22_SAMURAI_0", BarrackItemId.HERO_SAMURAI, false, nextDialog); break;
			case StoryTalk.MAP2_M22_WARMASTER_0: onStoryTalk("MAP2_M22_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M22_LIFESTEALER_GIRL_0: onStoryTalk("MAP2_M22_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP2_M22_SAMURAI_1: onStoryTalk("MAP2_M22_SAMURAI_1", BarrackItemId.HERO_SAMURAI, false, nextDialog); break;
			case StoryTalk.MAP2_M22_WARMASTER_1: onStoryTalk("MAP2_M22_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M22_SAMURAI_2: onStoryTalk("MAP2_M22_SAMURAI_2", BarrackItemId.HERO_SAMURAI, false, endDialog); break;
			case StoryTalk.MAP2_M26_WARMASTER_0: onStoryTalk("MAP2_M26_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M26_SAMURAI_0: onStoryTalk("MAP2_M26_SAMURAI_0", BarrackItemId.HERO_SAMURAI, false, nextDialog); break;
			case StoryTalk.MAP2_M26_WARMASTER_1: onStoryTalk("MAP2_M26_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M26_SAMURAI_1: onStoryTalk("MAP2_M26_SAMURAI_1", BarrackItemId.HERO_SAMURAI, false, nextDialog); break;
			case StoryTalk.MAP2_M26_WARMASTER_2: onStoryTalk("MAP2_M26_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP2_M31_BOSS_SATANO_0: onStoryTalk("MAP2_M31_BOSS_SATANO_0", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M31_WARMASTER_0: onStoryTalk("MAP2_M31_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M31_BOSS_SATANO_1: onStoryTalk("MAP2_M31_BOSS_SATANO_1", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M31_WARMASTER_1: onStoryTalk("MAP2_M31_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M31_WAIT_DEAD_BOSS: waitDeadBoss(BarrackItemId.BOSS_SATANO); break;
			case StoryTalk.MAP2_M31_BOSS_SATANO_2: onStoryTalk("MAP2_M31_BOSS_SATANO_2", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP2_M31_WARMASTER_2: onStoryTalk("MAP2_M31_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP2_M31_BOSS_SATANO_3: onStoryTalk("MAP2_M31_BOSS_SATANO_3", BarrackItemId.BOSS_SATANO, false, deadBossNext); break;
			case StoryTalk.MAP2_M31_LINA_0: onStoryTalk("MAP2_M31_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP2_M31_WARMASTER_3: onStoryTalk("MAP2_M31_WARMASTER_3", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP3_M1_LIFESTEALER_GIRL_0: onStoryTalk("MAP3_M1_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP3_M1_PROPHET_1_0: onStoryTalk("MAP3_M1_PROPHET_1_0", BarrackItemId.HERO_PROPHET_1, false, nextDialog); break;
			case StoryTalk.MAP3_M1_WARMASTER_1: onStoryTalk("MAP3_M1_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M1_WAIT_END_BATTLE: waitEndBattle(); break;
			case StoryTalk.MAP3_M1_WARMASTER_2: onStoryTalk("MAP3_M1_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP3_M5_PROPHET_2_0: onStoryTalk("MAP3_M5_PROPHET_2_0", BarrackItemId.HERO_PROPHET_2, false, nextDialog); break;
			case StoryTalk.MAP3_M5_PROPHET_1_0: onStoryTalk("MAP3_M5_PROPHET_1_0", BarrackItemId.HERO_PROPHET_1, false, nextDialog); break;
			case StoryTalk.MAP3_M5_WARMASTER_0: onStoryTalk("MAP3_M5_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M5_PROPHET_1_1: onStoryTalk("MAP3_M5_PROPHET_1_1", BarrackItemId.HERO_PROPHET_1, false, endDialog); break;
			case StoryTalk.MAP3_M6_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEATH); break;
			case StoryTalk.MAP3_M6_WARMASTER_0: onStoryTalk("MAP3_M6_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M6_BOSS_DEATH_0: onStoryTalk("MAP3_M6_BOSS_DEATH_0", BarrackItemId.BOSS_DEATH, false, nextDialog); break;
			case StoryTalk.MAP3_M6_BOSS_DISAPPEAR: disappearBossHero(true); break;
			case StoryTalk.MAP3_M6_WARMASTER_1: onStoryTalk("MAP3_M6_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP3_M10_LIFESTEALER_GIRL_0: onStoryTalk("MAP3_M10_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP3_M10_WARMASTER_0: onStoryTalk("MAP3_M10_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M10_LIFESTEALER_GIRL_1: onStoryTalk("MAP3_M10_LIFESTEALER_GIRL_1", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP3_M10_WARMASTER_1: onStoryTalk("MAP3_M10_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP3_M13_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_SATANO); break;
			case StoryTalk.MAP3_M13_WARMASTER_0: onStoryTalk("MAP3_M13_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M13_BOSS_SATANO_0: onStoryTalk("MAP3_M13_BOSS_SATANO_0", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP3_M13_WARMASTER_1: onStoryTalk("MAP3_M13_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M13_BOSS_SATANO_1: onStoryTalk("MAP3_M13_BOSS_SATANO_1", BarrackItemId.BOSS_SATANO, false, nextDialog); break;
			case StoryTalk.MAP3_M13_BOSS_DISAPPEAR: disappearBossHero(true); break;
			case StoryTalk.MAP3_M13_LINA_0: onStoryTalk("MAP3_M13_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP3_M13_WARMASTER_2: onStoryTalk("MAP3_M13_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP3_M16_WARMASTER_0: onStoryTalk("MAP3_M16_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M16_LIFESTEALER_GIRL_0: onStoryTalk("MAP3_M16_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP3_M16_WARMASTER_1: onStoryTalk("MAP3_M16_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M16_LINA_0: onStoryTalk("MAP3_M16_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP3_M16_WARMASTER_2: onStoryTalk("MAP3_M16_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP3_M20_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEATH); break;
			case StoryTalk.MAP3_M20_BOSS_DEATH_0: onStoryTalk("MAP3_M20_BOSS_DEATH_0", BarrackItemId.BOSS_DEATH, false, nextDialog); break;
			case StoryTalk.MAP3_M20_WARMASTER_0: onStoryTalk("MAP3_M20_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M20_BOSS_DEATH_1: onStoryTalk("MAP3_M20_BOSS_DEATH_1", BarrackItemId.BOSS_DEATH, false, nextDialog); break;
			case StoryTalk.MAP3_M20_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP3_M22_ZEVS_0: onStoryTalk("MAP3_M22_ZEVS_0", BarrackItemId.HERO_ZEVS, false, nextDialog); break;
			case StoryTalk.MAP3_M22_WARMASTER_0: onStoryTalk("MAP3_M22_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M22_ZEVS_1: onStoryTalk("MAP3_M22_ZEVS_1", BarrackItemId.HERO_ZEVS, false, nextDialog); break;
			case StoryTalk.MAP3_M22_WARMASTER_1: onStoryTalk("MAP3_M22_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP3_M27_BOSS_DEATH_0: onStoryTalk("MAP3_M27_BOSS_DEATH_0", BarrackItemId.BOSS_DEATH, false, nextDialog); break;
			case StoryTalk.MAP3_M27_WARMASTER_0: onStoryTalk("MAP3_M27_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M27_BOSS_DEATH_1: onStoryTalk("MAP3_M27_BOSS_DEATH_1", BarrackItemId.BOSS_DEATH, false, nextDialog); break;
			case StoryTalk.MAP3_M27_WAIT_DEAD_BOSS: waitDeadBoss(BarrackItemId.BOSS_DEATH); break;
			case StoryTalk.MAP3_M27_WARMASTER_1: onStoryTalk("MAP3_M27_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M27_BOSS_DEATH_2: onStoryTalk("MAP3_M27_BOSS_DEATH_2", BarrackItemId.BOSS_DEATH, false, nextDialog); break;
			case StoryTalk.MAP3_M27_WARMASTER_2: onStoryTalk("MAP3_M27_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M27_BOSS_DEATH_3: onStoryTalk("MAP3_M27_BOSS_DEATH_3", BarrackItemId.BOSS_DEATH, false, nextDialog); break;
			case StoryTalk.MAP3_M27_WARMASTER_3: onStoryTalk("MAP3_M27_WARMASTER_3", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP3_M27_BOSS_DEATH_4: onStoryTalk("MAP3_M27_BOSS_DEATH_4", BarrackItemId.BOSS_DEATH, false, deadBossEnd); break;
			case StoryTalk.MAP4_M3_PUDGE_0: onStoryTalk("MAP4_M3_PUDGE_0", BarrackItemId.HERO_PUDGE, false, nextDialog); break;
			case StoryTalk.MAP4_M3_WARMASTER_0: onStoryTalk("MAP4_M3_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP4_M3_PUDGE_1: onStoryTalk("MAP4_M3_PUDGE_1", BarrackItemId.HERO_PUDGE, false, endDialog); break;
			case StoryTalk.MAP4_M7_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP4_M7_BOSS_DEAMON_0: onStoryTalk("MAP4_M7_BOSS_DEAMON_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M7_LINA_0: onStoryTalk("MAP4_M7_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP4_M7_WARMASTER_0: onStoryTalk("MAP4_M7_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP4_M7_BOSS_DEAMON_1: onStoryTalk("MAP4_M7_BOSS_DEAMON_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M7_BOSS_DISAPPEAR: disappearBossHero(true); break;
			case StoryTalk.MAP4_M7_WAIT_END_BATTLE: waitEndBattle(); break;
			case StoryTalk.MAP4_M7_LINA_1: onStoryTalk("MAP4_M7_LINA_1", BarrackItemId.HERO_LINA, true, endDialog); break;
			case StoryTalk.MAP4_M9_GRIFON_2_0: onStoryTalk("MAP4_M9_GRIFON_2_0", BarrackItemId.MOB_GRIFON_2, false, nextDialog); break;
			case StoryTalk.MAP4_M9_WARMASTER_0: onStoryTalk("MAP4_M9_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP4_M9_GRIFON_2_1: onStoryTalk("MAP4_M9_GRIFON_2_1", BarrackItemId.MOB_GRIFON_2, false, endDialog); break;
			case StoryTalk.MAP4_M14_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP4_M14_WARMASTER_0: onStoryTalk("MAP4_M14_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP4_M14_BOSS_DEAMON_0: onStoryTalk("MAP4_M14_BOSS_DEAMON_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M14_BOSS_DISAPPEAR: disappearBossHero(true); break;
			case StoryTalk.MAP4_M14_WAIT_END_BATTLE: waitEndBattle(); break;
			// A second boss appearance in the same mission. The earlier BOSS_DISAPPEAR step
			// already scheduled the previous model's removal, so a new one is loaded.
			case StoryTalk.MAP4_M14_BOSS_APPEAR_1: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP4_M14_BOSS_DEAMON_1: onStoryTalk("MAP4_M14_BOSS_DEAMON_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M14_LINA_0: onStoryTalk("MAP4_M14_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP4_M14_BOSS_DEAMON_2: onStoryTalk("MAP4_M14_BOSS_DEAMON_2", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M14_BOSS_DISAPPEAR_1: disappearBossHero(false); break;
			case StoryTalk.MAP4_M15_NAIX_BOSS_0: onStoryTalk("MAP4_M15_NAIX_BOSS_0", BarrackItemId.HERO_NAIX_BOSS, false, nextDialog); break;
			case StoryTalk.MAP4_M15_WARMASTER_0: onStoryTalk("MAP4_M15_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP4_M22_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP4_M22_BOSS_DEAMON_0: onStoryTalk("MAP4_M22_BOSS_DEAMON_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M22_LINA_0: onStoryTalk("MAP4_M22_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP4_M22_BOSS_DEAMON_1: onStoryTalk("MAP4_M22_BOSS_DEAMON_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M22_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP4_M27_BOSS_DEAMON_0: onStoryTalk("MAP4_M27_BOSS_DEAMON_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M27_WARMASTER_0: onStoryTalk("MAP4_M27_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP4_M27_BOSS_DEAMON_1: onStoryTalk("MAP4_M27_BOSS_DEAMON_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP4_M27_WAIT_DEAD_BOSS: waitDeadBoss(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP4_M27_WARMASTER_1: onStoryTalk("MAP4_M27_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP4_M27_BOSS_DEAMON_2: onStoryTalk("MAP4_M27_BOSS_DEAMON_2", BarrackItemId.BOSS_DEAMON, false, deadBossNext); break;
			case StoryTalk.MAP4_M27_WARMASTER_2: onStoryTalk("MAP4_M27_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP4_M27_LINA_0: onStoryTalk("MAP4_M27_LINA_0", BarrackItemId.HERO_LINA, true, endDialog); break;
			case StoryTalk.MAP6_M1_LINA_0: onStoryTalk("MAP6_M1_LINA_0", BarrackItemId.HERO_LINA, true, nextDialog); break;
			case StoryTalk.MAP6_M1_WARMASTER_0: onStoryTalk("MAP6_M1_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP6_M4_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP6_M4_BOSS_DEAMON_0: onStoryTalk("MAP6_M4_BOSS_DEAMON_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP6_M4_WARMASTER_0: onStoryTalk("MAP6_M4_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP6_M4_BOSS_DEAMON_1: onStoryTalk("MAP6_M4_BOSS_DEAMON_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP6_M4_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP6_M7_HERO_GRIFON_0: onStoryTalk("MAP6_M7_HERO_GRIFON_0", BarrackItemId.HERO_GRIFON, false, endDialog); break;
			case StoryTalk.MAP6_M11_HERO_TALI_0: onStoryTalk("MAP6_M11_HERO_TALI_0", BarrackItemId.HERO_FROZZY, false, nextDialog); break;
			case StoryTalk.MAP6_M11_WARMASTER_0: onStoryTalk("MAP6_M11_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP6_M12_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP6_M12_WARMASTER_0: onStoryTalk("MAP6_M12_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP6_M12_BOSS_DEAMON_0: onStoryTalk("MAP6_M12_BOSS_DEAMON_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP6_M12_WARMASTER_1: onStoryTalk("MAP6_M12_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP6_M12_BOSS_DEAMON_1: onStoryTalk("MAP6_M12_BOSS_DEAMON_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP6_M12_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP6_M17_AXE_0: onStoryTalk("MAP6_M17_AXE_0", BarrackItemId.HERO_AXE, false, nextDialog); break;
			case StoryTalk.MAP6_M17_WARMASTER_0: onStoryTalk("MAP6_M17_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
			case StoryTalk.MAP6_M24_GOLEM_0: onStoryTalk("MAP6_M24_GOLEM_0", BarrackItemId.HERO_GOLEM, false, nextDialog); break;
			case StoryTalk.MAP6_M24_WARMASTER_0: onStoryTalk("MAP6_M24_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP6_M24_GOLEM_1: onStoryTalk("MAP6_M24_GOLEM_1", BarrackItemId.HERO_GOLEM, false, endDialog); break;
			case StoryTalk.MAP6_M32_BOSS_DEAMON_0: onStoryTalk("MAP6_M32_BOSS_DEAMON_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP6_M32_WARMASTER_0: onStoryTalk("MAP6_M32_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP6_M32_BOSS_DEAMON_1: onStoryTalk("MAP6_M32_BOSS_DEAMON_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP6_M32_WAIT_DEAD_BOSS: waitDeadBoss(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP6_M32_WARMASTER_1: onStoryTalk("MAP6_M32_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP6_M32_BOSS_DEAMON_2: onStoryTalk("MAP6_M32_BOSS_DEAMON_2", BarrackItemId.BOSS_DEAMON, false, deadBossEnd); break;
			case StoryTalk.MAP7_M2_GOLEM_0: onStoryTalk("MAP7_M2_GOLEM_0", BarrackItemId.HERO_GOLEM, false, endDialog); break;
			case StoryTalk.MAP7_M3_WAIT_END_BATTLE: waitEndBattle(); break;
			case StoryTalk.MAP7_M3_LIFESTEALER_GIRL_0: onStoryTalk("MAP7_M3_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP7_M3_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP7_M3_BOSS_0: onStoryTalk("MAP7_M3_BOSS_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP7_M3_WARMASTER_0: onStoryTalk("MAP7_M3_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP7_M3_BOSS_1: onStoryTalk("MAP7_M3_BOSS_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP7_M3_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP7_M11_NAIX_BOSS_0: onStoryTalk("MAP7_M11_NAIX_BOSS_0", BarrackItemId.HERO_NAIX_BOSS, false, endDialog); break;
			case StoryTalk.MAP7_M15_BOSS_APPEAR: loadBossHero(BarrackItemId.BOSS_DEAMON); break;
			case StoryTalk.MAP7_M15_BOSS_0: onStoryTalk("MAP7_M15_BOSS_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP7_M15_BOSS_DISAPPEAR: disappearBossHero(false); break;
			case StoryTalk.MAP7_M17_WARMASTER_0: onStoryTalk("MAP7_M17_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP7_M17_SAMURAI_0: onStoryTalk("MAP7_M17_SAMURAI_0", BarrackItemId.HERO_SAMURAI, false, endDialog); break;
			case StoryTalk.MAP7_M24_PUDGE: onStoryTalk("MAP7_M24_PUDGE", BarrackItemId.HERO_PUDGE, false, endDialog); break;
			case StoryTalk.MAP7_M33_BOSS_0: onStoryTalk("MAP7_M33_BOSS_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP7_M33_BOSS_1: onStoryTalk("MAP7_M33_BOSS_1", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP7_M33_WARMASTER_0: onStoryTalk("MAP7_M33_WARMASTER_0", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP7_M33_BOSS_2: onStoryTalk("MAP7_M33_BOSS_2", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			case StoryTalk.MAP7_M33_UNKNOWN_VOICE_0: onStoryTalk("MAP7_M33_UNKNOWN_VOICE_0", BarrackItemId.BOSS_DEAMON, false, nextDialog); break;
			// Final wait in this mission; after a win, the lines up to MAP7_M33_WARMASTER_2 play
			// and the story ends.
			case StoryTalk.MAP7_M33_WAIT_END_BATTLE: waitEndBattle(); break;
			case StoryTalk.MAP7_M33_LIFESTEALER_GIRL_0: onStoryTalk("MAP7_M33_LIFESTEALER_GIRL_0", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP7_M33_WARMASTER_1: onStoryTalk("MAP7_M33_WARMASTER_1", BarrackItemId.HERO_WAR_MASTER, true, nextDialog); break;
			case StoryTalk.MAP7_M33_LIFESTEALER_GIRL_1: onStoryTalk("MAP7_M33_LIFESTEALER_GIRL_1", BarrackItemId.HERO_LIFESTEALER_GIRL, true, nextDialog); break;
			case StoryTalk.MAP7_M33_WARMASTER_2: onStoryTalk("MAP7_M33_WARMASTER_2", BarrackItemId.HERO_WAR_MASTER, true, endDialog); break;
		}
	}
	
	/// <summary>
	/// Defers showTalk through a zero-delay TweenUI.waitAndDo coroutine on this component instead
	/// of calling it directly. The timed boss steps use the same mechanism.
	/// </summary>
	private void onStoryTalk(string name_field, BarrackItemId barrack_item_id, bool talk_viewer, System.Action callback)
	{
		StartCoroutine(TweenUI.waitAndDo(0f, () =>
		{
			showTalk(name_field, barrack_item_id, talk_viewer, callback);
		}, 1));
	}
	
	/// <summary>
	/// Shows one line in the tutorial panel, with the text looked up by name_field in
	/// StoryDialogsS.
	/// </summary>
	private void showTalk(string name_field, BarrackItemId barrack_item_id, bool talk_viewer, System.Action callback)
	{
		Dbg.logFormat("StoryManager.showTalk()   StoryTalk {0}", story_talk);
		
		// An empty key skips the line but still invokes the callback, so the chain goes on instead
		// of stalling.
		if(string.IsNullOrEmpty(name_field))
		{
			Dbg.logErr("string.IsNullOrEmpty!!!   StoryTalk {0}", story_talk);
			if(callback != null)
				callback();
			return;
		}
		
		// A last enemy stored by onHitAnimationEnded overrides the given speaker once and is then
		// cleared, so only the first line after a WAIT_LAST_ENEMY step uses it.
		if(last_enemy_barrack_item_id != BarrackItemId.NO_HERO_ID)
		{
			barrack_item_id = last_enemy_barrack_item_id;
			last_enemy_barrack_item_id = BarrackItemId.NO_HERO_ID;
		}
		
		// The boss model leaves its prepared pose and glow before the panel opens.
		talkerMode(false);
		bool ok = Managers.tutorialPanel().initPanelTalk(name_field, typeof(StoryDialogsS), barrack_item_id, talk_viewer, false, callback);
		// If the panel could not be opened, the boss model returns to its prepared pose and glow,
		// and platform selection is disabled.
		if(!ok)
			talkerMode(true);
	}
	
	/// <summary>
	/// Switches the loaded boss model between its prepared and normal state, and does nothing when
	/// no model is loaded. true disables selection on all platforms, calls prepareAttack(true) and
	/// sets the boss platform glow to LEVEL_UP. false calls prepareAttack(false) and sets the glow
	/// to NONE, without re-enabling platform selection.
	/// </summary>
	private void talkerMode(bool to_prepare)
	{
		if(talker_ac == null)
			return;
		if(to_prepare)
			HeroesBattlePlatform.setAllPlatformSelectDisable();
		talker_ac.prepareAttack(to_prepare);
		Managers.heroesBattleController().bossPlatform.setPlatformMode(to_prepare ? HeroAvaGlowMode.LEVEL_UP : HeroAvaGlowMode.NONE);
	}
}
