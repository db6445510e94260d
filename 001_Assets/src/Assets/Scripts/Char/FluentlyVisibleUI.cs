using UnityEngine;
using System.Collections.Generic;

// A tab of the hero screen whose parts (the colour groups inside it) appear one after another.
public class FluentlyVisibleUI : MonoBehaviour
{
    List<TweenUIColorGroup> color_groups = null;

    // Each part goes transparent and fades in over the interval, the next one an interval later.
    public void OnStartAnimate(float interval)
    {
        if (color_groups == null)
        {
            color_groups = new List<TweenUIColorGroup>();
            GetComponentsInChildren<TweenUIColorGroup>(true, color_groups);
        }

        for (int i = 0; i < color_groups.Count; i++)
        {
            color_groups[i].setGroupAlpha(0f, 0f, 0f);
            color_groups[i].setGroupAlpha(-1f, interval, interval * i);
        }
    }
}
