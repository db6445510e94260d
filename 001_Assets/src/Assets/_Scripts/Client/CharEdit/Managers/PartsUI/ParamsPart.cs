using UnityEngine;
using System.Collections.Generic;

// The stats of a hero (or of a hero to call) in a scroll area.
public class ParamsPart : MonoBehaviour
{
    tk2dUIScrollableArea                     scroll;
    StatItemContent                          stat_item_content;

    bool                                     was_awaked = false;

    void Awake()
    {
        if (was_awaked)
            return;

        scroll = GetComponentInChildren<tk2dUIScrollableArea>(true);
        stat_item_content = GetComponentInChildren<StatItemContent>(true);

        was_awaked = true;
    }

    public void setUnit(UnitHero unit, float tween_time)
    {
        drawStats(StatsController.getUnit_PowerAndStats(unit), tween_time);
    }

    public void setUnit(BarrackItem barrack_item)
    {
        drawStats(StatsController.getBarrackItem_PowerAndStats(barrack_item), 0f);
    }

    void drawStats(List<StatsExpanded> stats_expanded, float tween_time)
    {
        if (!was_awaked)
            Awake();

        stat_item_content.initStatsHeroInfo(stats_expanded, tween_time);
    }

    public void setValueScrollTo(float value)
    {
        if (!was_awaked)
            Awake();

        scroll.Value = value;
    }

    // The stat items stand in the order of the stats types.
    public StatItemUI getStatItemByStatsType(StatsType stats_type)
    {
        if (!was_awaked)
            Awake();

        return stat_item_content.getStatItemByIdx((byte)stats_type);
    }
}
