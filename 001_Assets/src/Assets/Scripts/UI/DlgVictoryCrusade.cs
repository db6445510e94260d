/*
 * Crusade battle result dialog. It shows an avatar for each viewer-team unit with a staggered
 * pop-in, then the buttons. Below that it shows either the mission number with a crystal count on
 * a win or a defeat hint and advice on a loss. The avatar pool comes from the HeroHpMp grid and is
 * hidden both on Awake and before each fill.
 */
using UnityEngine;

public class DlgVictoryCrusade : DlgVictoryBase
{
    tk2dTextMesh tm_mission_num;
    tk2dTextMesh tm_advices;

    AvaContentCrusade[] crusade_avas;
    GridLayout gl_crusade_avas;

    protected override void Awake()
    {
        tm_mission_num = transform.Find("ContentDlg/ContentPrize/TextMissionNumber").GetComponent<tk2dTextMesh>();
        tm_advices     = transform.Find("ContentDlg/ContentPrize/TextAdvice").GetComponent<tk2dTextMesh>();

        gl_crusade_avas = transform.Find("ContentDlg/ContentHeroHpMp/HeroHpMp").GetComponent<GridLayout>();
        crusade_avas    = gl_crusade_avas.GetComponentsInChildren<AvaContentCrusade>(true);
        System.Array.ForEach(crusade_avas, x => x.gameObject.SetActive(false));

        base.Awake();
    }

    public void setBattleResult(BattleResult b_result)
    {
        setBattleResult(b_result, b_result.persons[0]);

        showUnitsHPMP(b_result.units);

        if (BattleModel.isInViewerTeam(b_result.team_won))
        {
            showPrizes();
        }
        else
        {
            showLosingContent();
        }
    }

    void showUnitsHPMP(System.Collections.Generic.List<UnitResult> units_result)
    {
        go_btns_cont.SetActive(false);

        BattleUnitsHolder battle_units = CurState.cur_battle_processor.units_order;

        // Starts at -1 so that it holds the index of the last filled avatar, and stays -1 when no
        // viewer unit matched.
        sbyte avasCount = -1;
        System.Array.ForEach(crusade_avas, x => x.gameObject.SetActive(false));
        // units_result is matched to units_order by position, so units beyond the result list get
        // no avatar.
        for (byte idx = 0; idx < battle_units.Count; idx++)
        {
            BattleUnit bu = battle_units[idx];
            if (bu != null
                && BattleModel.isInViewerTeam(bu.teamIdx)
                && idx < units_result.Count)
            {
                avasCount++;
                UnitResult ur = units_result[idx];
                AvaContentCrusade ava = crusade_avas[avasCount];

                // Avatar k appears after (k+2)*DELAY_TIME+ANIM_TIME; avatar 0 waits
                // 2*DELAY_TIME+ANIM_TIME and avatar 1 waits 3*DELAY_TIME+ANIM_TIME.
                float animation_delay = (avasCount + 1) * DELAY_TIME + DELAY_TIME + ANIM_TIME;

                UnitHero uh = GlobalCache.p_viewer.findUnit(bu.unitUserId);
                ava.setUnitHero(uh);
                StartCoroutine(
                    TweenUI.waitTimeAndDoFuncWithParams(animation_delay, animateAva, ava.gameObject)
                );
            }
        }
        if (avasCount != -1)
        {
            gl_crusade_avas.updatePos(avasCount, false);
        }

        // With avasCount 2 the buttons appear after 3*DELAY_TIME+ANIM_TIME; with no avatars (-1)
        // the delay is just ANIM_TIME.
        float show_btns_delay = avasCount * DELAY_TIME + DELAY_TIME + ANIM_TIME;
        StartCoroutine(
            TweenUI.setActiveObj(go_btns_cont, true, show_btns_delay)
        );
    }

    void showPrizes()
    {
        tm_mission_num.gameObject.SetActive(true);
        tm_advices.gameObject.SetActive(false);
        tm_result.gameObject.SetActive(false);

        // The crystal count shown in the mission text is fixed at 10.
        int crystal_count = 10;

        tm_mission_num.text = string.Format(DialogsS.DLG_VICTORY_CRUSADE_MISSION_NUM,
                                             CrusadeModel.lastCrusadeMissionId(), crystal_count);
    }

    void showLosingContent()
    {
        tm_mission_num.gameObject.SetActive(false);
        tm_advices.gameObject.SetActive(true);
        tm_result.gameObject.SetActive(true);
        tm_result.text = DialogsS.ADVICE_DEFEAT_MAKE_HEROES_STRONG;

        HumanPerson p = GlobalCache.p_viewer;
        MoneyInfo money = p.money;
        // Advice is chosen from the viewer's level, brigade size and gold and crystal balances.
        tm_advices.text = AdvicesFactory.defeatAdvice(p.getLevel, p.brigadeUnitsCount,
                                                      money.gold_money, money.crystal_money);
    }

    void animateAva(object[] params_callback)
    {
        // Element 0 is the avatar GameObject passed by showUnitsHPMP when it scheduled this call.
        GameObject ava_go = (GameObject)params_callback[0];

        ava_go.SetActive(true);
        StartCoroutine(
            TweenUI.tweenScaleGameObj(ava_go, 0.5f, 0.65f, 0.3f, 0f, null)
        );
    }
}
