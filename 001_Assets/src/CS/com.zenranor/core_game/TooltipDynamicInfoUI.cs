/*
 * Tooltip that follows the pointer while the input that opened it lasts, and closes itself when
 * that input ends. Each init overload cancels a pending hide, pulses the scale, sets text and
 * position, and replaces any running follow coroutine. The overloads differ in what ends the
 * follow: a tk2d item released, a touch that turns into a scroll, or MyInput no longer down.
 * Closing fades out over HIDE_SECONDS before deactivating. While enabled, dialog, scene and tip
 * events hide it at once when the tip manager reports no info tooltip open.
 */
using UnityEngine;
using System.Collections;

public class TooltipDynamicInfoUI : TooltipInfoUI
{
	/// <summary>
	/// Stored so a new init can stop the old follow, and a reShow can cancel a pending
	/// deactivation.
	/// </summary>
	private Coroutine set_touch_pos_coroutine;
	private Coroutine hide_corotine;
	/// <summary>
	/// Set only by the MyInput-driven follow, so closeTip resets the touch once and only for that
	/// mode.
	/// </summary>
	private bool is_reset;

	public virtual void init(string message, tk2dUIItem uiitem, bool is_another = false)
	{
		reShow();

		setMessage(message);
		setTouchPosition(uiitem.Touch.position);
		this.myStopCoroutine(ref set_touch_pos_coroutine);
		set_touch_pos_coroutine = StartCoroutine(setPositionWhilePreesedCoroutine(uiitem, is_another));
	}

	public void init(string message, Vector2 down_pos)
	{
		reShow();	
		
		setMessage(message);
		setTouchPosition(down_pos);
		this.myStopCoroutine(ref set_touch_pos_coroutine);
		set_touch_pos_coroutine = StartCoroutine(setPositionWhileIsNotScrollable(down_pos));
	}

	public void init(string message)
	{
		reShow();
		
		setMessage(message);
		setTouchPosition(MyInput.getPosition());
		this.myStopCoroutine(ref set_touch_pos_coroutine);
		set_touch_pos_coroutine = StartCoroutine(setPositionWhileDownCoroutine());
	}

	private void reShow()
	{
		this.myStopCoroutine(ref hide_corotine);
		twcgui.setGroupAlpha(-1f, 0, 0);
		// Scale pulse from 1 to 1.1 and back, 0.1 seconds each way.
		StartCoroutine(TweenUI.scaleOriginalToNewAndBack(gameObject, 1f, 1.1f, 0.1f, 0.1f));
	}

	private IEnumerator setPositionWhileIsNotScrollable(Vector2 down_pos)
	{
		// Follows the mouse position every frame. It stops and closes the tip as soon as the
		// original touch becomes a scroll.
		while (true)
		{
			if (CommonFuncsView.isScrollableTouch(down_pos))
			{
				Managers.tipManager().closeTip();
				break;
			}

			setTouchPosition(Input.mousePosition);
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator setPositionWhilePreesedCoroutine(tk2dUIItem uiitem, bool is_another)
	{
		while (uiitem.IsPressed)
		{
			setTouchPosition(uiitem.Touch.position);
			yield return new WaitForEndOfFrame();
		}
		// Chooses which manager close to call, matching how the tip was opened.
		if (is_another)
		{
			Managers.tipManager().closeAnotherTip();
		}
		else
		{
			Managers.tipManager().closeTip();
		}
	}

	private IEnumerator setPositionWhileDownCoroutine()
	{
		is_reset = true;

		while (MyInput.isDown())
		{
			setTouchPosition(MyInput.getPosition());
			yield return new WaitForEndOfFrame();
		}
		Managers.tipManager().closeTip();
	}

	public override void closeTip()
	{
		if (is_reset)
		{
			MyInput.resetTouch();
			is_reset = false;
		}
		
		base.closeTip();
		// The object is activated again after the base despawn, because the fade coroutine can
		// only run on an active object. It is deactivated after HIDE_SECONDS.
		gameObject.SetActive(true);
		twcgui.setGroupAlpha(0f, HIDE_SECONDS, 0);
		hide_corotine = StartCoroutine(TweenUI.waitAndDo(HIDE_SECONDS, () => gameObject.SetActive(false), 0));
	}

	private void OnEnable()
	{
		UIEventManager.tipOpened += tipOpened;
		SkyViewEventManager.closeDlg += closeDlg;
		SkyViewEventManager.onAddDlg += onAddDlg;
		SkyViewEventManager.viewSceneSet += viewSceneSet;
	}
	
	protected virtual void OnDisable ()
	{
		UIEventManager.tipOpened -= tipOpened;
		SkyViewEventManager.closeDlg -= closeDlg;
		SkyViewEventManager.onAddDlg -= onAddDlg;
		SkyViewEventManager.viewSceneSet -= viewSceneSet;
	}

	private void onAddDlg()
	{
		closeForcibly();
	}

	private void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location)
	{
		closeForcibly();
	}
	
	private void tipOpened()
	{
		closeForcibly();
	}

	private void closeDlg(DlgBase dlg_base)
	{
		closeForcibly();
	}

	private void closeForcibly()
	{
		// Acts only while the tip manager reports no info tooltip open. It then hides at once with
		// no fade and cancels any pending deactivation.
		if (!Managers.tipManager().isTooltipInfoOpened)
		{
			gameObject.SetActive(false);
			this.myStopCoroutine(ref hide_corotine);
		}
	}
}
