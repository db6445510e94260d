// Stand-in for 2D Toolkit (tk2d): a group of toggle buttons of which one at most is on. Turning one on turns
// the others off, keeps its index in SelectedIndex and sends the change message its prefab wires.
using System;
using UnityEngine;

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField] tk2dUIToggleButton[] toggleBtns;
	[SerializeField] int selectedIndex;
	// the prefab's wiring of the change message (none when the method name is empty)
	public GameObject sendMessageTarget;
	public string SendMessageOnChangeMethodName = "";
	tk2dUIToggleButton selected_toggle_button;

	public tk2dUIToggleButton[] ToggleBtns
	{
		get { return toggleBtns; }
		set
		{
			ClearExistingToggleBtns();
			toggleBtns = value;
			Setup();
		}
	}

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex != value)
			{
				selectedIndex = value;
				SetToggleButtonUsingSelectedIndex();
			}
		}
	}

	protected virtual void Awake()
	{
		Setup();
	}

	void Setup()
	{
		if (toggleBtns == null)
		{
			toggleBtns = new tk2dUIToggleButton[0];
		}
		foreach (tk2dUIToggleButton toggle_btn in toggleBtns)
		{
			if (toggle_btn != null)
			{
				toggle_btn.IsInToggleGroup = true;
				toggle_btn.IsOn = false;
				toggle_btn.OnToggle += ButtonToggle;
			}
		}
		SetToggleButtonUsingSelectedIndex();
	}

	void ClearExistingToggleBtns()
	{
		if (toggleBtns == null)
		{
			return;
		}
		foreach (tk2dUIToggleButton toggle_btn in toggleBtns)
		{
			if (toggle_btn != null)
			{
				toggle_btn.IsInToggleGroup = false;
				toggle_btn.OnToggle -= ButtonToggle;
			}
		}
	}

	void SetToggleButtonUsingSelectedIndex()
	{
		if (selectedIndex >= 0 && selectedIndex < toggleBtns.Length && toggleBtns[selectedIndex] != null)
		{
			toggleBtns[selectedIndex].IsOn = true;
		}
		else
		{
			selectedIndex = -1;
			ButtonToggle(null);
		}
	}

	// Called when a button of the group is toggled (also as the buttons' toggle message).
	void ButtonToggle(tk2dUIToggleButton toggle_button)
	{
		if (toggle_button == null || toggle_button.IsOn)
		{
			foreach (tk2dUIToggleButton toggle_btn in toggleBtns)
			{
				if (toggle_btn != null && toggle_btn != toggle_button)
				{
					toggle_btn.IsOn = false;
				}
			}
			if (toggle_button != selected_toggle_button)
			{
				selected_toggle_button = toggle_button;
				selectedIndex = toggle_button == null ? -1 : Array.IndexOf(toggleBtns, toggle_button);
				if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnChangeMethodName))
				{
					sendMessageTarget.SendMessage(SendMessageOnChangeMethodName, this, SendMessageOptions.RequireReceiver);
				}
			}
		}
	}
}
