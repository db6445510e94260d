/*
 * Drives the arena-panel tutorial steps by placing a helper finger on buttons of the panel
 * returned by Managers.arenaPanelUI(). Each helper method first calls initialize with a lambda
 * that calls the same method again with the same arguments, and places nothing when initialize
 * returns false. The offline step does not point at anything right away: it waits for one of two
 * UIEventManager events. Whichever event arrives first removes both subscriptions. Then it either
 * points at a variant battle button or moves the tutorial to the next task.
 */
using UnityEngine;

public class ArenaPanelTutorial : TutorialBase
{
    public void arena1X1Tutorial()
    {
        helperClickBtnArena1X1Rate(FingerId.TUTORIAL);
    }

    public void arenaOfflineTutorial()
    {
        // Both handlers remove both subscriptions, so only the first of the two events to arrive
        // is handled, and it is handled once.
        UIEventManager.setArenaOfflineVariants += helperClickBtnArenaOfflineBattle;
        UIEventManager.setArenaOfflineNoVariantsFound += helperChangeTutorialTaskToNext;
    }

    public void helperClickBtnClose(FingerId finger_id)
    {
        // The lambda passed to initialize calls this same method again with the same finger. A
        // false result ends the call here with no finger added.
        if (!initialize(() => { helperClickBtnClose(finger_id); })) { return; }

        ButtonScript btn = Managers.arenaPanelUI().GetComponent<SceneBase>().getButtonScript;
        addHelperFinger(string.Empty, btn, finger_id, "SceneLayer", false);
    }

    public void helperClickBtnOnlineArena(FingerId finger_id)
    {
        if (!initialize(() => { helperClickBtnOnlineArena(finger_id); })) { return; }

        ButtonScript btn = Managers.arenaPanelUI().btn1x1Arena;
        addHelperFinger(string.Empty, btn, finger_id, "SceneLayer", false);
    }

    public void helperClickBtnOfflineArena(FingerId finger_id)
    {
        if (!initialize(() => { helperClickBtnOfflineArena(finger_id); })) { return; }

        ButtonScript btn = Managers.arenaPanelUI().btnOfflineArena;
        addHelperFinger(string.Empty, btn, finger_id, "SceneLayer", false);
    }

    public void helperClickBtnArena1X1Rate(FingerId finger_id)
    {
        if (!initialize(() => { helperClickBtnArena1X1Rate(finger_id); })) { return; }

        ButtonScript btn = Managers.arenaPanelUI().arena1x1.btnRate;
        addHelperFinger(string.Empty, btn, finger_id, "SceneLayer", false);
    }

    void helperClickBtnArenaOfflineBattle()
    {
        // Both subscriptions are removed before initialize is called, so they are gone even when
        // initialize returns false and the method stops early.
        UIEventManager.setArenaOfflineVariants -= helperClickBtnArenaOfflineBattle;
        UIEventManager.setArenaOfflineNoVariantsFound -= helperChangeTutorialTaskToNext;

        if (!initialize(() => { helperClickBtnArenaOfflineBattle(); })) { return; }

        // An empty brigade skips the finger entirely, and the tutorial moves straight to its next
        // task.
        if (MissionModel.brigadeNoUnits())
        {
            Managers.tutorialManager().changeTutorialTaskToNext();
            return;
        }

        ButtonScript btn = Managers.arenaPanelUI().arenaOffline.findVariantBattleBtn();

        // When no variant battle button is found, the tutorial also moves on instead of pointing
        // at nothing.
        if (btn == null)
        {
            Managers.tutorialManager().changeTutorialTaskToNext();
        }
        else
        {
            addHelperFinger(string.Empty, btn, finger_id, "SceneLayer", false);

            if (Managers.tutorialManager().nowThisTutorialTask(TutorialTask.TT_ARENA_OFFLINE))
            {
                Managers.helpManager().skipRoad();

                // The delegate is assigned, not added, so it replaces any earlier action on this
                // button. The task then advances when the button's destroy-click action runs, and
                // only while TT_ARENA_OFFLINE is the current task.
                btn.action_click_destroy = delegate
                {
                    Managers.tutorialManager().changeTutorialTaskToNext();
                };
            }
        }
    }

    void helperChangeTutorialTaskToNext()
    {
        UIEventManager.setArenaOfflineVariants -= helperClickBtnArenaOfflineBattle;
        UIEventManager.setArenaOfflineNoVariantsFound -= helperChangeTutorialTaskToNext;

        Managers.tutorialManager().changeTutorialTaskToNext();
    }
}
