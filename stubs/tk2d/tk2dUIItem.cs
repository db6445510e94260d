// Stand-in for 2D Toolkit (tk2d): a UI button. There is no screen to touch, so SimulateClick() presses and
// releases it: it raises the events the game subscribes to, in the order a real tap does, and sends the
// click message its prefab wires (sendMessageTarget and the method's name) after the click.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action OnRelease;
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action<tk2dUIItem> OnUpUIItem;

	// the prefab's wiring: the object the click message goes to and the method it calls (none when empty)
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	bool is_pressed;
	tk2dUITouch touch;

	public bool IsPressed
	{
		get { return is_pressed; }
	}

	// The touch that pressed the item last.
	public tk2dUITouch Touch
	{
		get { return touch; }
	}

	// Looks again for the UI item this one sits in after it was moved; no press is passed on to it here.
	public void UpdateParent() { }

	// A tap on the item: down, up, click and release, while the object is active and the item enabled.
	// The touch is at the item's place on the screen of the UI camera.
	public void SimulateClick()
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}

		touch = new tk2dUITouch(screenPosition());

		is_pressed = true;
		if (OnDown != null) { OnDown(); }
		if (OnDownUIItem != null) { OnDownUIItem(this); }

		is_pressed = false;
		if (OnUp != null) { OnUp(); }
		if (OnUpUIItem != null) { OnUpUIItem(this); }

		if (OnClick != null) { OnClick(); }
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this, SendMessageOptions.RequireReceiver);
		}

		if (OnRelease != null) { OnRelease(); }
	}

	Vector2 screenPosition()
	{
		Camera camera = tk2dUIManager.uiCamera();
		if (camera == null)
		{
			return Vector2.zero;
		}
		return camera.WorldToScreenPoint(transform.position);
	}
}
