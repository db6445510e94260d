/*
 * Drives a progress bar made of a sliced background sprite, a main progress sprite, an optional
 * additive progress sprite and a count text. Awake caches the children and init sets the display
 * options. setPointsBar and animPointsBar start coroutine tweens that move each sprite's right
 * inset between ratios of the bar width. prev_ratio and start_count carry the last shown values so
 * the next call can animate from them, and every new call first stops the tweens left from the
 * previous one.
 */
using System;
using System.Collections;
using UnityEngine;

public class PointsBarUI : MonoBehaviour
{
	[HideInInspector]
	public int start_count;

	[HideInInspector]
	public int need;

	private tk2dSlicedSprite spr_bar;

	private InsideAnchor spr_progress;

	private InsideAnchor spr_progress_add;

	private tk2dTextMesh txt_points;

	private tk2dUIItem point_bar_ui_item;

	private bool is_init_bar;

	private bool can_change_finish_color;

	private bool show_count_in_percent;

	private bool can_anim_value;

	private Coroutine tween_progress_add;

	private Coroutine tween_value_add;

	private Coroutine tween_text_points;

	private Coroutine rounds_tween;

	private float prev_ratio;

	private bool show_text = true;

	private bool tween_text = true;

	private int width_border = 2;

	private bool can_anim_progress_add = true;

	public event Action<tk2dUIItem> onDowntk2dUIItem;

	/// <summary>
	/// Guarded by is_init_bar because init and setPointsBar may call it before Unity does. The
	/// SpriteProgress and SpriteProgressAdd children must exist, since the Find results are used
	/// without a null check.
	/// </summary>
	private void Awake()
	{
		if (!is_init_bar)
		{
			spr_bar = GetComponent<tk2dSlicedSprite>();
			spr_progress = base.transform.Find("SpriteProgress").GetComponent<InsideAnchor>();
			spr_progress_add = base.transform.Find("SpriteProgressAdd").GetComponent<InsideAnchor>();
			txt_points = GetComponentInChildren<tk2dTextMesh>();
			point_bar_ui_item = GetComponent<tk2dUIItem>();
			point_bar_ui_item.OnDown += onDown;
			is_init_bar = true;
		}
	}

	public void init(bool show_text = true, bool tween_text = true, bool can_change_finish_color = false, bool can_anim_progress_add = true, bool show_count_in_percent = false, bool can_anim_value = false)
	{
		if (!is_init_bar)
		{
			Awake();
		}
		this.show_text = show_text;
		this.tween_text = tween_text;
		this.can_change_finish_color = can_change_finish_color;
		this.can_anim_progress_add = can_anim_progress_add;
		this.show_count_in_percent = show_count_in_percent;
		this.can_anim_value = can_anim_value;
		spr_progress_add.gameObject.SetActive(can_anim_progress_add);
		if (txt_points != null)
		{
			txt_points.gameObject.SetActive(show_text);
		}
	}

	/// <summary>
	/// Negative inputs are clamped to 0 and both ratios to at most 1. Example: start 30 and max 120
	/// give ratio 0.25; with add 60 the add ratio is 0.5 and the shown count becomes 60. Afterwards
	/// need and start_count keep the max and the shown count for the next call.
	/// </summary>
	public void setPointsBar(int start_count, int max_count, int add = 0, float anim_time_seconds = 1f, float delay_start = 0f)
	{
		if (!is_init_bar)
		{
			Awake();
		}
		stopAllTweenCoroutine();
		if (start_count < 0)
		{
			start_count = 0;
		}
		if (max_count < 0)
		{
			max_count = 0;
		}
		if (add < 0)
		{
			add = 0;
		}
		float num = ((max_count != 0) ? ((float)start_count / (float)max_count) : 0f);
		if (num > 1f)
		{
			num = 1f;
		}
		if (can_change_finish_color && num >= 1f)
		{
			setProgressBar(Color.green);
		}
		float num2 = 0f;
		int num3 = start_count;
		if (add != 0)
		{
			num2 = (float)add / (float)max_count;
			num3 = add;
		}
		if (num2 > 1f)
		{
			num2 = 1f;
		}
		if (can_anim_progress_add)
		{
			tweenImgPointsBar(false, num, num2, anim_time_seconds, delay_start);
		}
		// Each tweenImgPointsBar call overwrites prev_ratio, so when both flags are set, this
		// tween starts from the add ratio stored by the call above.
		if (can_anim_value)
		{
			tweenImgPointsBar(true, prev_ratio, num, anim_time_seconds, delay_start);
		}
		if (show_text)
		{
			if (tween_text)
			{
				if (add != 0)
				{
					tweenText(start_count, num3, max_count, anim_time_seconds, delay_start);
				}
				else
				{
					// Without add, the text counts up from the value shown by the previous call to
					// the new start_count.
					tweenText(this.start_count, num3, max_count, anim_time_seconds, delay_start);
				}
			}
			else if (show_count_in_percent)
			{
				txt_points.text = string.Format("{0} %", num3);
			}
			else
			{
				txt_points.text = string.Format("{0}/{1}", num3, max_count);
			}
		}
		need = max_count;
		this.start_count = num3;
	}

