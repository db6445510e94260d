/*
 * Turns the hall-of-glory building into a button: a click that follows a press opens the
 * hall-of-glory dialog after 0.1 seconds, and the object follows the global captions toggle.
 */
using UnityEngine;
using System.Collections;

public class MainMenuHallOfGlory : Clicked3DItemBase
{
	protected override void Awake()
	{
		base.Awake();

		SkyViewEventManager.onMainMenuCaptionsEnable += onCaptionsEnable;
	}

	public override void onColliderDown()
	{
		base.onColliderDown();
	}

	public override void onColliderUp()
	{
		base.onColliderUp();
	}

	public override void onColliderClick()
	{
		if (wasPressed)
		{
			base.onColliderClick();

			StartCoroutine(delayBeforeClick());
		}
	}

	private IEnumerator delayBeforeClick()
	{
		yield return new WaitForSeconds(0.1f);

		Managers.dlgManager().AddDlgHallOfGlory();
	}
}
