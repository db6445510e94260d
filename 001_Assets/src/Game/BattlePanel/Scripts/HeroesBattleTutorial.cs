/*
 * Drives the battle helper tutorial on top of TutorialBase. helperUseSkill waits for a given skill
 * to appear and points a finger at it until it is selected. helperUseFight waits until the current
 * unit has a given barrack id. showHelperBattle turns on help mode, highlights the enemies the
 * current unit can hit, and points at usable skills, or at attackable units when there are none.
 * The showHelperBattles setter subscribes or unsubscribes the skill-skip, skill-use and unit-click
 * events and switches HelpManager's mode and delay; setting it false also completes the task.
 * Unit-prepare and skill-select events re-check these conditions each turn.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class HeroesBattleTutorial : TutorialBase
{
    private SkillItemId helper_skill_id;
    private BarrackItemId helper_barrack_item_id;
    private bool is_show_helper_battle;
    private List<HighlightingAvailableEnemiesUI> highlighting_enemies = new List<HighlightingAvailableEnemiesUI>();

    private void Awake()
    {
        UIEventManager.battleUnitPrepare += battleUnitPrepare;
        UIEventManager.battleSkillSelected += battleSkillSelected;
    }
    protected override void OnDisable()
    {
        // The list is cleared so the next use rebuilds it from the current team roots, since
        // updateHighlightingAvariableEnemies refills it only when empty.
        highlightingAvariableEnemiesSetOff();
        highlighting_enemies.Clear();
        base.OnDisable();
    }

    public void showAllFightBar(bool show)
    {
        Dbg.logFormat("HeroesBattleTutorial.showAllFightBar( show {0} )", show);

        // Outside a battle there are no units to update.
        if(CurState.cur_battle_processor == null)
        {
            return;
        }

        BattleUnitsHolder units = CurState.cur_battle_processor.units_order;
        for(byte i = 0; i < units.Count; ++i)
        {
            AnimationControllerBase acb = HeroesBattleController.getCharacterAnimController(units[i]);
            if(acb != null && acb.isVisuallyAlive) 
            {
                acb.showFightBar(show);
            }
        }
    }

    private void initHighlightingAvailable()
    {
        // Fills one entry per position in order from POS_N1, so the list index matches (int)pos
        // only when POS_N1 is 0.
        for(UnitPos pos = UnitPos.POS_N1; pos <= UnitPos.POS_N5; ++pos)
        {
            Transform root = HeroesBattleController.getRootByTeamPos(pos, CurState.cur_battle_base.viewerTeamIdx);
            // Passing true finds the component even while inactive, which is its normal state
            // between turns.
            highlighting_enemies.Add(root.GetComponentInChildren<HighlightingAvailableEnemiesUI>(true));
        }
    }

    private void highlightingAvariableEnemiesSetOff()
    {
        foreach(HighlightingAvailableEnemiesUI hlt in highlighting_enemies)
        {
            hlt.gameObject.SetActive(false);
        }
    }

    private void updateHighlightingAvariableEnemies()
    {
        // All highlights are turned off first, so an enemy turn leaves none lit.
        highlightingAvariableEnemiesSetOff();

        BattleUnit unit_selected = CurState.cur_battle_processor.curUnit;

        if(!BattleModel.isInViewerTeam(unit_selected.teamIdx))
        {
            return;
        }
        // Built on first use, once the battle's viewer team is known.
        if(highlighting_enemies.Count <= 0)
        {
            initHighlightingAvailable();
        }
        HighlightingAvailableEnemiesUI hlt_enemies = highlighting_enemies[(int)unit_selected.basic_data.pos];
        // Activated before setHighlighting, so the component's Awake has run and its marker list
        // is filled.
        hlt_enemies.gameObject.SetActive(true);
        hlt_enemies.setHighlighting(HeroesBattleController.getCanAttackPosList());
    }

    public void helperUseSkill(SkillItemId skill_id)
    {
        helper_skill_id = skill_id;

        // The no-skill id ends the skill helper; battleSkillSelected uses it after the right skill
        // is chosen.
        if(helper_skill_id == SkillItemId.SKI_NO_SKILL)
        {
            completeTask();
            return;
        }

        // The deferred call reads helper_skill_id when it runs, so it uses whatever id is stored
        // by then.
        if(!initialize(() => { helperUseSkill(helper_skill_id); })) { return; }

        checkHasNeededSkill();
    }

    private bool checkHasNeededSkill()
    {
        if(helper_skill_id == SkillItemId.SKI_NO_SKILL)
        {
            return false;
        }

        // Points at the first matching skill button only.
        foreach(SkillItemBattleUI skill_ui in Managers.battlePanel().skills.unitSkills)
        {
            if(skill_ui.getSkillId == helper_skill_id)
            {
                // Camera taps are blocked so the player cannot leave the pointed-at skill.
                SkyViewEventManager.setBlockTapCamera(true);
                // Setting this false also completes the task and clears the highlights before the
                // new finger is added.
                showHelperBattles = false;
                addHelperFinger(
                    skill_ui.isMagicItem ? "TUTORIAL_TASK_SELECT_MAGIC_ITEM" : "TUTORIAL_TASK_SELECT_SKILL",
                    skill_ui.transform, 
                    null, 
                    TutorialPanel.SIZE_BATTLE_SKILL, 
                    true, 
                    "SceneLayer", 
                    false
                );
                return true;
            }
        }

        return false;
    }

    public void helperUseFight(BarrackItemId barrack_item_id)
    {
        helper_barrack_item_id = barrack_item_id;

        if(helper_barrack_item_id == BarrackItemId.NO_HERO_ID)
        {
            completeTask();
            return;
        }

        // Unlike the skill helper, this deferred call captures the parameter itself.
        if(!initialize(() => { helperUseFight(barrack_item_id); })) { return; }

        helper_barrack_item_id = barrack_item_id;;
        // Checks the unit whose turn it already is; later units are checked from
        // battleUnitPrepare.
        checkHasNeededBarrackItemId(CurState.cur_battle_processor.curUnit.barrackItemId);
    }

    private bool checkHasNeededBarrackItemId(BarrackItemId barrack_item_id)
    {
        if(barrack_item_id == helper_barrack_item_id)
        {
            // Storing NO_HERO_ID completes this step and keeps later units from matching again.
            helperUseFight(BarrackItemId.NO_HERO_ID);
            showHelperBattles = false;
            Managers.tutorialManager().selectBattleUnit();
            return true;
        }

        return false;
    }

    public void showHelperBattle()
    {
        updateHighlightingAvariableEnemies();

        // The guard stops a repeat call from subscribing the event handlers a second time.
        if(!showHelperBattles)
        {
            showHelperBattles = true;
        }

        // When initializeDelay returns false, the fingers are not added yet; it is given this
        // method to call again.
        if(!initializeDelay(showHelperBattle))
        {
            return;
        }

        // Unit fingers are shown only when no skill finger was added.
        if(!checkHasSkillsCanUse())
        {
            checkHasCanAttack();
        }
    }

    public bool showHelperBattles 
    { 
        get { return is_show_helper_battle; } 
        set {
            Dbg.logFormat("HeroesBattleTutorial.showHelperBattles()   is_show_helper_battle {0}", value);

            is_show_helper_battle = value;
            if(is_show_helper_battle) 
            { 
                UIEventManager.battleSkillSkiped += battleSkillSkiped;
                UIEventManager.battleSkillUsed += battleSkillSkiped;
                SkyViewEventManager.onClickForBattleUnit += onClickForBattleUnit;
                HelpManager.DELAY_BEFORE_HELPER = HelpManager.delayBeforeHelperBattle();
                HelpManager.setHelpMode(true);
                finger_id = FingerId.HELP_BATTLE;
            } 
            else 
            { 
                UIEventManager.battleSkillSkiped -= battleSkillSkiped;
                UIEventManager.battleSkillUsed -= battleSkillSkiped;
                SkyViewEventManager.onClickForBattleUnit -= onClickForBattleUnit;
                HelpManager.DELAY_BEFORE_HELPER = HelpManager.DELAY_BEFORE_HELPER_BASE;
                HelpManager.setHelpMode(false);
                highlightingAvariableEnemiesSetOff();
                completeTask();
            } 
        }
    }

    private bool checkHasSkillsCanUse()
    {
        // No skill fingers are shown when the skill bar is hidden, when it is an enemy turn, or
        // when a skill is already selected.
        if(!Managers.battlePanel().skills.needShowSkills)
        {
            return false;
        }

        if(!BattleModel.isInViewerTeam(CurState.cur_battle_processor.curUnit.teamIdx))
        {
            return false;
        }
        if(Managers.battlePanel().skills.selectedSkill != null)
        {
            return false;
        }

        bool skill_available = false;
        foreach(SkillItemBattleUI skill_ui in Managers.battlePanel().skills.unitSkills)
        {
            if(skill_ui.canUseSkill)
            {
                // Adds a finger for every usable skill, not just the first.
                addHelperFinger(string.Empty, skill_ui.transform, null, TutorialPanel.SIZE_BATTLE_SKILL, true, "SceneLayer", false);
                skill_available = true;
            }
        }

        return skill_available;
    }

    private bool checkHasCanAttack()
    {
        if(!BattleModel.isInViewerTeam(CurState.cur_battle_processor.curUnit.teamIdx))
        {
            return false;
        }

        bool skill_available = false;
        // In hit mode the targets of a plain attack are used; otherwise the targets of the
        // selected skill are used.
        List<TeamIdxPos> lst = BattleModel.checkMode(BATTLE_SCREEN_MODE.MODE_SELECT_HIT) ?
                                                     HeroesBattleController.getCanAttackPosList() :
                                                     HeroesBattleController.getSkillCanAttackPosList();
        for(byte i = 0; i < lst.Count; ++i)
        {
            AnimationControllerBase acb = HeroesBattleController.getCharacterAnimController(lst[i].unit_pos, lst[i].team_idx);
            Transform target = acb.battle_platform.heroCenter;
            // The finger goes on the platform's hero centre rather than on a UI transform.
            addHelperFinger(string.Empty, null, target, TutorialPanel.SIZE_BATTLE_UNIT, false, "SceneLayer", false);

            skill_available = true;
        }

        return skill_available;
    }

    //Если запущен туториал - хэлпер не показываем
    protected override void dlgOpen(DlgBase dlg_base)
    {
        // Dialogs that isDlgSettingInFirstStageTutorial accepts skip the base handling entirely.
        if(isDlgSettingInFirstStageTutorial(dlg_base))
        {
            return;
        }
        base.dlgOpen(dlg_base);
    }

    //Если запущен туториал - хэлпер не показываем
    protected override void dlgClose(DlgBase dlg_base)
    {
        if(isDlgSettingInFirstStageTutorial(dlg_base))
        {
            return;
        }
        base.dlgClose(dlg_base);
    }

    private void battleUnitPrepare(BarrackItemId barrack_item_id, TeamIdx team_idx)
    {
        if(!BattleModel.isInViewerTeam(team_idx)) {  return; }
        // The && short-circuits, so when the skill helper matches, the barrack check and its
        // selectBattleUnit call are skipped.
        if(!checkHasNeededSkill() && !checkHasNeededBarrackItemId(barrack_item_id))
        {
            if(showHelperBattles)
            {
                showHelperBattle();
            }
        }
    }

    private void battleSkillSelected(SkillItemId skill_id)
    {
        if(skill_id == helper_skill_id)
        {
            // Clearing the skill id completes the step, so this branch fires once per requested
            // skill.
            helperUseSkill(SkillItemId.SKI_NO_SKILL);
            Managers.tutorialManager().selectBattleUnit();
        }
        else if(showHelperBattles)
        {
            showHelperBattle();
        }
    }

    /// <summary>
    /// Also subscribed to battleSkillUsed, so using or skipping a skill both refresh the helper.
    /// </summary>
    private void battleSkillSkiped()
    {
        if(showHelperBattles)
        {
            showHelperBattle();
        }
    }

    private void onClickForBattleUnit()
    {
        // Clears the pending callback, coroutine, fingers and highlights, but help mode and its
        // subscriptions stay on.
        skipCallback();
        stopCoroutineHelper();
        deleteHelperFinger(FingerId.NO_FINGER_ID);
        highlightingAvariableEnemiesSetOff();
    }
}
