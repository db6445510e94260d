/*
 * Dialog listing all 35 rate ranks, 7 ranks with 5 levels each, in a scroll area, with the given
 * rank highlighted and scrolled into view. onChangeLanguage fills the items in rank-then-level
 * order, and init relies on that order to turn a rank and level into an item index.
 */
using UnityEngine;
using Controls;
using ClientServices;

public class DlgRankForRateView : DlgBase
{
    tk2dUIScrollableArea scroll;
    /// <summary>
    /// Placeholder array; the infoRankRateItems getter swaps in the child components the first time
    /// it finds the first slot null.
    /// </summary>
    InfoRankRateUI[] info_rank_rate_items = new InfoRankRateUI[35];

    protected override void Awake()
    {
        base.Awake();

        scroll = transform.Find("ContentDlg/Scroll").GetComponent<tk2dUIScrollableArea>();
    }

    public void init(RateRank rate_rank)
    {
        foreach (var info_rank_rate_item in infoRankRateItems)
            info_rank_rate_item.setGlow(false);

        var rank_index = ((byte)rate_rank.rank) - 1;            // 0..6
        var rank_lvl_index = rate_rank.rank_lvl - 1;            // 0..4

        // Example: a rank with byte value 3 and level 2 gives (3-1)*5 + (2-1) = 11; out-of-range
        // results are clamped to 0..34.
        var i = rank_index*5 + rank_lvl_index;                  // 0..34
        i = Mathf.Clamp(i, 0, 34);

        infoRankRateItems[i].setGlow(true);

        // Scroll position is the index's share of the list: index 11 gives 11/34, about 0.32.
        scroll.Value = (float)i / 34.0f;
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_RANK_FOR_RATE_VIEW_TITLE);

        iniItems();
    }

    void iniItems()
    {
        var i = 0;
        // Steps the enum by one from RFR_ADEPT to RFR_GOD and levels 1 to 5, producing indices in
        // the same order as the formula in init.
        for (RankForRate rank_for_rate = RankForRate.RFR_ADEPT; rank_for_rate <= RankForRate.RFR_GOD; ++rank_for_rate)
        {
            for (sbyte rank_lvl = 1; rank_lvl <= 5; ++rank_lvl)
            {
                initItem(rank_for_rate, rank_lvl, i);
                ++i;
            }
        }
    }

    void initItem(RankForRate rank_for_rate, sbyte rank_lvl, int rank_idx)
    {
        infoRankRateItems[rank_idx].init(rank_for_rate, rank_lvl);
    }

    InfoRankRateUI[] infoRankRateItems
    {
        get
        {
            if (info_rank_rate_items[0] == null)
                info_rank_rate_items = GetComponentsInChildren<InfoRankRateUI>();
            return info_rank_rate_items;
        }
    }
}
