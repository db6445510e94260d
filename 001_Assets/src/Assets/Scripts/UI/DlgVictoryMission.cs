/*
 * Result dialog for ordinary and mission battles. setBattleResult switches between win and defeat
 * content. A win shows unit experience and spawns pooled award items into a scroll grid. A loss
 * shows a mission hint or a generic defeat advice. For missions with stars it also animates the
 * points bar and star count. Closing a mission with crystals queues an award dialog first, and
 * award items are always despawned on close.
 */
using UnityEngine;

public class DlgVictoryMission : DlgVictoryBase
{
    MissionStarUI mission_star_ui;
    PointsBarUI mission_points_bar;

    tk2dTextMesh tm_prizes_title;
    tk2dTextMesh tm_no_prize;
    tk2dTextMesh tm_advices;

    tk2dUIScrollableArea scroll;
    GridLayout gl_award;
    GameObject content_defeat;
    GameObject content_prize;
    GameObject content_hero;

    protected override void Awake()
    {
        mission_star_ui     = transform.Find("ContentDlg/MissionStars").GetComponent<MissionStarUI>();
        mission_points_bar  = transform.Find("ContentDlg/MissionPointsBar").GetComponent<PointsBarUI>();
        
        tm_prizes_title = transform.Find("ContentDlg/ContentPrize/TextTitlePrize").GetComponent<tk2dTextMesh>();
        tm_no_prize = transform.Find("ContentDlg/ContentPrize/TextPrizeAdvices").GetComponent<tk2dTextMesh>();
        tm_advices  = transform.Find("ContentDlg/ContentDefeat/TextPrizeAdvices").GetComponent<tk2dTextMesh>();

        scroll = transform.Find("ContentDlg/ContentPrize/ScrollRect").GetComponent<tk2dUIScrollableArea>();
        gl_award = scroll.contentContainer.GetComponent<GridLayout>();

        content_defeat = transform.Find("ContentDlg/ContentDefeat").gameObject;
        content_prize = transform.Find("ContentDlg/ContentPrize").gameObject;
        content_hero = transform.Find("ContentDlg/ContentHero").gameObject;

        base.Awake();
    }

    public void setBattleResult(BattleResult b_result)
    {
        setBattleResult(b_result, b_result.persons[0]);

        BattleBase cur_battle = CurState.cur_battle_base;
        bool vwon = BattleModel.isInViewerTeam(b_result.team_won);
        setActiveContentForWin(vwon);
        if (vwon)
        {
            showUnitsExp(b_result.units);
            showPrizes(cur_battle.battle_awards);
        }
        else
        {
            showLosingContent();
        }

        // Both are hidden first; only setMissionStars shows them again, and it runs only for
        // missions.
        mission_star_ui   .gameObject.SetActive(false);
        mission_points_bar.gameObject.SetActive(false);
        if (cur_battle.isMission)
        {
            setMissionStars(b_result.mission_points, vwon);
        }
    }

    void setActiveContentForWin(bool is_you_win)
    {
        content_defeat.SetActive(!is_you_win);
        content_prize .SetActive(is_you_win);
        content_hero  .SetActive(is_you_win);
    }

    void setMissionStars(short add_points, bool is_p_viewer_won)
    {
        MissionId m_id = ((BattleMission)CurState.cur_battle_base).mission_id;

        bool hasMissionStars = MissionModel.hasMissionStars(m_id.map_id, m_id.mission_id);
        mission_star_ui.gameObject.SetActive(hasMissionStars);
        // For missions without stars, both the stars and the points bar stay hidden.
        if (!hasMissionStars) return;

        FightMissionDoneInfo mission_done_info = GlobalCache.p_viewer.getMissionDoneInfo(m_id.map_id, m_id.mission_id) as FightMissionDoneInfo;

        short curPoints = mission_done_info.curPoints;
        short neededPoints = mission_done_info.neededPointsForCurStar;

        // The bar is shown only while the current star is not yet reached, animating from the
        // points before this battle to now. For example, with curPoints 7, add_points 3 and needed
        // 10, it runs from 4 to 7 of 10.
        if (curPoints < neededPoints)
        {
            mission_points_bar.gameObject.SetActive(true);
            mission_points_bar.setPointsBar(
                curPoints - add_points,
                neededPoints,
                curPoints,
                ANIM_TIME,
                DELAY_TIME
            );
        }

        byte stars = mission_done_info.view_stars;
        if (is_p_viewer_won)
        {
            // On a win, if the battle added more points than are now held, or exactly all points
            // with one star, one star less is shown and tweened. For example, view_stars 2,
            // curPoints 1 and add_points 3 show 1 star.
            if (curPoints < add_points ||
                ((stars == 1) && (curPoints == add_points)))
            {
                stars = (byte)(mission_done_info.view_stars - 1);
                mission_star_ui.tweenResources(stars, 0.5f);
            }
        }
        mission_star_ui.setStars(stars, false);
    }

