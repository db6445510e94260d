/*
 * Drives the in-game hints. On each scene change it picks a hint for the current location, unless
 * a scripted tutorial is playing: a pointer to the next mission, advice after a lost mission
 * battle, or an offer to buy energy. All hints share one current help task, which keeps the
 * next-mission pointer off while it is set and is reset to none when a default help talk ends. A
 * second mechanism, the road, stores a target location and, on each scene change, points at the
 * button one step closer until the target is reached and its callback runs.
 */
using UnityEngine;
using System;

public class HelpManager : MonoBehaviour 
{
    /// <summary>
    /// Identifies the active hint. It is stored in cur_help_task, where HELP_TASK_NONE means no
    /// hint is active and lets the next-mission pointer run.
    /// </summary>
    public enum HelpTask : byte
    {
        HELP_TASK_NONE,
        HELP_TASK_NEXT_MISSION,
        HELP_TASK_PUT_ON_RUNES,
        HELP_TASK_BATTLE_FAST_BATTLE,
        HELP_TASK_BATTLE_AUTO_BATTLE_LITE,
        HELP_TASK_BATTLE_AUTO_BATTLE,
        HELP_TASK_BATTLE_SHOW_SKILL_INFO,
        HELP_TASK_BATTLE_SHOW_AVA_0,
        HELP_TASK_BATTLE_SHOW_AVA_1,
        HELP_TASK_BATTLE_SHOW_UNITS_ORDER,
        HELP_TASK_FIGHT_ADVICES_MISSION,
        HELP_TASK_FIGHT_PREV_MISSION,
        HELP_TASK_FIND_MISSION,
    }

    public static float DELAY_BEFORE_HELPER = 0.8f;
    public static float DELAY_BEFORE_HELPER_BASE = 0.8f;
    /// <summary>
    /// Delays returned by delayBeforeHelperBattle for mission numbers 1 to 5. Being public static
    /// and not readonly, they can be changed at run time for every instance.
    /// </summary>
    public static float DELAY_BEFORE_HELPER_BATTLE_1 = 1.3f;
    public static float DELAY_BEFORE_HELPER_BATTLE_2 = 2.000f;
    public static float DELAY_BEFORE_HELPER_BATTLE_3 = 2.5f;
    public static float DELAY_BEFORE_HELPER_BATTLE_4 = 2.9f;
    public static float DELAY_BEFORE_HELPER_BATTLE_5 = 3.8f;

    /// <summary>
    /// Changed only through setHelpTask, so every change is logged.
    /// </summary>
    private HelpTask cur_help_task;

    public int help_battle_show_ava_showed_count;
    public int help_battle_auto_battle_showed_count;
    public int help_battle_show_unit_order_showed_count;

    /// <summary>
    /// Current road target. A location of LOC_DEFAULT means no road is active.
    /// </summary>
    private HelpRoadStruct cur_help_road_struct;


    /// <summary>
    /// Scene-change hints are not hooked here. They start only once the game reports it was
    /// initialised from the starter.
    /// </summary>
    void Awake()
    {
        SkyViewEventManager.onGameWasInitFromStarter += onGameWasInitFromStarter;
    }   
    
    /// <summary>
    /// Hooks scene changes, then runs the check once at once, so the location already shown gets
    /// its hint without waiting for the next change.
    /// </summary>
    void onGameWasInitFromStarter()
    {
        SkyViewEventManager.viewSceneSet += onViewSceneSet;
        onViewSceneSet();        
    }

    /// <summary>
    /// Undoes the init hook and clears every hint state: help task, next-mission pointer and road
    /// through skipHelpers, then the static help mode flag.
    /// </summary>
    public void onReconnect()
    {
        SkyViewEventManager.viewSceneSet -= onViewSceneSet;

        skipHelpers();
        stopHelperNextMission();
        setHelpMode(false);        
    }

