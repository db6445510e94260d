/*
 * Main tab: shows the person's level, VIP level, crystals, gold, rate, arena place, total days and
 * uid, plus a sub-level bar and the rate rank. Values and titles go to child InfoItemUI components
 * by position, so indices 0..7 follow child order. The uid row is shown only on the viewer's own
 * profile.
 */
using UnityEngine;
using ClientDataStructures;
using ClientDataStructures.UI;
using Controls;
using ClientServices;

public class ViewAnotherPersonMainPart : MonoBehaviour
{
    /// <summary>
    /// Kept from init for addDlgRankForRateView, which does nothing until a rank has been stored.
    /// </summary>
    RateRank rate_rank;
    PointsBarUI points_bar;
    RankForRateUI rank_ui;
    tk2dTextMesh tm_ranknam;
    /// <summary>
    /// Placeholder; the infoItems getter replaces it with the child components on first access.
    /// </summary>
    InfoItemUI[] info_items = new InfoItemUI[7];

    private void Awake()
    {
        // Subscriptions happen once in Awake, and onChangeLanguage runs right away to set the
        // titles.
        pointsBar.onDowntk2dUIItem += onPointsBarDowntk2dUIItem;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    public void init(HumanPerson person)
    {
        infoItems[0].tkValue.text = person.level.level.ToString();
        infoItems[1].tkValue.text = person.vip_info.vip_level.ToString();
        infoItems[2].tkValue.text = person.money.crystal_money.ToString();
        infoItems[3].tkValue.text = person.money.gold_money.ToString();
        infoItems[4].tkValue.text = person.rate_info.rate.ToString();
        infoItems[5].tkValue.text = person.arena_offline_info.place_in_top.place_in_arena_offline.ToString();
        infoItems[6].tkValue.text = person.awards_info.total_days_count.ToString();
        infoItems[7].tkValue.text = person.uid.uid.ToString();

        bool is_my_uid = GlobalCache.p_viewer.uid.uid == person.uid.uid;
        infoItems[7].gameObject.SetActive(is_my_uid);

        // The bar runs from 0 to the level's max sub-level and is filled to the current sub-level.
        pointsBar.setPointsBar(0, person.level.getMaxSubLevel(), person.level.sublevel);

        rate_rank = person.rate_info.rate_rank;
        // The rank icon and rank name sit under info item 4, the rate row.
        rankUI.init(rate_rank);
        tmRankName.text = RankForRateUI.getRankNameLvl(rate_rank);
    }

    void onPointsBarDowntk2dUIItem(tk2dUIItem uiitem)
    {
        Managers.tipManager().AddTooltipInfo(DialogsS.DLG_PERSON_INFO_POINT_BAR, uiitem);
    }

    /// <summary>
    /// Opens the rank list dialog for the stored rank, or returns if init has not run yet.
    /// </summary>
    void addDlgRankForRateView()
    {
        if (rate_rank == null)
            return;

        Managers.dlgManager().addDlgRankForRateView(rate_rank);
    }

    InfoItemUI[] infoItems
    {
        get
        {
            if (info_items[0] == null)
                info_items = GetComponentsInChildren<InfoItemUI>();
            return info_items;
        }
    }

    PointsBarUI pointsBar
    {
        get
        {
            if (points_bar == null) points_bar = GetComponentInChildren<PointsBarUI>();
            return points_bar;
        }
    }

    tk2dTextMesh tmRankName
    {
        get
        {
            // Found by name under info item 4 and cached after the first lookup.
            if (tm_ranknam == null) tm_ranknam = infoItems[4].transform.Find("tmRankName").GetComponent<tk2dTextMesh>();
            return tm_ranknam;
        }
    }

    RankForRateUI rankUI
    {
        get
        {
            if (rank_ui == null) rank_ui = infoItems[4].transform.Find("RankForRateUI").GetComponent<RankForRateUI>();
            return rank_ui;
        }
    }

    void onChangeLanguage()
    {
        infoItems[0].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_0;
        infoItems[1].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_1;
        infoItems[2].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_2;
        infoItems[3].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_3;
        infoItems[4].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_4;
        infoItems[5].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_5;
        infoItems[6].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_6;
        infoItems[7].tkTitle.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_7;
    }
}
