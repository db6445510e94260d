/*
 * Guides the player through the hero info panel with helper fingers. Most helpers first call
 * initialize or initializeDelay with a way to rerun themselves and stop when it returns false.
 * They then point at a button or hand off to the tutorial of the runes, skills or inventory part.
 * Tab helpers store themselves in callbackChangedTab, so every tab change reruns them until the
 * wanted tab is open. Setting showHelperBuyEnergy subscribes or unsubscribes the handlers that
 * show the buy-energy finger while the hero lacks energy.
 */
using UnityEngine;
using System;

public class HeroInfoTutorial : TutorialBase
{
    private bool go_to_no_task = false;
    private bool show_helper_buy_energy = false;
    private System.Action callback_changed_tab;

    void Awake()
    {
        UIEventManager.heroInfoChangedTab += heroInfoChangedTab;
    }

    protected override void OnDisable()
    {
        // Leaving the panel undoes the tutorial's side effects: the close button works again and
        // the buy-energy handlers are removed.
        base.OnDisable();
        Managers.charEditPanel().btnClose.setInteractive(true);
        showHelperBuyEnergy = false;

        // The tab finger is removed when a tab helper is pending, but the callback itself is kept.
        if (callbackChangedTab != null)
            deleteHelperFinger(FingerId.HELP_HERO_INFO);
    }

    public void helperClickBtnClose(FingerId finger_id)
    {
        if (!initialize(() => { helperClickBtnClose(finger_id); }))
            return;

        Managers.charEditPanel().btnClose.setInteractive(true);
        ButtonScript btn = Managers.charEditPanel().btnClose;
        addHelperFinger(string.Empty, btn, finger_id, "SceneLayer", false);
    }

    public void helperClickBtnPrev(FingerId finger_id)
    {
        if (!initialize(() => { helperClickBtnPrev(finger_id); }))
            return;

        // With the arrows hidden there is no other hero to step to, so the finger goes to the
        // close button instead.
        if (Managers.charEditPanel().prev_hero.activeSelf == false)
        {
            helperClickBtnClose(finger_id);
            return;
        }

        Transform trans = Managers.charEditPanel().prev_hero.GetComponent<BoxCollider>().transform;
        addHelperFinger("TUTORIAL_SHOW_NEXT_HERO", trans, null, TutorialPanel.SIZE_BTN_NEXT_HERO, false, finger_id, "SceneLayer", false);
    }

    public void helperClickBtnNext(FingerId finger_id)
    {
        if (!initialize(() => { helperClickBtnNext(finger_id); }))
            return;

        if (Managers.charEditPanel().next_hero.activeSelf == false)
        {
            helperClickBtnClose(finger_id);
            return;
        }

        Transform trans = Managers.charEditPanel().next_hero.GetComponent<BoxCollider>().transform;
        addHelperFinger("TUTORIAL_SHOW_NEXT_HERO", trans, null, TutorialPanel.SIZE_BTN_NEXT_HERO, false, finger_id, "SceneLayer", false);
    }

    public void helperClickTabBtn(int tab_idx, FingerId finger_id)
    {
        if (!initialize(() => { helperClickTabBtn(tab_idx, finger_id); }))
            return;

        // tab_idx indexes the animator's buttons, so the CharEditTabs values cast to it must match
        // that order.
        Transform trans = Managers.charEditPanel().animator.buttons[tab_idx].transform;
        addHelperFinger(string.Empty, trans, null, TutorialPanel.SIZE_BTN_INFO_TABS, true, finger_id, "SceneLayer", false);
    }

    public void helperClickBtnBuyEnergy(FingerId finger_id)
    {
        // Clears any earlier finger before initialize, so it is gone even when initialize defers
        // this call.
        deleteHelperFinger(FingerId.HELP_HERO_INFO);

        if (!initialize(() => { helperClickBtnBuyEnergy(finger_id); }))
            return;

        ButtonScript btn = Managers.charEditPanel().ava_content.btnPurchaseEnergy;
        addHelperFinger(string.Empty, btn, finger_id, "SceneLayer", false);
    }

    public void waitForClose(bool go_to_no_task, bool help_runes_or_skills, bool block_btn_close)
    {
        Dbg.logFormat("HeroInfoTutorial.waitForClose( go_to_no_task {0}, help_runes_or_skills {1}, block_btn_close {2} )",
            go_to_no_task, help_runes_or_skills, block_btn_close);

        this.go_to_no_task = go_to_no_task;
        HelpManager.setHelpMode(true);
        // Closing the panel now runs closeHeroInfo, which leaves help mode and moves the tutorial
        // on.
        Managers.charEditPanel().btnClose.action_click_destroy = closeHeroInfo;

        if (help_runes_or_skills)
            Managers.charEditPanel().runes_part.tutorial().showHelperRunes();
        else
            Managers.charEditPanel().skills_part.tutorial().showHelperSkills();

        if (block_btn_close)
            Managers.charEditPanel().btnClose.setInteractive(false);

        Managers.tutorialManager().unblockTutorialPanel();
    }