    // help_task ==================
    public void setHelpTask(HelpTask help_task)
    {
        Dbg.logFormat("HelpManager.setHelpTask( HelpTask {0} )", help_task);
        cur_help_task = help_task;
    }

    public HelpTask curHelpTask
    {
        get { return cur_help_task; }
    }

    public bool isHelpTask(HelpTask help_task)
    {
        return (curHelpTask == help_task);
    }

    // ============================


    public void skipHelpers()
    {
        Dbg.log("HelpManager.skipHelpers()", true);

        setHelpTask(HelpTask.HELP_TASK_NONE);
        stopHelperNextMission();

        skipRoad();
    }

    /// <summary>
    /// Shows a dialogue line from the hero girl with the camera and scene locked in tutorial mode.
    /// Null or empty text shows nothing and locks nothing. Without a callback, closing the talk
    /// runs unblockMainCameraMove. A supplied callback replaces it, so the camera stays blocked and
    /// the help task stays set unless that callback changes them.
    /// </summary>
    public void showHelpTalk(string help_str, Action callback = null)
    {
        if (String.IsNullOrEmpty(help_str))
        {
            return;
        }

        Managers.mainCameraManager().setBlockMove(true, true);
        Managers.scnManager().setSceneTutorial(true);

        Managers.tutorialPanel().initPanelTalk(help_str, BarrackItemId.HERO_LIFESTEALER_GIRL, true, false, callback == null ? unblockMainCameraMove : callback);
    }

    /// <summary>
    /// Default end of a help talk. It releases camera and scene and clears the help task, then
    /// re-runs the location check, so a pending next-mission pointer can appear now that the task
    /// is none.
    /// </summary>
    void unblockMainCameraMove()
    {
        Managers.mainCameraManager().setBlockMove(false, true);
        Managers.scnManager().setSceneTutorial(false);

        setHelpTask(HelpTask.HELP_TASK_NONE);
        onViewSceneSet();
    }

    /// <summary>
    /// Passes the current view location as both the previous and the new location, so on this path
    /// prev_location always equals new_location.
    /// </summary>
    public void onViewSceneSet()
    {
        onViewSceneSet(Managers.scnManager().view_location, Managers.scnManager().view_location);
    }

