/*
 * Handles clicks on the missions building: after 0.1 seconds it opens the main map scene when more
 * than one map can be opened, otherwise it closes all dialogs, switches to the missions scene and
 * selects map 0 directly.
 */
using UnityEngine;
using System.Collections;

public class MainMenuMainMap : Clicked3DItemBase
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

		if (MissionModel.canOpenMoreThanOneMap())
		{
			Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMAP, SceneLocationId.LOC_MAINMENU);
		}
		else
		{
			Managers.dlgManager().CloseAllDlg();

			Managers.scnManager().setViewScene(SceneLocationId.LOC_MISSIONS, SceneLocationId.LOC_MAINMENU);

			Managers.missionRootUI().setMap(0);
		}
	}
}
