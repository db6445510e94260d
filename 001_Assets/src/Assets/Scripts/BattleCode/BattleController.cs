/*
 * Drives the client side of one battle from server events. OnEnable subscribes to the battle
 * lifecycle. When processor info arrives, every alive unit's character is initialised and a
 * counter of expected mesh loads is set. Once the counter reaches zero, the turn events are
 * subscribed and, after a short wait, the first turn is shown. Moves and magic are turned into hit
 * animations on HeroesBattleController. The main result plays death and celebration animations,
 * opens or drops chests and then shows a result dialog; for boss battles that dialog is
 * coordinated with the bosses-won message through boss_status. Connection errors during a battle
 * tear the scene down through disconectFromBattle.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleController : MonoBehaviour
{
    /// <summary>
    /// True only for the two arena battle types. Every turn then switches the arena move timer to
    /// the acting team.
    /// </summary>
    private bool is_show_wait_timer = false;
    /// <summary>
    /// Static, so it is shared by every instance. The error handlers act only while it is false,
    /// that is between battleStart and battleEnd.
    /// </summary>
    public static bool battle_end = true;
    BossFinishBattleStatus boss_status = BossFinishBattleStatus.UNKNOWN;

    /// <summary>
    /// Stays -1 until processor info arrives. It is then set to one more than the alive unit count,
    /// so for 6 units the seventh meshIsLoaded call finishes loading.
    /// </summary>
    private int mesh_loading_count = -1;

    private HeroesBattleController heroes_battle_controller;
    /// <summary>
    /// Tracks whether the heroes controller still needs deInit. The teardown paths clear it so
    /// OnDisable does not deinitialise a second time.
    /// </summary>
    private bool is_hero_init = true; 

    /// <summary>
    /// Both fields are refreshed from CurState on each turn event instead of being trusted from an
    /// earlier event.
    /// </summary>
    BattleProcessor cur_battle;
    BattleUnitsHolder units_order; 

    #region ------------------ MonoBehaviour -----------------

    void Awake()
    {
        heroes_battle_controller = Managers.heroesBattleController();

        // These subscriptions are made once in Awake, unlike the battle events, which follow
        // OnEnable and OnDisable.
        SkyViewEventManager.battleLocationLoaded += battleLocationLoaded;        

        ClientEventManagerMain.onReconnectRequired += onAnyError;
        ClientEventManagerMain.loggedFromAnotherPlace += onAnyError;
        ClientEventManagerBase.error += onErrorMsg;
        ClientEventManagerErrors.onErrorMsg += onErrorMsg;
        ClientEventManagerConnect.breakConnection += onAnyError;
        ClientEventManagerConnect.tokenError += onAnyError;
        ClientEventManagerConnect.socketError += onErrorMsg;
    }

    public void onReconnect()
    {
        // Heroes are deinitialised only if no teardown has already done it. Marking the battle
        // ended stops the error handlers from disconnecting again.
        if(is_hero_init) Managers.heroesBattleController().deInit();
        battle_end = true;
    }

    void onErrorMsg(string msg)
    {
        // The message text is ignored; outside a battle an error does nothing here.
        if (!battle_end)
            disconectFromBattle();
    }

    void onAnyError()
    {
        if (!battle_end)
            disconectFromBattle();
    }
    #endregion

    void battleStart()
    {
        Dbg.log("BattleController.onBattleStart", true);
        // для того чтобы показать первый ход
        battle_end = false;

        if (!Managers.tutorialManager().playTutorial)
            Managers.helpManager().initBattleHelper();

        //Запустили битву
        onAllPlayersReady(CurState.cur_battle_processor.curUnit.idxInUnitsOrder);

        Managers.battlePanel().onBattleStageChanged(CurState.cur_battle_processor.cur_battle_stage_id);
    }

    void battleEnd()
    {
        Dbg.log("BattleController.onBattleEnd", true);
        battle_end = true;
        Managers.battlePanel().arena.stopTimerArena(); 
    }

    void onBattleProcessorInfo()
    {
        Dbg.logFormat("BattleController.onBattleProcessorInfo()  CurState.cur_battle_processor {0}", CurState.cur_battle_processor);
        
        units_order = CurState.cur_battle_processor.units_order;
        List<BattleUnit> units = units_order.sortedAliveUnitsOrder;
        // The extra count is one more meshIsLoaded call that must arrive besides one per unit.
        mesh_loading_count = units.Count + 1;

        foreach (var unit in units)
        {
            heroes_battle_controller.initCharacter(unit);
        }

        BattleLocationId location_id = CurState.cur_battle_base.battleLocationId();
        // With no location from the battle, a random one is picked. UnityEngine.Random.Range with
        // ints excludes the maximum, so ids 2 to 24 are possible.
        if (location_id == BattleLocationId.UNKNOWN)
            location_id = (BattleLocationId)UnityEngine.Random.Range(2, 25);

        Dbg.logFormat("BattleController.onBattleProcessorInfo() location_id {0}", location_id);
        Managers.locationRootUI().setLocation(location_id);

        // инициализируем панель настройки битв
        Managers.battlePanel().initBattlePanel();
    }

    void onAllPlayersReady(byte cur_unit_idx)
    {
        // Only arena battles show the move timer; a realtime 1x1 battle also passes its wager
        // type.
        switch (CurState.cur_battle_base.battle_type)
        {
            case BattleType.ARENA_OFFLINE_BATTLE: 
                is_show_wait_timer = true;
                Managers.battlePanel().arena.setTimerArena(); 
                break;
            case BattleType.ARENA_REALTIME_BATTLE_1x1: 
                is_show_wait_timer = true;
                Managers.battlePanel().arena.setTimerArena(((Battle1x1)CurState.cur_battle_base).wager_type);
                break;
            default:
                is_show_wait_timer = false;
                break;
        }

        BattleProcessor battle = CurState.cur_battle_processor;
        // cur_unit_idx indexes units_order, so processor info must already have arrived.
        BattleUnit cur_unit = battle.units_order[cur_unit_idx];

        Dbg.logFormat("onAllPlayersReady()   cur_unit.idxInUnitsOrder {0}   cur_unit.barrackItemId {1}", cur_unit.idxInUnitsOrder, cur_unit.barrackItemId);
        heroes_battle_controller.prepareForHit(cur_unit);

        if (is_show_wait_timer)
        {
            Managers.battlePanel().arena.setTimerArenaMove(cur_unit.teamIdx);
        }
    }

    public void meshIsLoaded(string name = "")
    {
        Dbg.logFormat("BattleController.meshIsLoaded( name {0} )   mesh_loading_count {1}", name, mesh_loading_count);
        mesh_loading_count--;

        // Uses <= rather than == so a count that overshoots still completes loading.
        if (mesh_loading_count <= 0)
        {
            Dbg.log("All Meshes are loaded!", true);
            Managers.loaderManager().stopUpdateLoadProgress();
            Managers.blockedGUI().setLoadingLabel(LoadingTipS.TITLE_PREPARE_FOR_BATTLE);
            StartCoroutine(allResourcesLoaded());
            // Turn events are attached only now, so no move is animated before every character
            // exists.
            addBattleListeners();
        }
    }

    IEnumerator allResourcesLoaded()
    {
        // Waits for the end of the frame so the loading screen is removed only after the frame
        // with the loaded content has rendered.
        yield return new WaitForEndOfFrame();
        Managers.blockedGUI().unblockLoading();
        Managers.particleHelper().preloadAllParticles();

        // In a tutorial the panel content is left hidden; elsewhere it is shown.
        if(!Managers.tutorialManager().playTutorial)
            Managers.battlePanel().setActiveAllContent(true);

        if(CurState.cur_battle_base.isTutorialBattle)
            heroes_battle_controller.heroesBattleAppearences().setActiveHeroAppear(true);
        else
            Managers.audioManager().playUI(SoundUIId.BATTLE_START_04);

        // A short pause after the hero appearance or start sound before the model is told loading
        // is done and the first turn is shown.
        yield return new WaitForSeconds(0.5f);
        BattleModel.allResourcesLoaded();

        battleStart();
    }

    #region------- подписка на сообщения по битве -----
    private void addBattleListeners()
    {
        Dbg.log("BattleController.addBattleListeners()", true);
        
        ClientEventManagerBattle.onBattleState += onBattleState;
        ClientEventManagerBattle.onMagicUsed += onMagicUsed;

        // Prepares the current unit's hit as soon as the turn events are live.
        heroes_battle_controller.prepareForHit(CurState.cur_battle_processor.curUnit);
    }

    private void addListeners()
    {
        Dbg.log("BattleController.addListeners()", true);

        // These lifecycle events are attached on every enable. The turn events are added later, by
        // addBattleListeners.
        ClientEventManagerBattle.onBattleProcessorInfo += onBattleProcessorInfo;
        ClientEventManagerBattle.onAllPlayersReady += onAllPlayersReady;
        ClientEventManagerBattle.onBattleFinished += onBattleFinished;
        ClientEventManagerBattle.onBattleAlreadyFinished += onBattleAlreadyFinished;
        ClientEventManagerBattle.onBattleIsTerminated += onBattleIsTerminated;
        ClientEventManagerBattle.onBattleMainResult += onBattleMainResult;
        ClientEventManagerBattle.onBattlePlayerSurrendered += onBattlePlayerSurrendered;

        ClientEventManagerBosses.onBossesWonCount += onBossesWonCount;
    }

    private void removeListeners()
    {
        Dbg.log("BattleController.removeListeners()", true);

        ClientEventManagerBattle.onBattleProcessorInfo -= onBattleProcessorInfo;
        ClientEventManagerBattle.onAllPlayersReady -= onAllPlayersReady;
        // Turn events are removed here too. Removing a handler that was never added leaves the
        // event unchanged, so this is harmless if loading never finished.
        ClientEventManagerBattle.onBattleState -= onBattleState;
        ClientEventManagerBattle.onMagicUsed -= onMagicUsed;
        ClientEventManagerBattle.onBattleFinished -= onBattleFinished;
        ClientEventManagerBattle.onBattleAlreadyFinished -= onBattleAlreadyFinished;
        ClientEventManagerBattle.onBattleIsTerminated -= onBattleIsTerminated;
        ClientEventManagerBattle.onBattleMainResult -= onBattleMainResult;
        ClientEventManagerBattle.onBattlePlayerSurrendered -= onBattlePlayerSurrendered;

        ClientEventManagerBosses.onBossesWonCount -= onBossesWonCount;
    }

    private void OnEnable()
    {
        addListeners();
        // A new battle starts with no boss handshake in progress and with heroes to deinitialise.
        boss_status = BossFinishBattleStatus.UNKNOWN;
        is_hero_init = true;
    }
    
    private void OnDisable()
    {
        removeListeners();

        if (is_hero_init)
            heroes_battle_controller.deInit();

        // Turns off the camera blur on the way out so it does not stay enabled after the battle
        // view closes.
        Managers.mainCameraManager().setActiveBlur(false);
    }
    #endregion

    /// <summary>
    /// Example: an attacker on the first team using an enemy-usable skill targets the second team.
    /// A skill not usable on enemies targets the attacker's own team.
    /// </summary>
    private TeamIdx targetTeamIdx(TeamIdx attacker_team_idx, Boolean can_be_used_on_enemy)
    {
        if (can_be_used_on_enemy)
            return attacker_team_idx == TeamIdx.TEAM_IDX_FIRST ? TeamIdx.TEAM_IDX_SECOND : TeamIdx.TEAM_IDX_FIRST;
        return attacker_team_idx;
    }

    void onMagicUsed()
    {
        cur_battle = CurState.cur_battle_processor;

        // A missing processor is raised as a client error rather than only logged.
        if (cur_battle == null)
        {
            ClientEventManagerBase.invokeError("BattleController.OnMagicUsed()   CurState.cur_battle_processor == null");
            return;             
        }
        BattleUnit attacker = cur_battle.curUnit;
        if (attacker == null)
        {
            Dbg.logErr("BattleController.OnMagicUsed()   cur_battle.curUnit is null");
            return;
        }
        byte cur_unit_idx = attacker.idxInUnitsOrder;
        Dbg.logFormat("BattleController.OnMagicUsed()   cur_battle {0}   cur_unit_idx {1}", cur_battle, cur_unit_idx);

        units_order = cur_battle.units_order;

        UsedMagicInfo umi = cur_battle.umi;
        SkillItem magic_item = GlobalCache.getSkillItem(umi.skill_item_id);
        // The cooldown is refreshed for every magic use. The skill is shown on screen only when an
        // enemy used it.
        Managers.battlePanel().skills.refreshSkillsCooldown(magic_item.skill_item_id, umi.is_magic_item);

        if(!BattleModel.isInViewerTeam(attacker.teamIdx))
            Managers.battlePanel().skills.showEnemySkill(umi.skill_item_id, umi.is_magic_item);

        if (magic_item.isMultiple)
        {
            TeamIdx target_team_idx = targetTeamIdx(attacker.teamIdx, magic_item.canBeUsedOnEnemy);
            Dbg.logFormat("    multiple magic.   target_team_idx {0}", target_team_idx);

            List<BattleUnit> targeted_units = new List<BattleUnit>();

            for (byte i = 0; i < units_order.Count; i++)
            {
                BattleUnit unit = units_order[i];

                // A skill usable on both sides hits every unit in units_order, whatever its team.
                if (magic_item.canBeUsedBoth || unit.teamIdx == target_team_idx)
                    targeted_units.Add(unit);
            }

            heroes_battle_controller.makeMultipleMagicHit(attacker, targeted_units, magic_item.skill_item_id);
            // The list is cleared once the controller call returns; the controller does not keep
            // it.
            targeted_units.Clear();
        }
        else
        {
            // A single-target skill takes its target from the index the server sent.
            byte target_idx = umi.target_unit_idx;
            Dbg.logFormat("    single magic.   target_idx {0}", target_idx);
            BattleUnit target = units_order[target_idx];

            if (target != null)
                heroes_battle_controller.makeMagicHit(attacker, target, magic_item.skill_item_id);
            else
                Dbg.logErr("BattleController.OnMagicUsed()   u2 is null,    target_idx {0}", target_idx);
        }

        // The animation index is passed to the heroes controller after the hit call has been
        // issued.
        heroes_battle_controller.setMagAnimationIdx(cur_battle.cur_animation_idx);
    }

    void onBattleState()
    {
        cur_battle = CurState.cur_battle_processor;
        Dbg.logFormat("BattleController.OnBattleState()   {0}", cur_battle);
        Dbg.logFormat("     cur_unit idx {0}", cur_battle.curUnit.idxInUnitsOrder);

        units_order = cur_battle.units_order;

        BattleMove move = cur_battle.last_move;

        // The heroes controller gets the raw move before any unit lookup, so it sees it even when
        // the attacker turns out to be null.
        heroes_battle_controller.OnBattleState(move);

        byte attacker_idx = move.attacker_unit_idx;
        byte target_idx = move.target_unit_idx;

        BattleUnit attacker = units_order[attacker_idx];

        if (attacker == null)
        {
            Dbg.logErr("BattleController.onBattleState()   u1 is null,   attacker_idx {0}", attacker_idx);
            return;
        }

        heroes_battle_controller.setHitAnimationIdx(cur_battle.cur_animation_idx);
        Managers.battlePanel().skills.hideSkills();

        if (is_show_wait_timer)
        {            
            // Uses curUnit, the unit to act next, so the timer switches to the side whose turn it
            // is now.
            Managers.battlePanel().arena.setTimerArenaMove(cur_battle.curUnit.teamIdx);
        }

        // A move without a target only plays the skip for the attacker and ends here.
        if (move.noTarget)
        {
            heroes_battle_controller.skipHit(attacker);
            return;
        }

        if (move.isMassTarget)
        {
            List<BattleUnit> targeted_units = new List<BattleUnit>();

            for (byte i = 0; i < units_order.Count; i++)
            {
                BattleUnit unit = units_order[i];

                // A mass hit takes every unit not on the attacker's team.
                if (unit.teamIdx != attacker.teamIdx)
                    targeted_units.Add(unit);
            }

            heroes_battle_controller.makeMultipleHit(attacker, targeted_units, move.wasCrit);
            targeted_units.Clear();
        }
        else
        {
            BattleUnit target = units_order[target_idx];

            if(target != null)
                heroes_battle_controller.makeHit(attacker, target, move.wasCrit);
            else
                Dbg.logErr("BattleController.onBattleState()   u2 is null,    target_idx {0}", target_idx);
        }
        
    }

    public void initBattleSpeed(float battle_speed)
    {
        // Values outside 1 to 2 fall back to 1: 3 becomes 1, while 1.5 is kept.
        if (battle_speed < 1f || battle_speed > 2f)
            battle_speed = 1f;
        
        // Needs units_order from processor info. Units without an animation controller are
        // skipped.
        for (byte i = 0; i < units_order.Count; i++)
        {
            AnimationControllerBase c = HeroesBattleController.getCharacterAnimController(units_order[i]);
            if(c != null) c.initBattleSpeed(battle_speed);
        }
    }

    private void onBattlePlayerSurrendered(BigUid uid)
    {
        // The viewer's own surrender is not announced.
        if (uid.uid == GlobalCache.p_viewer.uid.uid)
            return;

        Managers.dlgManager().CloseAllDlg();
        Managers.mainCameraManager().setActiveBlur(false);
        Managers.dlgManager().AddDlgEnemySurrendered(uid);
    }

    //  При клинч-боссах завершение боя - после нокаута + приходии BossesWonCounter
    private enum BossFinishBattleStatus
    {
        /// <summary>
        /// Reset to this value in every OnEnable.
        /// </summary>
        UNKNOWN = 0,
        DELAY_AND_ANIMATION,// задержка и выводить диалог надо в случае
        BOSS_COUNT_WON,     // пришло сообщение о количестве, боёв, но не закончена задержка после боя
    }

    void onBattleFinished()
    {
        Managers.battlePanel().onBattleFinished(); 
        battleEnd();            
    }

    public void onBattleAlreadyFinished()
    {
        // An already finished tutorial battle disconnects. Any other battle is handled as a
        // terminated one.
        if (CurState.cur_battle_base != null && CurState.cur_battle_base.isTutorialBattle)
        {
            NetworkErrorProcessor.disconnectAll();
            return;
        }
        onBattleIsTerminated();
    }

    void onBattleIsTerminated()
    {
        // A non-tutorial battle disconnects unless the viewer's tutorial info reports
        // isTaskNoTask. In every other case, including a null battle, the battle is finished and
        // submitted locally.
        if (CurState.cur_battle_base != null && !CurState.cur_battle_base.isTutorialBattle && !GlobalCache.p_viewer.tutorial_info.isTaskNoTask)
        {
            NetworkErrorProcessor.disconnectAll();
            return;
        }
        else
        {
            onBattleFinished();
            onSubmitBattleFinished();
        }
    }

    public void onBattleMainResult()
    {
        bool now_story_talk = Managers.storyManager().nowStoryTalk;
        Dbg.logFormat("BattleController.onBattleMainResult()   nowStoryTalk {0}", now_story_talk);

        // During a story talk the result animations and dialog are not started from here.
        if (now_story_talk)
            return;

        StartCoroutine(delayBattleMainResult());
    }

    IEnumerator delayBattleMainResult()
    {
        TeamIdx team_idx_win = CurState.battle_result.team_won;
        Boolean player_won = BattleModel.isInViewerTeam(team_idx_win);

        // The losing viewer's chests are dropped at once, before the two-second pause.
        if(!player_won)
            heroes_battle_controller.heroesBattleChests().dropAllBattleChest();
        
        // Platform selection is disabled before the pause so units can no longer be picked.
        HeroesBattlePlatform.setAllPlatformSelectDisable();
        yield return new WaitForSeconds(2f);

        Managers.audioManager().playBackground(player_won ? SoundBackgroundId.VICTORY_PLAYER_TEAM : SoundBackgroundId.VICTORY_PLAYER_IDLE);        
        
        if (units_order != null)
        {
            for (byte i = 0; i < units_order.Count; i++)
            {
                BattleUnit unit = units_order[i];
                AnimationControllerBase controller = HeroesBattleController.getCharacterAnimController(unit);

                // показываем смерть у не убитых юнитов
                if (controller != null && !unit.isAlive && controller.isVisuallyAlive)
                    controller.showDeathAnimation();

                // делаем анимацию победы для выжившей команды
                else if(unit != null && unit.teamIdx == team_idx_win)
                    heroes_battle_controller.makeCelebrateAnimation(controller);
            }
        }

        // A longer wait is used when any chest was opened, giving the reward icons time to fly.
        if (Managers.heroesBattleController().heroesBattleChests().openAllBattleChest()) 
            yield return new WaitForSeconds(2.5f);
        else            
            yield return new WaitForSeconds(1.0f);

        Managers.blockedGUI().checkServerBlock();
        AddDlgBattleMainResult();
    }

    private void AddDlgBattleMainResult()
    {
        Dbg.log("BattleController.AddDlgBattleMainResult()", true);
        if (CurState.cur_battle_base == null)
        {
            Dbg.log("BattleController.AddDlgBattleMainResult()   CurState.cur_battle_base == null", true);
            return;
        }
        switch (CurState.cur_battle_base.battle_type)
        {
            case BattleType.BOSS_BATTLE: 
                // Boss handshake: whichever of this method and onBossesWonCount runs second shows
                // the prize dialog with the count.
                if (boss_status == BossFinishBattleStatus.BOSS_COUNT_WON) // битва, счетчик уже пришел
                    Managers.dlgManager().addDlgBossPrize(GlobalCache.p_viewer.bosses.bosses_won_count);
                else
                    boss_status = BossFinishBattleStatus.DELAY_AND_ANIMATION;

                // Whenever the first team won, the prize dialog is also added here with the stored
                // bosses-won count.
                if (CurState.battle_result != null && (CurState.battle_result.team_won == TeamIdx.TEAM_IDX_FIRST))
                    Managers.dlgManager().addDlgBossPrize(GlobalCache.p_viewer.bosses.bosses_won_count);
                break;

            default:
                // A mission that awards an Invictus armor part shows that award in place of the
                // victory dialog.
                if (hasInvictusPart())
                    Managers.dlgManager().addDlgAwardInvictusArmor(InvictusArmorModel.lastPart()); 
                else
                    AddDlgVictory();
                break;
        }        
    }

    public void AddDlgVictory()
    {
        Managers.dlgManager().addDlgVictory(CurState.battle_result, CurState.cur_battle_base.battle_type);
    }

    /// <summary>
    /// Returns false for a null battle, a non-mission battle or a battle the viewer's team lost. It
    /// reads CurState.battle_result, so that result must already exist.
    /// </summary>
    private Boolean hasInvictusPart()
    {
        // неизвестный тип битвы ()
        BattleBase battle = CurState.cur_battle_base;
        if (battle == null)
            return false;

        // это не миссия
        if (!battle.isMission)
            return false;

        // выигран не бой игрока
        if (!BattleModel.isInViewerTeam(CurState.battle_result.team_won))
            return false;

        return battle.battle_awards.hasInvictusArmor();
    }

    void onBossesWonCount(byte bosses_won_count, int time_from_prize_got)
    {
        // If AddDlgBattleMainResult has already marked the end, the dialog is shown now with the
        // count just received. Otherwise the count is recorded for later.
        if (boss_status == BossFinishBattleStatus.DELAY_AND_ANIMATION) // битва уже окончилась...
            Managers.dlgManager().addDlgBossPrize(bosses_won_count);
        else
            boss_status = BossFinishBattleStatus.BOSS_COUNT_WON;
    }

    public void onSubmitBattleFinished()
    {
        // Does nothing outside the battle location, so a repeated submit after leaving has no
        // effect.
        if (CurState.cur_location != SceneLocationId.LOC_BATTLE)
            return;

        Dbg.log("BattleController.onSubmitBattleFinished()", true);
        heroes_battle_controller.deInit();
        // Cleared so OnDisable does not call deInit again.
        is_hero_init = false;

        Managers.battlePanel().setActiveAllContent(false);
        Managers.mainCameraManager().setActiveBlur(false);
        Managers.particleHelper().despawnAllParticles();

        // The elite award dialog is shown only while the battle scene is still loaded.
        if (Managers.scnManager().checkScene(SceneLocationId.LOC_BATTLE) && BattleModel.hasEliteAward())
        {
            Managers.dlgManager().addDlgAward(CurState.cur_battle_base.eliteAwards, DialogsS.DLG_AWARD_COMMON_DESC_ELITE_CHEST);
        }

        // если блокировка уже есть мы только что переподключались, не надо двигать битву
        if (NetworkErrorProcessor.isNowReconnect) return;

        // возвращаем в контроллер где слушаем блокировку
        Managers.blockedGUI().unblockLoading();
        Managers.scnManager().returnToPrevLocation(false);

    }

    /// <summary>
    /// The same teardown as a submitted finish, but it does not leave the location or unblock
    /// loading.
    /// </summary>
    private void disconectFromBattle()
    {
        onBattleFinished();
        heroes_battle_controller.deInit();
        is_hero_init = false;

        Managers.battlePanel().setActiveAllContent(false);
        Managers.mainCameraManager().setActiveBlur(false);
        Managers.particleHelper().despawnAllParticles();
    }

    private void battleLocationLoaded(BattleLocationId battle_location_id)
    {
        // Tints every platform to match the battle location that was loaded.
        HeroesBattlePlatform.setAllPlatformLocationColor(battle_location_id);
    }
}
