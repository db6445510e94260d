/*
 * Base for text tooltips: it sizes a sliced background around a message and places it beside a
 * touch point, flipping the frame to stay on screen. Awake caches the sprite, the text mesh and
 * the colour group, and sets the wrap limit to the screen width divided by 2.5. setMessage has to
 * run before positioning, because setScreenPosition relies on the sprite's final dimensions.
 * Subclasses can override how the frame and text are placed.
 */
using UnityEngine;

public abstract class TooltipInfoUI : TooltipBase
{
	protected tk2dSlicedSprite ss_base;

	protected tk2dTextMesh tm_massage;

	protected TweenUIColorGroup twcgui;

	private const float BORDER_DOWN_Y = 20f;

	private int max_wrap_width;

	private static Vector2 tip_size_min = new Vector2(200f, 50f);

	/// <summary>
	/// Keeps the tip 20 units further from the bottom screen edge than the base margin.
	/// </summary>
	protected override float borderDownY
	{
		get
		{
			return base.borderDownY + 20f;
		}
	}

	protected virtual void Awake()
	{
		ss_base = GetComponent<tk2dSlicedSprite>();
		tm_massage = base.transform.Find("TextDescr").GetComponent<tk2dTextMesh>();
		twcgui = GetComponent<TweenUIColorGroup>();
		max_wrap_width = (int)(CommonFuncsView.screenSize.x / 2.5f);
	}

	/// <summary>
	/// Text is wrapped only when its unwrapped width exceeds the limit. The frame is then the text
	/// size plus 50x25, but never smaller than 200x50. For example, 100x20 text gives 150x45, which
	/// becomes 200x50.
	/// </summary>
	public void setMessage(string message)
	{
		if (message == null)
		{
			message = "message is null";
		}
		Bounds estimatedMeshBoundsForString = tm_massage.GetEstimatedMeshBoundsForString(message);
		if (estimatedMeshBoundsForString.size.x > (float)max_wrap_width)
		{
			tm_massage.wordWrapWidth = max_wrap_width;
			estimatedMeshBoundsForString = tm_massage.GetEstimatedMeshBoundsForString(message);
		}
		ss_base.dimensions = Vector2.Max(tip_size_min, new Vector2((int)estimatedMeshBoundsForString.size.x + 50, (int)estimatedMeshBoundsForString.size.y + 25));
		tm_massage.text = message;
	}

	protected void setTouchPosition(Vector2 touch_pos)
	{
		setScreenPosition(CommonFuncsView.touchToScreen(touch_pos), fingerOffsetUpY, fingerOffsetDownY, fingerOffsetX);
	}

	/// <summary>
	/// Screen coordinates are centred on 0. A touch on the right half moves the tip left by
	/// finger_offset_x and flips X. If the tip would run past the top above the finger, it is put
	/// below the finger and flipped in Y. Otherwise it goes above. In both cases y is clamped
	/// between the border limits.
	/// </summary>
	protected virtual void setScreenPosition(Vector2 screen_pos, float finger_offset_up_y, float finger_offset_down_y, float finger_offset_x)
	{
		bool flag = screen_pos.x > 0f;
		bool flag2 = screen_pos.y + finger_offset_up_y + base.borderUpY + ss_base.dimensions.y > CommonFuncsView.halfScreenSize.y;
		if (flag)
		{
			screen_pos.x -= finger_offset_x;
		}
		else
		{
			screen_pos.x += finger_offset_x;
		}
		if (flag2)
		{
			float max = CommonFuncsView.halfScreenSize.y - borderUpY;
			float min = ss_base.dimensions.y + borderDownY - CommonFuncsView.halfScreenSize.y;
			float value = screen_pos.y - finger_offset_up_y;
			screen_pos.y = Mathf.Clamp(value, min, max);
		}
		else
		{
			float min2 = borderDownY - CommonFuncsView.halfScreenSize.y;
			float max2 = CommonFuncsView.halfScreenSize.y - borderUpY - finger_offset_down_y - ss_base.dimensions.y;
			float value2 = screen_pos.y + finger_offset_down_y;
			screen_pos.y = Mathf.Clamp(value2, min2, max2);
		}
		base.transform.position = new Vector3(screen_pos.x, screen_pos.y, base.transform.position.z);
		ss_base.FlipX = flag;
		ss_base.FlipY = flag2;
		setTextPosition(flag, flag2);
	}

	/// <summary>
	/// Puts the text at the frame's half-size corner, 4 units past it vertically, with each sign
	/// flipped to match the frame's flip.
	/// </summary>
	protected virtual void setTextPosition(bool tooltip_left, bool tooltip_up)
	{
		Vector2 vector = ss_base.dimensions / 2f;
		float x = vector.x * (float)(tooltip_left ? (-1) : 1);
		float y = (vector.y + 4f) * (float)(tooltip_up ? (-1) : 1);
		tm_massage.transform.localPosition = new Vector2(x, y);
	}
}
