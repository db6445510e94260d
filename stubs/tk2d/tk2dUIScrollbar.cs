// Stand-in for 2D Toolkit (tk2d): a scrollbar or slider. Value (0..1) moves the thumb along the bar and fills
// the highlight bar; valueInt is the step of Value among step_count steps.
using System;
using UnityEngine;

public class tk2dUIScrollbar : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }

	float percent = 0;

	public tk2dUIItem barUIItem;
	public float scrollBarLength;
	public tk2dUIItem thumbBtn;
	public Transform thumbTransform;
	public tk2dUIProgressBar highlightProgressBar;
	public Axes scrollAxes = Axes.YAxis;

	// Number of steps of a stepped slider.
	public int step_count = 0;

	public event Action<tk2dUIScrollbar> OnScroll;

	// the prefab's wiring of the scroll message (none when the method name is empty)
	public GameObject sendMessageTarget;
	public string SendMessageOnScrollMethodName = "";

	public float Value
	{
		get { return percent; }
		set
		{
			percent = Mathf.Clamp(value, 0f, 1f);
			if (OnScroll != null)
			{
				OnScroll(this);
			}
			if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnScrollMethodName))
			{
				sendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this, SendMessageOptions.RequireReceiver);
			}
			SetScrollThumbPosition();
		}
	}

	public int valueInt
	{
		get { return Mathf.RoundToInt(percent * step_count); }
	}

	public void SetScrollPercentWithoutEvent(float newScrollPercent)
	{
		percent = Mathf.Clamp(newScrollPercent, 0f, 1f);
		SetScrollThumbPosition();
	}

	void SetScrollThumbPosition()
	{
		if (thumbTransform != null)
		{
			float pos = scrollBarLength * percent;
			Vector3 thumb_local_pos = thumbTransform.localPosition;
			if (scrollAxes == Axes.XAxis)
			{
				thumb_local_pos.x = pos;
			}
			else
			{
				thumb_local_pos.y = -pos;
			}
			thumbTransform.localPosition = thumb_local_pos;
		}
		if (highlightProgressBar != null)
		{
			highlightProgressBar.Value = percent;
		}
	}
}
