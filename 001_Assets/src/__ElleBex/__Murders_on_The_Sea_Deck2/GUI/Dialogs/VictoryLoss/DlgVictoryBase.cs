/*
 * Shared behaviour of the battle result dialogs. A subclass passes the viewer's entry to the
 * protected setBattleResult, which colors the background and titles for a win, draw or loss. It
 * also animates the experience and money counters and labels the exit button after the previous
 * scene. Subclasses may call showUnitsExp to reveal the viewer's hero avatars one after another.
 * Pressing OK flies the earned resources toward the top panel and then closes, which reports the
 * finished battle; the statistics button opens the statistics dialog with the stored unit results.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class DlgVictoryBase: DlgBase {
   
    /// <summary>
    /// Timing constants in seconds, shared by every tween in these dialogs; showUnitsExp builds its
    /// stagger from them.
    /// </summary>
    protected const float ANIM_TIME = 0.45f;
    protected const float DELAY_TIME = 0.15f;
    protected const float DELAY_BEFORE_CLOSE = 0.35f;

    private static Color winning_color = CommonFuncsView.hexToColor("277EC780");
    private static Color drawing_color = CommonFuncsView.hexToColor("F0860080");
    private static Color losing_color = CommonFuncsView.hexToColor("DA200080");
    
    private tk2dSlicedSprite spr_background;

    private GameObject go_winning_title;
    private GameObject go_losing_title;

    private GameObject go_exp_cont;
    private tk2dTextMesh tm_exp_value;

    private GameObject go_exp;
    
    private GameObject go_money_cont;
    private tk2dTextMesh tm_money_value;

    private GameObject go_gold;
    private GameObject go_crystal;

    protected tk2dTextMesh tm_result;

    private GridLayout gl_avas;
    /// <summary>
    /// Filled once in Awake with every avatar under the grid, inactive ones included, and all of
    /// them are hidden. showUnitsExp takes them in list order.
    /// </summary>
    private List<AvaContentVictory> avas_list = new List<AvaContentVictory>();

    protected GameObject go_btns_cont;

    /// <summary>
    /// Stored by setExpContent and setMoneyContent so the OK click and the money tooltip can use
    /// them later.
    /// </summary>
    private int exp_count;
    private int gold_count;
    protected int crystal_count;

    /// <summary>
    /// Kept for the statistics button and replaced on every setBattleResult.
    /// </summary>
    private List<UnitResult> units_results = new List<UnitResult>();

    protected override void Awake()
    {
        spr_background = this.transform.Find("ContentDlg/Background").GetComponent<tk2dSlicedSprite>();

        go_winning_title = this.transform.Find("ContentDlg/TitleVictoryWinning").gameObject;
        go_losing_title = this.transform.Find("ContentDlg/TitleVictoryLosing").gameObject;

        go_exp_cont = this.transform.Find("ContentDlg/ContentExp").gameObject;
        tm_exp_value = go_exp_cont.transform.Find("TextValue").GetComponent<tk2dTextMesh>();

        go_exp = go_exp_cont.transform.Find("HumanLevelLit").gameObject;

        go_money_cont = this.transform.Find("ContentDlg/ContentMoney").gameObject;
        tm_money_value = go_money_cont.transform.Find("TextValue").GetComponent<tk2dTextMesh>();

        go_gold = go_money_cont.transform.Find("SpriteGold").gameObject;
        go_crystal = go_money_cont.transform.Find("SpriteCrystal").gameObject;

        tm_result = this.transform.Find("ContentDlg/ContentHero/TextResult").GetComponent<tk2dTextMesh>();

        gl_avas = this.transform.Find("ContentDlg/ContentHero/HeroExp").GetComponent<GridLayout>();
        gl_avas.GetComponentsInChildren<AvaContentVictory>(true, avas_list);
        avas_list.ForEach((x) => x.gameObject.SetActive(false));

        go_btns_cont = this.transform.Find("ContentDlg/ContentBtn").gameObject;

        go_exp_cont.GetComponent<tk2dUIItem>().OnDownUIItem += onDownExp;
        go_money_cont.GetComponent<tk2dUIItem>().OnDownUIItem += onDownMoney;
        btn_ok.action_click += onClickOk;
        btn_cancel.action_click += onClickStatistics;

        base.Awake();
    }

    protected virtual void setBattleResult(BattleResult b_result, PersonResult cur_person_result)
    {
        units_results = b_result.units;

        // The result text starts hidden; the offline dialog turns it on again after a loss.
        tm_result.gameObject.SetActive(false);
        
        reDrawAndResetTitle(b_result.team_won);

        setExpContent(cur_person_result.received_exp);
        setMoneyContent(cur_person_result.received_gold, cur_person_result.received_crystals);

        setNameBtnExit();
    }

    private void reDrawAndResetTitle(TeamIdx team_idx)
    {
        // A winner in the viewer's team shows the winning title. NEUTRAL as the winner means a
        // draw, and any other team means a defeat. The subtitle is only rewritten for a draw or a
        // defeat.
        if (BattleModel.isInViewerTeam(team_idx))
        {
            go_winning_title.SetActive(true);
            go_losing_title.SetActive(false);
            spr_background.color = winning_color;
        }
        else
        {
            go_winning_title.SetActive(false);
            go_losing_title.SetActive(true);

            if (team_idx == TeamIdx.NEUTRAL)
            {
                txt_subtitle.text = DialogsS.DLG_VICTORY_TITLE_DRAW;
                txt_subtitle.color = drawing_color;
                spr_background.color = drawing_color;
            }
            else
            {
                txt_subtitle.text = DialogsS.DLG_VICTORY_TITLE_DEFEAT;
                txt_subtitle.color = losing_color;
                spr_background.color = losing_color;
            }
        }
    }

    private void setExpContent(int exp_count)
    {
        this.exp_count = exp_count;
        // Zero or negative experience hides the experience block instead of counting up.
        if (exp_count > 0)
        {
            go_exp_cont.SetActive(true);
            StartCoroutine(TweenUI.tweenNumber(tm_exp_value, 0, exp_count, "+{0}", ANIM_TIME, DELAY_TIME));
        }
        else
        {
            go_exp_cont.SetActive(false);
        }
    }

    private void setMoneyContent(int gold_count, int crystal_count)
    {
        this.gold_count = gold_count;
        this.crystal_count = crystal_count;
        go_money_cont.SetActive(true);

        // Gold takes precedence, so when both are non-zero only gold is shown. Negative amounts
        // animate to a negative value without a plus sign; for example, -40 gold ends at "-40".
        // Both zero hides the money block.
        if (gold_count != 0)
        {
            go_gold.SetActive(true);
            go_crystal.SetActive(false);
            StartCoroutine(TweenUI.tweenNumber(tm_money_value, 0, gold_count, gold_count > 0 ? "+{0}" : "{0}", ANIM_TIME, DELAY_TIME));
        }
        else if (crystal_count != 0)
        {
            go_gold.SetActive(false);
            go_crystal.SetActive(true);

            StartCoroutine(TweenUI.tweenNumber(tm_money_value, 0, crystal_count, crystal_count > 0 ? "+{0}" : "{0}", ANIM_TIME, DELAY_TIME));
        }
        else
        {
            go_money_cont.SetActive(false);
        }
    }

    protected void showUnitsExp(List<UnitResult> units_result)
    {
        BattleProcessor battle_processor = CurState.cur_battle_processor;
        if (battle_processor == null)
        {
            return;
        }

        BattleUnitsHolder units_order = battle_processor.units_order;
        // Index of the last avatar slot used; -1 means no slot has been used yet.
        sbyte ava_index = -1;

        for (byte i = 0; i < units_order.Count; i++)
        {
            BattleUnit battle_unit = units_order[i];

            // Only the viewer's units are shown, and only order positions that have a result.
            // units_result is indexed by order position i, while the avatar slot advances
            // separately.
            if (battle_unit != null && BattleModel.isInViewerTeam(battle_unit.teamIdx) && i < units_result.Count)
            {
                ava_index++;
                UnitResult unit_result = units_result[i];
                AvaContentVictory ava = avas_list[ava_index];
                ava.gameObject.SetActive(false);
                // Avatars appear one DELAY_TIME apart after the counters: the first at 1*0.15 +
                // 0.15 + 0.45 = 0.75 s, the second at 0.9 s.
                float delay = (ava_index+1)* DELAY_TIME + DELAY_TIME + ANIM_TIME;
                StartCoroutine(
                    TweenUI.waitTimeAndDoFuncWithParams(delay, 
                    (System.Action<object[]>)animateAva, 
                    new object[] { ava, battle_unit, unit_result })
                    );
            }
        }

        if (ava_index != -1)
        {
            // Receives the last avatar index used, not the count.
            gl_avas.updatePos(ava_index);
        }

        if (GlobalCache.p_viewer.tutorial_info.isTaskNoTask)
        {
            go_btns_cont.SetActive(false);
            // Buttons are revealed at ava_index*0.15 + 0.6 s, so with three avatars (last index 2)
            // that is 0.9 s. With no avatar the delay is 0.45 s.
            float delay_for = ava_index *DELAY_TIME + DELAY_TIME + ANIM_TIME;
            StartCoroutine(TweenUI.setActiveObj(go_btns_cont, true, delay_for));
        }
    }

    private void animateAva(object[] params_callback)
    {
        AvaContentVictory ava = (AvaContentVictory)params_callback[0];
        BattleUnit battle_unit = (BattleUnit)params_callback[1];
        UnitResult unit_result = (UnitResult)params_callback[2];
        // The viewer's own hero is looked up by the unit's user id and passed to the avatar
        // together with the battle data.
        UnitHero unit_hero = GlobalCache.p_viewer.findUnit(battle_unit.unitUserId);
        ava.gameObject.SetActive(true);
        ava.initAva(battle_unit, unit_result, unit_hero, ANIM_TIME - 0.01f, DELAY_TIME);
        // The avatar then scales from half to full size over ANIM_TIME - 0.15 = 0.30 s.
        StartCoroutine(TweenUI.tweenScaleGameObj(ava.gameObject, 0.5f, 1f, ANIM_TIME- 0.15f, 0f, null));
    }


    private void onClickStatistics()
    {
        Managers.dlgManager().AddDlgBattleStatistics(units_results);
    }

    private void onClickOk()
    {
        // The button stays non-interactive until OnDisable restores it.
        btn_ok.setInteractive(false);
        tweenResources();
        // The dialog closes DELAY_BEFORE_CLOSE, 0.35 s, after the click.
        StartCoroutine(TweenUI.waitAndDo(DELAY_BEFORE_CLOSE, closeDlg));
    }
    
    private void onDownMoney(tk2dUIItem uiitem)
    {
        // The tooltip depends on crystal_count alone, not on which icon is visible, so non-zero
        // gold together with positive crystals shows the crystal message.
        Managers.tipManager().AddTooltipInfo(crystal_count > 0 ? 
            DialogsS.DLG_VICTORY_MESSAGE_TYPE3 : DialogsS.DLG_VICTORY_MESSAGE_TYPE2, uiitem);
    }

    private void onDownExp(tk2dUIItem uiitem)
    {
        Managers.tipManager().AddTooltipInfo(DialogsS.DLG_VICTORY_MESSAGE_TYPE1, uiitem);
    }

    private float tweenResources()
    {
        // Returns the longest flight time plus ANIM_TIME and DELAY_TIME.
        float max_time = 0f;

        // Two tween helpers are taken up front, with opposite signs for bending and divider
        // between experience and money.
        TweenUIResources exp_tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        exp_tween_resources.time_tween = ANIM_TIME;
        exp_tween_resources.tween_bending = -0.5f;
        exp_tween_resources.tween_divider = 3f;

        TweenUIResources money_tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        money_tween_resources.time_tween = ANIM_TIME;
        money_tween_resources.tween_bending = 0.25f;
        money_tween_resources.tween_divider = -3f;

        // Only positive amounts fly to the top panel, with gold first as in setMoneyContent. The
        // counter then runs back from the amount to 0.
        if (gold_count > 0)
        {
            money_tween_resources.go = go_gold;
            float on_money = money_tween_resources.tweenGold(gold_count, Managers.upPanel().getGoldPos());
            StartCoroutine(TweenUI.tweenNumber(tm_money_value, gold_count, 0, ANIM_TIME, DELAY_TIME));
            if (on_money > max_time)
            {
                max_time = on_money;
            }

        }
        else if (crystal_count > 0)
        {
            money_tween_resources.go = go_crystal;
            float on_money = money_tween_resources.tweenCrystal(crystal_count, Managers.upPanel().getCrystalPos());
            StartCoroutine(TweenUI.tweenNumber(tm_money_value, crystal_count, 0, ANIM_TIME, DELAY_TIME));
            if (on_money > max_time)
            {
                max_time = on_money;
            }
        }

        if (exp_count > 0)
        {
            exp_tween_resources.go = go_exp;
            float on_exp = exp_tween_resources.tweenExp(exp_count, Managers.upPanel().getLevelPos());
            StartCoroutine(TweenUI.tweenNumber(tm_exp_value, exp_count, 0, ANIM_TIME, DELAY_TIME));
            if (on_exp > max_time)
            {
                max_time = on_exp;
            }
        }

        Managers.audioManager().playUI(SoundUIId.UI_Coin_07);

        return max_time + ANIM_TIME + DELAY_TIME;
    }

    protected virtual void OnDisable()
    {
        // Restores the OK button that onClickOk disabled, so it can be clicked the next time the
        // dialog is shown.
        btn_ok.setInteractive(true);
    }

    public override void closeDlg()
    {
        base.closeDlg();
        // Hides the avatars so the next result starts with none shown, then reports the finished
        // battle to the battle controller.
        avas_list.ForEach((x) => x.gameObject.SetActive(false));
        
        Managers.battleController().onSubmitBattleFinished();
    }

    private void setNameBtnExit()
    {
        // The generic exit label remains for any previous scene not listed below; both arena
        // scenes share one label.
        string button_name = DialogsS.DLG_VICTORY_BTN_EXIT;
        switch(Managers.scnManager().prevSceneLocationId)
        {
            case SceneLocationId.LOC_MAINMENU:
                button_name = BaseS.TO_MAIN_MENU;
                break;
            case SceneLocationId.LOC_MISSIONS:
                button_name = BaseS.GO_TO_MISSION;
                break;
            case SceneLocationId.LOC_BOSS:
                button_name = BaseS.TO_BOSS_MISSION_PASS;
                break;
            case SceneLocationId.LOC_CRUSADE:
                button_name = BaseS.TO_CRUSADE_MISSION_PASS;
                break;
            case SceneLocationId.LOC_ARENA_OFFLINE:
                button_name = BaseS.TO_ARENA_PASS;
                break;
            case SceneLocationId.LOC_ARENA_1X1:
                button_name = BaseS.TO_ARENA_PASS;
                break;

        }
        btn_ok.setName(button_name);
    }

    protected override void onChangeLanguage()
    {
        // Also renames the exit button, since its label depends on the language as well.
        setTitle(DialogsS.DLG_VICTORY_TITLE_VICTORY);  

        btn_cancel.setName(DialogsS.DLG_VICTORY_BTN_STATISTIC);
        setNameBtnExit();
    }
}
