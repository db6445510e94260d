/*
 * Shows a short message toast: the background is sized to the text, the toast appears at the
 * screen centre, and after a delay it fades and slides up to the top edge. After the slide it asks
 * the tip manager to close. Each init stops the previous sequence before starting again, and
 * OnDisable stops it too.
 */
using System;
using UnityEngine;

public class TooltipMessageUI : TooltipBase
{
	private const float DELAY_FOR_BIG_TIP = 3f;

	private const float DELAY_FOR_SMALL_TIP = 2f;

	private const int BORDER_TIP_WIDTH = 50;

	private const int BORDER_TIP_HEIGHT = 20;

	private const float MOVE_TIME = 2f;

	private const float HIDE_TIME = 0.5f;

	private float DELAY_CLOSE;

	private tk2dSlicedSprite ss_base;

	private tk2dSlicedSprite ss_fon;

	private tk2dTextMesh tk_message;

	private TweenUIColorGroup twcgui;

	/// <summary>
	/// Slot 0 holds the slide-up tween and slot 1 holds the delayed close call.
	/// </summary>
	private Coroutine[] hide_coroutinies = new Coroutine[2];

	private void Awake()
	{
		ss_base = GetComponent<tk2dSlicedSprite>();
		ss_fon = base.transform.Find("Fon").GetComponent<tk2dSlicedSprite>();
		tk_message = GetComponentInChildren<tk2dTextMesh>();
		twcgui = GetComponent<TweenUIColorGroup>();
	}

	public void init(string message)
	{
		stopHideCoroutines();
		tk_message.text = message;
		setDimansions(message);
		setDelay(message);
		startHideCoroutines(2f, 0.5f);
	}

	private void stopHideCoroutines()
	{
		Array.ForEach(hide_coroutinies, delegate(Coroutine coroutine)
		{
			this.myStopCoroutine(ref coroutine);
		});
		twcgui.setGroupAlpha(-1f, 0f, 0f);
	}

	private void setDimansions(string message)
	{
		Bounds estimatedMeshBoundsForString = tk_message.GetEstimatedMeshBoundsForString(message);
		int num = (int)estimatedMeshBoundsForString.size.x;
		int num2 = (int)estimatedMeshBoundsForString.size.y;
		// Adds 50 units of horizontal padding and 20 units of vertical padding around the measured
		// text, shared by the frame and the backdrop.
		Vector2 vector = new Vector2(num + 50, num2 + 20);
		ss_base.dimensions = vector;
		ss_fon.dimensions = vector;
	}

	private void setDelay(string message)
	{
		// A message of up to 45 characters stays for 2s before hiding, and a longer one stays for
		// 3s.
		DELAY_CLOSE = ((message.Length <= 45) ? 2f : 3f);
	}

	/// <summary>
	/// The fade and the slide both start after DELAY_CLOSE. The close fires when the slide ends, so
	/// a short message with a 2s slide closes at 4s.
	/// </summary>
	private void startHideCoroutines(float move_time, float hide_time)
	{
		Vector3 vector = new Vector3(0f, 0f, base.transform.position.z);
		Vector3 vector2 = new Vector3(0f, CommonFuncsView.halfScreenSize.y, base.transform.position.z);
		base.transform.position = vector;
		twcgui.setGroupAlpha(0f, hide_time, DELAY_CLOSE);
		hide_coroutinies[0] = StartCoroutine(TweenUI.tweenGameObjInLocalPos(base.gameObject, vector, vector2, move_time, DELAY_CLOSE));
		hide_coroutinies[1] = StartCoroutine(TweenUI.waitAndDo(DELAY_CLOSE + move_time, Managers.tipManager().closeTip));
	}

	private void OnDisable()
	{
		stopHideCoroutines();
	}
}