    private void closeHeroInfo()
    {
        HelpManager.setHelpMode(false);

        // go_to_no_task, stored by waitForClose, chooses between ending on no task and advancing
        // to the next task.
        if (go_to_no_task)
            Managers.tutorialManager().changeTutorialTaskToNoTask();
        else
            Managers.tutorialManager().changeTutorialTaskToNext();
    }

    public bool showHelperBuyEnergy
    {
        get { return show_helper_buy_energy; }
        set
        {
            show_helper_buy_energy = value;
            // Each true assignment adds the two handlers and each false assignment removes them;
            // in either case the current finger is deleted.
            if (show_helper_buy_energy)
            {
                SkyViewEventManager.onCharEditInit += onCharEditInit;
                UIEventManager.heroInfoOpenShop += heroInfoOpenShop;
            }
            else
            {
                SkyViewEventManager.onCharEditInit -= onCharEditInit;
                UIEventManager.heroInfoOpenShop -= heroInfoOpenShop;
            }
            deleteHelperFinger(FingerId.HELP_HERO_INFO);
        }
    }

    public void showHelperSkills()
    {
        // Registered before the checks so that a later tab change reruns this helper.
        callbackChangedTab = showHelperSkills;
        deleteHelperFinger(FingerId.HELP_HERO_INFO);
        if (!initializeDelay(showHelperSkills)) return;
        if (checkOpenTab(CharEditTabs.SKILLS))
            Managers.charEditPanel().skills_part.tutorial().showHelperSkills();
    }

    public void showHelperItems()
    {
        callbackChangedTab = showHelperItems;
        deleteHelperFinger(FingerId.HELP_HERO_INFO);
        if (!initializeDelay(showHelperItems)) return;
        if (checkOpenTab(CharEditTabs.INVENTORY))
            Managers.charEditPanel().inventory_char.tutorial().tutorialItems();
    }

    public void showHelperRunes()
    {
        callbackChangedTab = showHelperRunes;
        deleteHelperFinger(FingerId.HELP_HERO_INFO);
        if (!initializeDelay(showHelperRunes)) return;
        if (checkOpenTab(CharEditTabs.RUNES))
            Managers.charEditPanel().runes_part.tutorial().showHelperRunes();
    }

    public System.Action callbackChangedTab
    {
        get { return callback_changed_tab; }
        set { callback_changed_tab = value; }
    }

    void heroInfoChangedTab(int tab_idx)
    {
        if (callbackChangedTab != null)
            callbackChangedTab();
    }

    /// <summary>
    /// Returns true when the wanted tab is already open; otherwise it enables scene tutorial mode,
    /// unblocks the panel, points at that tab's button and returns false.
    /// </summary>
    bool checkOpenTab(CharEditTabs tab_idx)
    {
        if (Managers.charEditPanel().animator.getOpenTab == tab_idx)
            return true;

        Managers.scnManager().setSceneTutorial(true);
        Managers.tutorialManager().unblockTutorialPanel();
        helperClickTabBtn((int)tab_idx, FingerId.HELP_HERO_INFO);
        return false;
    }

    public void removeHeroInfoTutorials()
    {
        Managers.charEditPanel().runes_part.removeTutorial();
        Managers.charEditPanel().inventory_char.removeTutorial();
        Managers.charEditPanel().skills_part.removeTutorial();
    }

    void onCharEditInit()
    {
        // Runs after each hero change. With the shop chest open no finger is shown; otherwise the
        // finger depends on whether the new hero has energy for a mission battle.
        if (Managers.charEditPanel().animator.isActiveShopChest == true)
            return;

        if (!Managers.charEditPanel().getUnit.hasEnergyForMissionBattle)
        {
            helperClickBtnBuyEnergy(FingerId.HELP_HERO_INFO);
        }
        else
        {
            deleteHelperFinger(FingerId.HELP_HERO_INFO);
        }
    }

    void heroInfoOpenShop(bool opened)
    {
        if (showHelperBuyEnergy)
            deleteHelperFinger(FingerId.HELP_HERO_INFO);
    }

    protected override void dlgOpen(DlgBase dlg_base)
    {
        // The settings dialog during the first tutorial stage is ignored entirely, including the
        // base handling.
        if (isDlgSettingInFirstStageTutorial(dlg_base))
            return;

        base.dlgOpen(dlg_base);

        if (showHelperBuyEnergy)
            deleteHelperFinger(FingerId.HELP_HERO_INFO);
    }

    protected override void dlgClose(DlgBase dlg_base)
    {
        if (isDlgSettingInFirstStageTutorial(dlg_base))
            return;

        base.dlgClose(dlg_base);

        // After any other dialog closes, the buy-energy finger is re-evaluated for the current
        // hero.
        if (showHelperBuyEnergy)
            onCharEditInit();
    }
}
