/*
 * Slides a strip of tab pages sideways so that one page is centred, then leaves only that page
 * visible. Awake lays out one stop position per page and snaps to the current tab. tweenToTab
 * shows every page and the mask for the slide, and moves the content and the separator over
 * tween_time. Afterwards it hides all but the target page and raises the shop-tab-changed event.
 * Stepping left or right goes through tweenToTab, which records the tab it leaves so
 * tweenToPrevisionTab can return to it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AnimatorSlideShopChestUI : MonoBehaviour
{
	public List<GameObject> tween_obj = new List<GameObject>();
    public List<Vector3> tween_point = new List<Vector3>();
	public GameObject content_item;
	public GameObject right_left_mask;
	private int max_tab_idx = 6;
	private int x_offset = -670;
	private int z = 10;
	private int cur_idx = 0;
	private int prev_idx = 0;
	static private Action amj;
	public SlideRoyaleUI slide_royale;

	public int curActiveTab { get { return cur_idx; } }

	void Awake()
	{
		// Stop i sits at i * x_offset along x, so page 2 lands at (-1340, 0, 10); one stop is
		// added per page.
		for (int i = 0; i < tween_obj.Count; i++)
			tween_point.Add(new Vector3(i * x_offset, 0, z));
		
		refresh();
	}

	public void tweenToPrevisionTab(float tween_time)
	{
		tweenToTab(prev_idx, tween_time, true);
	}

	public void tweenToTab(int idx, float tween_time, bool is_block_shop_chest = true)
	{		
		// An index past the last stop wraps to the first page, which also covers
		// tweenToPlusPlusTab reaching max_tab_idx when there are fewer stops.
		if (idx >= tween_point.Count)
			idx = 0;

        // Cancels any slide or deferred step still pending from an earlier call, so only the
        // newest target's setActivCur and collider re-enable run.
        StopAllCoroutines();
        prev_idx = cur_idx;
		cur_idx = idx;			
		setActiveAll(true);
        StartCoroutine(TweenUI.tweenGameObjInLocalPos(content_item, content_item.transform.localPosition, tween_point[idx], tween_time, 0.0f));
        StartCoroutine(TweenUI.waitAndDo(tween_time, setActivCur, 0));
        slide_royale.setSeparator(idx, tween_time);

        if (is_block_shop_chest)
        {
            Managers.charEditPanel().chest_chop.setActiveShopChestColliderWithoutShopSlider(false);
            StartCoroutine(TweenUI.waitAndDo(tween_time, () =>
            {
                Managers.charEditPanel().chest_chop.setActiveShopChestColliderWithoutShopSlider(true);
            }, 1));
        }
    }

	public void tweenToPlusPlusTab(float tween_time)
	{
		int idx = cur_idx;
		if (cur_idx < max_tab_idx)
		idx++;

		tweenToTab(idx, tween_time);
	}

	public void tweenToMinusMinusTab(float tween_time)
	{
		int idx = cur_idx;
		if (cur_idx > 0)
			idx--;

		tweenToTab(idx, tween_time);
	}

	void setActiveAll(bool is_activ = true)
	{
		right_left_mask.SetActive(is_activ);
		foreach (var i in tween_obj)
			i.SetActive(is_activ);
	}

	void setActivCur()
	{
		setActiveAll(false);
		tween_obj[cur_idx].SetActive(true);
        UIEventManager.heroInfoChangedShopTab(cur_idx);
	}

	public void refresh()
	{
		content_item.transform.localPosition = tween_point[cur_idx];
		setActivCur();
	}

    public void animateShopAva(int idx)
    {
        slide_royale.animateShopAva(idx);
    }
}