    void showPrizes(BattleAwards battle_awards)
    {
        scroll.gameObject.SetActive(true);

        // One pooled award item is spawned under the grid for each mission award; the grid then
        // recomputes positions and scroll length.
        foreach (TaskAwardBase taskAward in battle_awards.mission_awards)
        {
            GameObject award_go = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform);
            AwardBaseUI am = award_go.GetComponent<AwardBaseUI>();
            am.initAward(taskAward);
        }
        gl_award.updatePosAndContentLength(scroll, true);

        // With no spawned awards, the no-prize text replaces the prizes title.
        bool hasAwards = (gl_award.childCount > 0);
        tm_no_prize.gameObject.SetActive(!hasAwards);
        tm_prizes_title.gameObject.SetActive(hasAwards);
    }

    void showLosingContent()
    {
        HumanPerson p = GlobalCache.p_viewer;
        MoneyInfo money = p.money;

        // help_msg stays null for non-mission battles and for missions already passed, so the
        // generic advice is set below in those cases.
        string help_msg = null;
        if (CurState.cur_battle_base.isMission)
        {
            MissionId mi = ((BattleMission)CurState.cur_battle_base).mission_id;
            if (MissionModel.isFightMissionPassedAtLeastOnce(mi.map_id, mi.mission_id))
            {
                tm_advices.text = AdvicesFactory.defeatAdvice(p.getLevel, p.brigadeUnitsCount, 
                                                              money.gold_money, money.crystal_money);
            }
            else
            {
                help_msg = HelpManagerCommon.getHelpStringByMissionIdx(mi);
                tm_advices.text = help_msg;
            }
        }
        // This fallback also covers missions whose help string is empty.
        if (string.IsNullOrEmpty(help_msg)) // нету в списке допустим
        {
            tm_advices.text = AdvicesFactory.defeatAdvice(p.getLevel, p.brigadeUnitsCount,
                                                          money.gold_money, money.crystal_money);
        }
    }

    /// <summary>
    /// These step through AdvicesFactory's defeat advices, replacing the shown text.
    /// </summary>
    void nextAdvice()
    {
        tm_advices.text = AdvicesFactory.getNextDefeatAdvice();
    }
    void prevAdvice()
    {
        tm_advices.text = AdvicesFactory.getPrevDefeatAdvice();
    }

    public override void closeDlg()
    {
        BattleBase b_base = CurState.cur_battle_base;
        // crystal_count comes from the base dialog; the award dialog receives the mission's
        // current view_stars before this one closes.
        if ((b_base != null) && b_base.isMission && (crystal_count > 0))
        {
            MissionId m_id = ((BattleMission)CurState.cur_battle_base).mission_id;
            FightMissionDoneInfo mission_done_info = GlobalCache.p_viewer.getMissionDoneInfo(m_id.map_id, m_id.mission_id) as FightMissionDoneInfo;
            Managers.dlgManager().addDlgAwardPassedMission(m_id, mission_done_info.view_stars, crystal_count);
        }
        closeThisDlg();
    }

    void closeThisDlg()
    {
        // Award items go back to the pool before the base close, so the next result starts with an
        // empty grid.
        despawnItems(gl_award);
        base.closeDlg();
    }

    protected override void onChangeLanguage()
    {
        tm_prizes_title.text = DialogsS.DLG_VICTORY_AWARDS;
        tm_no_prize    .text = DialogsS.DLG_VICTORY_AWARDS_NONE;

        base.onChangeLanguage();
    }
}
