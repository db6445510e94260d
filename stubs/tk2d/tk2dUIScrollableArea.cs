// Stand-in for 2D Toolkit (tk2d): a scrollable area. Value (0..1) moves the content container along the
// scroll axis by Value * (ContentLength - VisibleAreaLength), as the real one does; nothing is swiped here.
using System;
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }

	[SerializeField] float contentLength = 1;
	[SerializeField] float visibleAreaLength = 1;
	float percent = 0;

	public GameObject contentContainer;
	public Axes scrollAxes = Axes.YAxis;
	public bool allowSwipeScrolling = true;

	// How far the content may be pulled past its ends.
	public Vector2 minMaxOverSlide = Vector2.zero;

	public event Action<tk2dUIScrollableArea> OnScroll;

	public float ContentLength
	{
		get { return contentLength; }
		set { ContentLengthVisibleAreaLengthChange(contentLength, value, visibleAreaLength, visibleAreaLength); }
	}

	public float VisibleAreaLength
	{
		get { return visibleAreaLength; }
		set { ContentLengthVisibleAreaLengthChange(contentLength, contentLength, visibleAreaLength, value); }
	}

	public float Value
	{
		get { return Mathf.Clamp01(percent); }
		set
		{
			value = Mathf.Clamp(value, 0f, 1f);
			if (value != percent)
			{
				percent = value;
				if (OnScroll != null)
				{
					OnScroll(this);
				}
			}
			SetContentPosition();
		}
	}

	public bool isSwipeScrollingInProgress
	{
		get { return false; }
	}

	public float currVelocity
	{
		get { return 0f; }
	}

	public void SetScrollPercentWithoutEvent(float newScrollPercent)
	{
		percent = Mathf.Clamp(newScrollPercent, 0f, 1f);
		SetContentPosition();
	}

	// Keeps the content where it is when the lengths change.
	void ContentLengthVisibleAreaLengthChange(float prevContentLength, float newContentLength, float prevVisibleAreaLength, float newVisibleAreaLength)
	{
		float new_value = 0;
		if (newContentLength - newVisibleAreaLength != 0)
		{
			new_value = ((prevContentLength - prevVisibleAreaLength) * Value) / (newContentLength - newVisibleAreaLength);
		}
		contentLength = newContentLength;
		visibleAreaLength = newVisibleAreaLength;
		Value = new_value;
	}

	void SetContentPosition()
	{
		if (contentContainer == null)
		{
			return;
		}
		Vector3 local_pos = contentContainer.transform.localPosition;
		float content_pos = (contentLength - visibleAreaLength) * Value;
		if (content_pos < 0)
		{
			content_pos = 0;
		}
		if (scrollAxes == Axes.XAxis)
		{
			local_pos.x = -content_pos;
		}
		else
		{
			local_pos.y = content_pos;
		}
		contentContainer.transform.localPosition = local_pos;
	}
}
