// Stand-in for 2D Toolkit (tk2d): a toggle button. A click on its UI item turns it over (in a group, only
// from off to on), raises OnToggle and sends the toggle message to its target.
using System;
using UnityEngine;

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	[SerializeField] bool isOn = true;
	bool is_in_toggle_group;
	bool is_locked;

	public string SendMessageOnToggleMethodName = "";

	// While set, clicks leave the button as it is.
	public bool isBlockClickEvent = false;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn != value)
			{
				isOn = value;
				if (OnToggle != null)
				{
					OnToggle(this);
				}
			}
		}
	}

	public bool IsInToggleGroup
	{
		get { return is_in_toggle_group; }
		set { is_in_toggle_group = value; }
	}

	// The tip telling why the button can't be used yet (not shown here), and whether it can't: a locked button does not toggle.
	public void initTolltip(string tooltip_text, bool locked)
	{
		is_locked = locked;
	}

	public void ButtonToggle()
	{
		if (!isOn || !is_in_toggle_group)
		{
			isOn = !isOn;
			if (OnToggle != null)
			{
				OnToggle(this);
			}
			DoSendMessage(SendMessageOnToggleMethodName, this);
		}
	}

	void OnEnable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick += ButtonClick;
		}
	}

	void OnDisable()
	{
		if (uiItem != null)
		{
			uiItem.OnClick -= ButtonClick;
		}
	}

	void ButtonClick()
	{
		if (canToggleByClick())
		{
			ButtonToggle();
		}
	}

	bool canToggleByClick()
	{
		return !isBlockClickEvent && !is_locked;
	}
}