    /// <summary>
    /// While a scripted tutorial plays, no location hint starts. The main menu gets the castle
    /// next-mission pointer, the mission map gets the after-battle or next-mission hint, and hero
    /// info gets the buy-energy hint; other locations get nothing.
    /// </summary>
    private void onViewSceneSet(SceneLocationId prev_location, SceneLocationId new_location)
    {
        if (Managers.tutorialManager().playTutorial) 
        {
            return;
        }

        switch (new_location)
        {
            case SceneLocationId.LOC_MAINMENU:
                helperNextMissionInCastle();
                break;

            case SceneLocationId.LOC_MISSIONS:
                helperInMissionMap(prev_location);
                break;

            case SceneLocationId.LOC_HERO_INFO:
                checkHelperBuyEnergy();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Chooses an in-battle hint for missions never won; other battles get nothing. On map 0,
    /// missions 3, 4, 6, 8 and 15 set a battle help task and open the battle panel talk; for
    /// example, mission 15 reuses the units order hint of mission 4. Every other mission, on any
    /// map, gets the story talk instead and no battle hint.
    /// </summary>
    public void initBattleHelper()
    {
        var battle_mission = CurState.cur_battle_base as BattleMission;
        if (battle_mission == null)
        {
            return;
        }

        MissionId mission_id = battle_mission.mission_id;

        if (MissionModel.isFightMissionPassedAtLeastOnce(mission_id.map_id, mission_id.mission_id))
        {
            return;
        }

        switch (mission_id.map_id)
        {
            case 0:
                switch (mission_id.mission_id)
                {
                    case 3:
                        setHelpTask(HelpTask.HELP_TASK_BATTLE_SHOW_SKILL_INFO);
                        break;

                    case 4:
                        setHelpTask(HelpTask.HELP_TASK_BATTLE_SHOW_UNITS_ORDER);
                        break;

                    case 6:
                        setHelpTask(HelpTask.HELP_TASK_BATTLE_AUTO_BATTLE_LITE);
                        break;

                    case 8:
                        setHelpTask(HelpTask.HELP_TASK_BATTLE_AUTO_BATTLE);
                        break;

                    case 15:
                        setHelpTask(HelpTask.HELP_TASK_BATTLE_SHOW_UNITS_ORDER);
                        break;

                    default:
                        Managers.storyManager().showStoryTalk(mission_id);
                        return;
                }

                break;

            default:
                Managers.storyManager().showStoryTalk(mission_id);
                return;
        }

        Managers.battlePanel().tutorial().showTalk();
    }

    //! Сколько раз подряд пользователь потерял бой на миссии.
    public int loose_battle_count
    {
        // Raised by helperAfterBattle on each lost mission battle and set back to 0 there only
        // when a loss hint was shown. HelpManagerCommon compares it against its threshold of 2.
        get;
        private set;
    }

    //! Мощность последнего боя на миссии.
    public ulong last_mission_power
    {
        // Set from MissionModel.fightMissionPower on each loss. helperAfterLooseBattlePrev
        // proposes an easier mission only when this value is above that mission's power.
        get;
        private set;
    }

    /// <summary>
    /// On a loss it updates the counter and the power before asking HelpManagerCommon, so those
    /// checks see the current loss. It returns true only when a hint was shown, which makes
    /// helperInMissionMap skip the next-mission pointer.
    /// </summary>
    bool helperAfterBattle()
    {
        BattleBase battle_base = CurState.cur_battle_base;
        if (battle_base == null)
        {
            return false;
        }

        if (!battle_base.isMission)
        {
            return false;
        }

        // Бой закончен, должен быть результат
        if (CurState.battle_result == null)
        {
            return false;
        }

        // Маг не победил
        if (!BattleModel.isInViewerTeam(CurState.battle_result.team_won))
        {
            loose_battle_count++;

            MissionId mission_id = (battle_base as BattleMission).mission_id;
            last_mission_power = MissionModel.fightMissionPower(mission_id);

            if (HelpManagerCommon.helperAfterLooseBattle(mission_id))
            {
                // Counting starts over once a hint appears, so a count-based hint again needs two
                // more losses in a row.
                loose_battle_count = 0;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only raises a flag on the hero info tutorial. canBuyEnergy is true while the viewer lacks
    /// level 14.
    /// </summary>
    void checkHelperBuyEnergy()
    {
        if (HelpManagerCommon.canBuyEnergy())
        {
            Managers.charEditPanel().tutorial().showHelperBuyEnergy = true;
        }
    }

    /// <summary>
    /// Record which next-mission pointer was started, so stopHelperNextMission stops only the
    /// coroutine that is running.
    /// </summary>
    public bool show_next_mission_map { get; private set; }
    public bool show_next_mission_castle { get; private set; }

    /// <summary>
    /// The after-battle hint is tried only when coming from a battle. If it shows, the next-mission
    /// pointer is skipped for this visit.
    /// </summary>
    void helperInMissionMap(SceneLocationId prev_location)
    {
        if (prev_location == SceneLocationId.LOC_BATTLE)
        {
            if (helperAfterBattle())
            {
                return;
            }
        }

        checkHelperNextMission();
    }

    /// <summary>
    /// The pointer may run only when no help task is set and no tutorial plays; otherwise any
    /// running pointer is stopped.
    /// </summary>
    void checkHelperNextMission()
    {
        if (isHelpTask(HelpTask.HELP_TASK_NONE) && !Managers.tutorialManager().playTutorial)
        {
            helperNextMission();
        }
        else
        {
            stopHelperNextMission();
        }
    }

    void helperNextMission()
    {
        Dbg.log("HelpManager.helperNextMission()", true);

        // The flag is stored even when false, which clears any earlier value.
        show_next_mission_map = HelpManagerCommon.helperNextMission();
        if (!show_next_mission_map)
        {
            return;
        }

        Managers.scnManager().setSceneTutorial(true);
        Managers.missionPanel().tutorial().helperClickNextMission();
    }

    /// <summary>
    /// Castle version of the pointer. HelpManagerCommon allows it only while the viewer lacks level
    /// 8.
    /// </summary>
    void helperNextMissionInCastle()
    {
        Dbg.log("HelpManager.helperNextMissionInCastle()", true);

        show_next_mission_castle = HelpManagerCommon.helperNextMissionInCastle();
        if (!show_next_mission_castle)
        {
            return;
        }

        Managers.scnManager().setSceneTutorial(true);
        Managers.mainMenuSceneryUI().tutorial().helperClickNextMission();
    }

    /// <summary>
    /// Works even when nothing runs. Coroutines are stopped only for the flags that are set, then
    /// both flags are cleared and the next-mission finger is removed.
    /// </summary>
    public void stopHelperNextMission()
    {
        Dbg.log("HelpManager.stopHelperNextMission()", true);

        if (show_next_mission_map)
        {
            Managers.missionPanel().tutorial().stopCoroutineHelper();
        } 
        if (show_next_mission_castle)
        {
            Managers.mainMenuSceneryUI().tutorial().stopCoroutineHelper();
        }

        show_next_mission_map = false;
        show_next_mission_castle = false;
        Managers.tutorialPanel().deleteHelperFinger(FingerId.HELP_NEXT_MISSION, true);
    }

    /// <summary>
    /// Marks a tutorial as playing, which blocks location hints in onViewSceneSet. After the talk
    /// it points at the brigade button, with the rune tutorial as the follow-up.
    /// </summary>
    public void helperPutOnRunes()
    {
        Managers.tutorialManager().setPlayTutorial(true);

        setHelpTask(HelpTask.HELP_TASK_PUT_ON_RUNES);

        showHelpTalk(TutorialS.TUTORIAL_TASK_GIRL_TALK_6, () => 
        {
            Managers.upPanel().tutorial().helperClickBtn(FastMenuBtn.BTN_BRIGADE, Managers.tutorialManager().runeTutorial, FingerId.HELP_NEXT_MISSION);
        });
    }

    /// <summary>
    /// Proposes an easier mission. After the talk, the finger opens prev_mission_id on the mission
    /// panel.
    /// </summary>
    public void helperPrevMission(MissionId prev_mission_id)
    {
        Managers.tutorialManager().setPlayTutorial(true);

        setHelpTask(HelpTask.HELP_TASK_FIGHT_PREV_MISSION);

        showHelpTalk(TutorialS.HELPER_FIGHT_PREV_MISSION, () => 
        {
            helperOpenMission(prev_mission_id);
        });
    }

    /// <summary>
    /// Stops the next-mission pointer first, because both use FingerId.HELP_NEXT_MISSION and
    /// stopping it deletes that finger.
    /// </summary>
    public void helperFindMission(MissionId mission_id)
    {
        stopHelperNextMission();
        setHelpTask(HelpTask.HELP_TASK_FIND_MISSION);
        helperOpenMission(mission_id);
    }

    /// <summary>
    /// Points at the next mission in the boss or crusade scene. In any other scene only the task
    /// and tutorial flags are set and no finger appears.
    /// </summary>
    public void helperFindMission()
    {
        stopHelperNextMission();
        setHelpTask(HelpTask.HELP_TASK_FIND_MISSION);
        Managers.scnManager().setSceneTutorial(true);
        Managers.tutorialManager().setPlayTutorial(true);

        if (Managers.scnManager().checkScene(SceneLocationId.LOC_BOSS))
        {
            // The next boss is one past the won count. The byte cast keeps only the low 8 bits of
            // the sum.
            Managers.bossPanel().tutorial().helperClickMission((byte)(GlobalCache.p_viewer.bosses.bosses_won_count + 1), FingerId.HELP_NEXT_MISSION);
        }
        else if (Managers.scnManager().checkScene(SceneLocationId.LOC_CRUSADE))
        {
            // Stays on the current crusade mission once the last one is done, otherwise moves one
            // on; for example, current 3 with the last not done gives 4.
            byte mission_id = GlobalCache.p_viewer.crusade.cur_crusade_mission_id;
            if (!CrusadeModel.isLastCrusadeMissionDone())
            {
                ++mission_id;
            }
            Managers.crusadePanel().tutorial().helperClickMission(mission_id, FingerId.HELP_NEXT_MISSION);
        }
    }

    /// <summary>
    /// Sets tutorial mode before placing the mission panel finger. Shared by helperPrevMission and
    /// helperFindMission.
    /// </summary>
    void helperOpenMission(MissionId mission_id)
    {
        Managers.scnManager().setSceneTutorial(true);
        Managers.tutorialManager().setPlayTutorial(true);

        Managers.missionPanel().tutorial().helperClickMission(mission_id, FingerId.HELP_NEXT_MISSION);
    }

    // =================

    public static float delayBeforeHelperBattle()
    {
        // Picks by mission number only and ignores the map: mission 4 on any map gives 2.9, and
        // missions above 5 fall back to the mission 1 value of 1.3.
        BattleBase battle_base = CurState.cur_battle_base;
        if (battle_base == null || !battle_base.isMission)
        {
            return DELAY_BEFORE_HELPER_BASE; // Случай такой вроде никогда и не бывает, если что должно быть и больше
        }

        BattleMission battle_mission = battle_base as BattleMission;

        switch (battle_mission.mission_id.mission_id)
        {
            case 1:
                return DELAY_BEFORE_HELPER_BATTLE_1;

            case 2:
                return DELAY_BEFORE_HELPER_BATTLE_2;

            case 3:
                return DELAY_BEFORE_HELPER_BATTLE_3;

            case 4:
                return DELAY_BEFORE_HELPER_BATTLE_4;

            case 5:
                return DELAY_BEFORE_HELPER_BATTLE_5;

            default:
                return DELAY_BEFORE_HELPER_BATTLE_1;
        }
    }

    // =================
    // ===  Дорога  ===

    public HelpRoadStruct helpRoadStruct
    {
        get { return cur_help_road_struct; }
        set { cur_help_road_struct = value; }
    }
                                    
    /// <summary>
    /// Static, so one flag covers all instances. It is read through isHelpMode and cleared by
    /// onReconnect.
    /// </summary>
    static bool is_help_mode;
    public static bool isHelpMode { get { return is_help_mode; } }

    public static void setHelpMode(bool value)
    {
        Dbg.logFormat("HelpManager.setHelpMode( is_help_mode {0} )", value);
        is_help_mode = value;
    }

    /// <summary>
    /// Removes the handler first, so repeated calls never leave it subscribed twice. A LOC_DEFAULT
    /// target leaves it removed, which is how skipRoad ends a road. Otherwise the handler runs once
    /// at once for the current location instead of waiting for the next scene change.
    /// </summary>
    public void setRoadToLocation(HelpRoadStruct help_road_struct)
    {
        SkyViewEventManager.viewSceneSet -= viewSceneSet;

        helpRoadStruct = help_road_struct;
        if (helpRoadStruct.location == SceneLocationId.LOC_DEFAULT)
        {
            Dbg.log("HelpManager.setRoadToLocation()   helpRoadStruct.location == SceneLocationId.LOC_DEFAULT", true);
            return;
        }

        SkyViewEventManager.viewSceneSet += viewSceneSet;

        viewSceneSet(Managers.scnManager().view_location, Managers.scnManager().view_location);        
    }

    /// <summary>
    /// Ends the road by setting a LOC_DEFAULT target through Managers.helpManager(), then removes
    /// every helper finger, not only the road finger.
    /// </summary>
    public void skipRoad()
    {
        Managers.helpManager().setRoadToLocation(new HelpRoadStruct(SceneLocationId.LOC_DEFAULT, BarrackItemId.NO_HERO_ID, null, null));
        Managers.tutorialPanel().deleteAllHelperFingers();
    }

    /// <summary>
    /// Re-evaluates the stored road for the current location without changing it. Nothing happens
    /// when no road is set.
    /// </summary>
    public void setLastRoadToLocation()
    {
        if (helpRoadStruct.location == SceneLocationId.LOC_DEFAULT)
        {
            return;
        }
        viewSceneSet(Managers.scnManager().view_location, Managers.scnManager().view_location);
    }

    /// <summary>
    /// One-shot handler: it removes itself before re-running the road, so it fires once for each
    /// subscription.
    /// </summary>
    private void loadingComplete()
    {
        UIEventManager.loadingComplete -= loadingComplete;
        setLastRoadToLocation();
    }
    
    /// <summary>
    /// Advances the road one step. While any dialog is shown it does nothing and waits for a later
    /// call. It removes the previous road finger. At the target it runs the callback, deferring it
    /// until loading completes if the GUI is blocked for loading. The handler stays subscribed
    /// after arrival, so each later scene change at the target runs the callback again until the
    /// road is reset.
    /// </summary>
    void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location)
    {
        Dbg.logFormat("HelpManager.viewSceneSet( prev_location {0}  new_location {1} )  any_dlg_show {2}", prev_location, new_location, Managers.dlgManager().anyDlgShown);

        if (Managers.dlgManager().anyDlgShown)
        {
            return;
        }

        Managers.scnManager().setSceneTutorial(true);
        Managers.tutorialPanel().deleteHelperFinger(FingerId.HELP_ROAD, true);

        if (new_location == helpRoadStruct.location)
        {
            if (Managers.blockedGUI().isBlockedLoading)
            {
                UIEventManager.loadingComplete += this.loadingComplete;
                return;
            }

            if (helpRoadStruct.callback != null)
            {
                helpRoadStruct.callback();
            }

            return;
        }
                
        // Elsewhere it points at the button that leads toward the target. For example, with target
        // LOC_BATTLE it points at the mission's map on the main map, then at the mission itself on
        // the mission map.
        switch (new_location)
        {
            case SceneLocationId.LOC_MAINMENU:
                Managers.mainMenuSceneryUI().tutorial().taskEnterBuilding(helpRoadStruct.location, FingerId.HELP_ROAD);
                break;

            case SceneLocationId.LOC_BATTLE:
                // Any target other than the battle itself starts with leaving the battle.
                Managers.battlePanel().tutorial().waitForExitBattle(true, false, false);
                break;

            case SceneLocationId.LOC_ARENA_BASE:
                // In the arena lobby, a target of either arena mode points at that mode's button;
                // any other target points at close.
                if (helpRoadStruct.location == SceneLocationId.LOC_ARENA_OFFLINE)
                {
                    Managers.arenaPanelUI().tutorial().helperClickBtnOfflineArena(FingerId.HELP_ROAD);
                }
                else
                if (helpRoadStruct.location == SceneLocationId.LOC_ARENA_1X1)
                {
                    Managers.arenaPanelUI().tutorial().helperClickBtnOnlineArena(FingerId.HELP_ROAD);
                }
                else
                {
                    Managers.arenaPanelUI().tutorial().helperClickBtnClose(FingerId.HELP_ROAD);
                }
                break;

            case SceneLocationId.LOC_ARENA_OFFLINE:
                Managers.arenaPanelUI().tutorial().helperClickBtnClose(FingerId.HELP_ROAD);
                break;

            case SceneLocationId.LOC_ARENA_1X1:
                Managers.arenaPanelUI().tutorial().helperClickBtnClose(FingerId.HELP_ROAD);
                break;

            case SceneLocationId.LOC_BRIGADE:
                // A hero info target points at the target unit. A missions or battle target on the
                // last open map points at the missions button. Every other case closes the
                // brigade.
                if (helpRoadStruct.location == SceneLocationId.LOC_HERO_INFO)
                {
                    Managers.brigadePanel().tutorial().helperClickForUnit(helpRoadStruct.barrack_item_id, FingerId.HELP_ROAD);
                }
                else
                if (helpRoadStruct.mission_id.map_id == MissionModel.getLastOpenMap())
                {
                    if (helpRoadStruct.location == SceneLocationId.LOC_MISSIONS || helpRoadStruct.location == SceneLocationId.LOC_BATTLE)
                    {
                        Managers.brigadePanel().tutorial().helperClickBtnMission(FingerId.HELP_ROAD);
                    }
                    else
                    {
                        Managers.brigadePanel().tutorial().helperClickBtnClose(FingerId.HELP_ROAD);
                    }
                }
                else
                {
                    Managers.brigadePanel().tutorial().helperClickBtnClose(FingerId.HELP_ROAD);
                }
                break;

            case SceneLocationId.LOC_HERO_INFO:
                Managers.charEditPanel().tutorial().helperClickBtnClose(FingerId.HELP_ROAD);
                break;

            case SceneLocationId.LOC_WORKSHOP:
                Managers.workshopPanel().tutorial().helperClickBtnClose(FingerId.HELP_ROAD);
                break;

            case SceneLocationId.LOC_MAINMAP:
                // Roads toward missions or a battle enter the mission's map; all others go back.
                if (helpRoadStruct.location == SceneLocationId.LOC_MISSIONS || helpRoadStruct.location == SceneLocationId.LOC_BATTLE)
                {
                    Managers.mapOfMapsController().tutorial().helperClickMapItem(helpRoadStruct.mission_id.map_id, FingerId.HELP_ROAD);
                }
                else
                {
                    Managers.mapOfMapsController().tutorial().helperClickBtnRevert(FingerId.HELP_ROAD);
                }
                break;

            case SceneLocationId.LOC_MISSIONS:
                // A battle target points at its mission; any other target goes back.
                if (helpRoadStruct.location == SceneLocationId.LOC_BATTLE)
                {
                    Managers.missionPanel().tutorial().helperClickMission(helpRoadStruct.mission_id, FingerId.HELP_ROAD);
                }
                else
                {
                    Managers.missionPanel().tutorial().helperClickBtnRevert(FingerId.HELP_ROAD);
                }
                break;

            case SceneLocationId.LOC_BOSS:
                Managers.bossPanel().tutorial().helperClickBtnRevert(FingerId.HELP_ROAD);
                break;

            case SceneLocationId.LOC_CRUSADE:
                Managers.crusadePanel().tutorial().helperClickBtnRevert(FingerId.HELP_ROAD);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// True only for the nine dialog types listed. A null dialog gives false, since is never
    /// matches null.
    /// </summary>
    public bool unclosedDlg(DlgBase dlg_base)
    {
        if (dlg_base is DlgAlchemy ||
            dlg_base is DlgVipInfo ||
            dlg_base is DlgVipLevelChanged ||
            dlg_base is DlgBuyOffersBasic ||
            dlg_base is DlgConfirmPayments ||
            dlg_base is DlgPaymentComplete ||
            dlg_base is DlgBuyEnergy ||
            dlg_base is DlgBuySkillPoints ||
            dlg_base is DlgStartNewCrusade)

        {
            return true;
        }

        return false;
    }
    
}
