// Stand-in for 2D Toolkit (tk2d): a text input field. It keeps the typed Text (cut to maxCharacterLength) and
// raises OnTextChange when it changes; dropping the focus is the keyboard's "done" and raises OnKeyboardDone.
using System;
using UnityEngine;

public class tk2dUITextInput : MonoBehaviour
{
	string text = "";
	bool is_selected;

	public int maxCharacterLength = 30;
	public string emptyDisplayText;

	public event Action<tk2dUITextInput> OnTextChange;
	public event Action<tk2dUITextInput> OnKeyboardDone;

	public string Text
	{
		get { return text; }
		set
		{
			string new_text = value ?? string.Empty;
			if (new_text.Length > maxCharacterLength)
			{
				new_text = new_text.Substring(0, maxCharacterLength);
			}
			if (text != new_text)
			{
				text = new_text;
				if (OnTextChange != null)
				{
					OnTextChange(this);
				}
			}
		}
	}

	public bool IsFocus
	{
		get { return is_selected; }
	}

	public void SetFocus(bool focus)
	{
		if (!is_selected && focus)
		{
			is_selected = true;
		}
		else if (is_selected && !focus)
		{
			is_selected = false;
			if (OnKeyboardDone != null)
			{
				OnKeyboardDone(this);
			}
		}
	}
}
