// Stand-in for 2D Toolkit (tk2d): the base of the UI controls that work through a UI item
// (by default the one on the same object) and send their messages to a target object.
using UnityEngine;

public abstract class tk2dUIBaseItemControl : MonoBehaviour
{
	tk2dUIItem ui_item;
	GameObject send_message_target;

	public GameObject SendMessageTarget
	{
		get { return send_message_target; }
		set { send_message_target = value; }
	}

	public tk2dUIItem uiItem
	{
		get
		{
			if (ui_item == null)
			{
				ui_item = GetComponent<tk2dUIItem>();
			}
			return ui_item;
		}
		set { ui_item = value; }
	}

	protected void DoSendMessage(string methodName, object parameter)
	{
		if (SendMessageTarget != null && !string.IsNullOrEmpty(methodName))
		{
			SendMessageTarget.SendMessage(methodName, parameter);
		}
	}
}