	/// <summary>
	/// The bar spans the background width minus width_border, and a ratio r becomes a right inset
	/// of -w + w*r. Example: a width of 102 gives w = 100, so ratio 0.25 gives -75 and ratio 1
	/// gives 0. The main sprite is snapped to the start inset before either sprite is tweened.
	/// </summary>
	private void tweenImgPointsBar(bool tween_spr_progress, float start_ratio, float finish_ratio, float anim_time_seconds, float delay_start = 0f)
	{
		float num = (float)spr_bar.dimensions.x - (float)width_border;
		Vector4 vector = new Vector4(0f, 0f, (0f - num) + num * start_ratio, 0f);
		Vector4 vector2 = new Vector4(0f, 0f, (0f - num) + num * finish_ratio, 0f);
		spr_progress.size_offset = vector;
		spr_progress.forceUpdateAnchors();
		if (tween_spr_progress)
		{
			tween_value_add = StartCoroutine(TweenUI.tweenBordersInsideAnchor(spr_progress, vector, vector2, anim_time_seconds, delay_start));
		}
		else
		{
			tween_progress_add = StartCoroutine(TweenUI.tweenBordersInsideAnchor(spr_progress_add, vector, vector2, anim_time_seconds, delay_start));
		}
		prev_ratio = finish_ratio;
	}

	private void tweenText(int start_count, int finish_count, int max_count, float anim_time_seconds, float delay_start)
	{
		// Formatting "{0}/{1}" with "{0}" as its first argument leaves a template such as
		// "{0}/120", which tweenNumber fills with each intermediate count.
		tween_text_points = StartCoroutine(TweenUI.tweenNumber(txt_points, start_count, finish_count, string.Format("{0}/{1}", "{0}", max_count), anim_time_seconds, delay_start));
	}

	public void animPointsBar(int finish_count, int max_count, int anim_count, float anim_time_seconds = 1f, float delay_start = 0f)
	{
		stopAllTweenCoroutine();
		rounds_tween = StartCoroutine(animPointsBarCoroutine(finish_count, max_count, anim_count, anim_time_seconds, delay_start));
	}

	private IEnumerator animPointsBarCoroutine(int finish_count, int max_count, int anim_count, float anim_time_seconds = 1f, float delay_start = 0f)
	{
		// The run is split into anim_count + 1 equal segments: one fill from prev_ratio to full,
		// anim_count - 1 fills from empty to full, and a last fill to finish_count / max_count.
		// Example: 2 s with anim_count 3 gives four 0.5 s segments. The null yield after each wait
		// lets one more frame pass before the next segment restarts the sprite.
		float anim_time_one_iteration = anim_time_seconds / (float)(anim_count + 1);
		if (delay_start > 0.0001f)
		{
			yield return new WaitForSeconds(delay_start);
		}
		tweenText(0, finish_count, max_count, anim_time_seconds, 0f);
		tweenImgPointsBar(true, prev_ratio, 1f, anim_time_one_iteration);
		yield return new WaitForSeconds(anim_time_one_iteration);
		yield return null;
		for (int i = 1; i < anim_count; i++)
		{
			tweenImgPointsBar(true, 0f, 1f, anim_time_one_iteration);
			yield return new WaitForSeconds(anim_time_one_iteration);
			yield return null;
		}
		float ratio = (float)finish_count / (float)max_count;
		tweenImgPointsBar(true, 0f, ratio, anim_time_one_iteration);
	}

	private void stopAllTweenCoroutine()
	{
		this.myStopCoroutine(ref tween_progress_add);
		this.myStopCoroutine(ref tween_value_add);
		this.myStopCoroutine(ref tween_text_points);
		this.myStopCoroutine(ref rounds_tween);
	}

	public void setProgressBar(Color color)
	{
		spr_progress.GetComponent<tk2dSlicedSprite>().color = color;
	}

	private void onDown()
	{
		if (this.onDowntk2dUIItem != null)
		{
			this.onDowntk2dUIItem(point_bar_ui_item);
		}
	}
}
