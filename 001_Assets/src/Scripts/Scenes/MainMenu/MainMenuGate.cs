/*
 * Makes the gate building clickable: a click that follows a press waits 0.1 seconds, then shows a
 * level tooltip if the viewer is below level 33, or switches to the crusade scene with the main
 * menu passed as the second location.
 */
using UnityEngine;
using System.Collections;

public class MainMenuGate : Clicked3DItemBase
{
	protected override void Awake()
	{
		base.Awake();

		need_scale = false;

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

		if (!GlobalCache.p_viewer.hasNeededLevel(33))
		{
			Managers.tipManager().AddTooltipMessage(string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, 33));
		}
		else
		{
			Managers.scnManager().setViewScene(SceneLocationId.LOC_CRUSADE, SceneLocationId.LOC_MAINMENU);
		}
		
	}
}
