/*
 * Tutorial steps for the boss map, created lazily through BossContUI.tutorial().
 * helperClickMission points a finger at a mission marker (mission 1 for startBossesBattle). If the
 * map is not loaded yet, it stores the arguments and retries from onBossMapLoad. During a playing
 * tutorial it blocks camera taps and movement except on that marker and tweens the camera to it.
 * Opened dialogs are checked too: the find-mission help task ends the tutorial task, and the boss
 * battle dialog gets a finger on OK.
 */
using UnityEngine;
public class BossesMapTutorial : TutorialBase
{
	byte mission_id;

	public void startBossesBattle()
	{
		helperClickMission(1, FingerId.TUTORIAL);
	}

	#region Helpers

	#region turtorial (height = 0, width = 0)

	#region helperClickBtnRevert
	/// <summary>
	/// палец показывающий на кнопку "стартовый UI" на карте боссов
	/// </summary>
	/// <param name="finger_id">FingerId (тип указателя)</param>
	public void helperClickBtnRevert(FingerId finger_id)
	{
		// When initializeDelay returns false the call stops here; it is handed a lambda that
		// repeats this same call with the same arguments.
		if (!initializeDelay(() => helperClickBtnRevert(finger_id))) { return; }
		ButtonScript b = Managers.bossPanel().getButtonScript;
		addHelperFinger(string.Empty, b, finger_id, "SceneLayer");
	}
	#endregion

	#region helperClickMission
	/// <summary>
	/// палец показывающий на первую миссию карты боссов
	/// </summary>
	public void helperClickMission(byte mission_id, FingerId finger_id)
	{
		if (!initializeDelay(() => helperClickMission(mission_id, finger_id))) { return; }

		if (Managers.bossRootUI().isBossMapLoaded)
		{
			BossMissionUI b = Managers.bossRootUI().findMissionUIFromId(mission_id);
			addHelperFinger(string.Empty, null, b.transform, TutorialPanel.SIZE_BTN_MISSION, false, finger_id, "SceneLayer");
			if (Managers.tutorialManager().playTutorial == true)
			{
				Managers.mainCameraManager().setBlockTap(true);
				Managers.mainCameraManager().setBlockMove(true, true);
				// Camera taps are blocked globally just above, then reopened for this one marker
				// so only it can be pressed.
				b.setBlockTap(false);
				// The camera tween is queued through a coroutine instead of being called inline.
				StartCoroutine(TweenUI.waitAndDo(0.0f, () =>
				{
					SkyViewEventManager.onTweenCameraToMissions(mission_id, 1.0f);
				}, 1));
			}
		}
		else
		{
			// The pending request lives in these fields until the map-load event fires.
			this.mission_id = mission_id;
			this.finger_id = finger_id;
			SkyViewEventManager.onBossMapLoad += onBossMapLoad;
		}
	}

	void onBossMapLoad()
	{
		// Unsubscribing before the retry keeps the handler to one run per load; the retry
		// resubscribes only if the map is still not loaded.
		SkyViewEventManager.onBossMapLoad -= onBossMapLoad;
		helperClickMission(mission_id, finger_id);
	}
	#endregion

	#endregion

	#region check dialogs
	/// <summary>
	/// проверка создаваемых диалогов
	/// </summary>
	/// <param name="dlg_base"></param>
	protected override void dlgOpen(DlgBase dlg_base)
	{
		base.dlgOpen(dlg_base);
		// Outside a playing tutorial, dialogs get only the base handling.
		if (Managers.tutorialManager().playTutorial == false) { return; }

		if (Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_FIND_MISSION))
		{
			Managers.tutorialManager().blockTutorialPanel();
			Managers.tutorialManager().changeTutorialTaskToNoTask();
			return;
		}

		// Only the boss battle preparation dialog gets a finger; other dialog types are ignored
		// here.
		if (dlg_base is DlgPrepareBossBattle)				dlgPrepareBossBattleOpen(dlg_base);
	}

	/// <summary>
	/// закрытие диалогового окна
	/// </summary>
	protected override void dlgClose(DlgBase dlg_base)
	{
		base.dlgClose(dlg_base);
	}

	void dlgPrepareBossBattleOpen(DlgBase dlg_base)
	{
        addHelperFinger(string.Empty, dlg_base.btn_ok, dlg_base.sorting_layer_name);
	}
	#endregion
	#endregion
}
