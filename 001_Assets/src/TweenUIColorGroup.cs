/*
 * Fades every tk2d sprite and text mesh under this object, including inactive ones, back to its
 * recorded color, with an optional alpha override. Awake records each child's color once, and
 * setGroupAlpha stops earlier fades before starting new ones or setting the colors at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenUIColorGroup : MonoBehaviour
{
	bool is_initialize = false;

	List<tk2dBaseSprite> spr_group = new List<tk2dBaseSprite>();
	List<tk2dTextMesh> txt_group = new List<tk2dTextMesh>();
	/// <summary>
	/// Holds the original colors, sprites first and then text meshes, so text mesh i is found at
	/// index i + sprite count.
	/// </summary>
	List<Color> clr_group = new List<Color>();

	void Awake()
	{
		GetComponentsInChildren(true, spr_group);
		GetComponentsInChildren(true, txt_group);

		for(int i = 0; i < spr_group.Count; i++)
		{
			clr_group.Add(spr_group[i].color);
		}

		for(int i = 0; i < txt_group.Count; i++)
		{
			clr_group.Add(txt_group[i].color);
		}

		is_initialize = true;
	}

	public void setGroupAlpha(float alpha_value = -1f, float time_seconds = 1f, float delay_start = 0f)
	{
		// Lets a call arrive before Unity has run Awake, for example on an object that has never
		// been active.
		if(!is_initialize) Awake();

		StopAllCoroutines();

		for(int i = 0; i < spr_group.Count; i++)
		{
			tk2dBaseSprite cur_spr = spr_group[i];
			Color new_clr = clr_group[i];
			// A negative alpha, such as the default -1, keeps the recorded alpha.
			if(alpha_value >= 0) new_clr.a = alpha_value;
			if(gameObject.activeInHierarchy && time_seconds > 0)
				StartCoroutine(TweenUI.tweenColor(cur_spr, cur_spr.color, new_clr, time_seconds, delay_start));
			else
				cur_spr.color = new_clr;
		}

		for(int i = 0; i < txt_group.Count; i++)
		{
			tk2dTextMesh cur_txt = txt_group[i];
			Color new_clr = clr_group[i + spr_group.Count];
			if(alpha_value >= 0) new_clr.a = alpha_value;
			if(gameObject.activeInHierarchy && time_seconds > 0)
				StartCoroutine(TweenUI.tweenColorText(cur_txt, cur_txt.color, new_clr, time_seconds, delay_start));
			else
				cur_txt.color = new_clr;
		}
	}
}
