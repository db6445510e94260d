/*
 * Crusade map tutorial. startCrusadeBattle points at mission 1, listens for brigade changes and
 * hides the panel buttons; stopCrusadeBattle undoes all three. The mission finger works as on the
 * boss map and waits for the map load when needed. When the brigade dialog opens during a playing
 * tutorial it is stored, and each brigade change checks the brigade's empty slot again. While a
 * battle slot is empty, it animates dragging a reserve hero into it; once emptyUnitPos reports
 * POS_RESERVE, it puts a finger on OK and stops.
 */
using UnityEngine;
public class CrusadeMapTutorial : TutorialBase
{
	byte mission_id;
	/// <summary>
	/// Set when the brigade dialog opens and cleared by stopCrusadeBattle; the brigade-change
	/// handler does nothing while it is null.
	/// </summary>
	DlgChangeCrusadeBrigade dlg_change_crusade_brigade;

	#region listeners
	public void startCrusadeBattle()
	{
		helperClickMission(1, FingerId.TUTORIAL);
		// This subscription stays until stopCrusadeBattle, which is reached from the final brigade
		// step.
		UIEventManager.crusadeBrigadeChanged	+= onCrusadeBrigadeChanged;
		Managers.crusadePanel().setActiveBtnNewCrusade(false);
	}

	public void stopCrusadeBattle()
	{
		UIEventManager.crusadeBrigadeChanged	-= onCrusadeBrigadeChanged;
		Managers.crusadePanel().setActiveBtnNewCrusade(true);
		dlg_change_crusade_brigade = null;
	}
	#endregion

	#region Helpers

	#region turtorial (height = 0, width = 0)

	#region helperClickBtnRevert
	/// <summary>
	/// палец показывающий на кнопку "стартовый UI" на карте кампаний
	/// </summary>
	/// <param name="finger_id">FingerId (тип указателя)</param>
	public void helperClickBtnRevert(FingerId finger_id)
	{
		if (!initializeDelay(() => helperClickBtnRevert(finger_id))) { return; }
		ButtonScript b = Managers.crusadePanel().getButtonScript;
		addHelperFinger(string.Empty, b, finger_id, "SceneLayer");
	}
	#endregion

	#region helperClickMission
	/// <summary>
	/// палец показывающий на первую миссию карты кампаний
	/// </summary>
	public void helperClickMission(byte mission_id, FingerId finger_id)
	{
		// When initializeDelay returns false the call stops here, handing it a lambda that repeats
		// the same call.
		if (!initializeDelay(() => helperClickMission(mission_id, finger_id))) { return; }

		if (Managers.crusadeRootUI().isCrusadeMapLoaded)
		{
			CrusadeMissionUI b = Managers.crusadeRootUI().findMissionUIFromId(mission_id);
			addHelperFinger(string.Empty, null, b.transform, TutorialPanel.SIZE_BTN_MISSION, false, finger_id, "SceneLayer");
			if (Managers.tutorialManager().playTutorial == true)
			{
				Managers.mainCameraManager().setBlockTap(true);
				Managers.mainCameraManager().setBlockMove(true, true);
				b.setBlockTap(false);
				StartCoroutine(TweenUI.waitAndDo(0.0f, () =>
				{
					SkyViewEventManager.onTweenCameraToMissions(mission_id, 1.0f);
				}, 1));
			}
		}
		else
		{
			this.mission_id = mission_id;
			this.finger_id = finger_id;
			SkyViewEventManager.onCrusadeMapLoad += onCrusadeMapLoad;
		}
	}

	void onCrusadeMapLoad()
	{
		// Unsubscribing before the retry keeps the handler to one run per map load.
		SkyViewEventManager.onCrusadeMapLoad -= onCrusadeMapLoad;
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
		if (Managers.tutorialManager().playTutorial == false) { return; }

		if (Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_FIND_MISSION))
		{
			Managers.tutorialManager().blockTutorialPanel();
			Managers.tutorialManager().changeTutorialTaskToNoTask();
			return;
		}
		
		// The dialog is kept so later brigade-change events can re-run the step against it.
		if (dlg_base is DlgChangeCrusadeBrigade)			{ dlg_change_crusade_brigade = dlg_base as DlgChangeCrusadeBrigade;	dlgChangeCrusadeTeamOpen();	return; }
	}

	void dlgChangeCrusadeTeamOpen()
	{
		if (dlg_change_crusade_brigade == null) 		{ return; }
		UnitPos emptyUnitPos = GlobalCache.p_viewer.crusade.player_brigade.emptyUnitPos();
		// A POS_RESERVE result is the finishing case: finger on OK, then stopCrusadeBattle
		// unsubscribes so later changes trigger nothing.
		if (emptyUnitPos == UnitPos.POS_RESERVE)
		{
			addHelperFinger(string.Empty, dlg_change_crusade_brigade.btn_ok, dlg_change_crusade_brigade.sorting_layer_name);
			stopCrusadeBattle();
		}
		else
		{
			bool is_melee = true;
			// Empty slots F1 and F2 take a non-melee reserve hero; every other slot takes a melee
			// one. For example, an empty POS_F2 looks up a non-melee reserve avatar.
			if (emptyUnitPos == UnitPos.POS_F1 || emptyUnitPos == UnitPos.POS_F2)	{ is_melee = false; }
			Transform ava_reserve = dlg_change_crusade_brigade.reservedTransformByIsMelee(is_melee);
			Transform ava_brigade = dlg_change_crusade_brigade.brigadeTransformByPos(emptyUnitPos);
			// The drag animation is added when either transform was found, so one of the two may
			// be null.
			if (ava_reserve != null || ava_brigade != null )				{ moveHero(ava_reserve, ava_brigade); }
		}
	}

	void moveHero(Transform ava_reserve, Transform ava_brigade)
	{
		deleteHelperFinger(FingerId.NO_FINGER_ID);
		addHelperAnimation2dto2d("TUTORIAL_DRAG_HERO", ava_reserve, ava_brigade, TutorialPanel.SIZE_SQUARE_100, true);
	}

	/// <summary>
	/// Each brigade change re-runs the dialog step, which drives the tutorial forward slot by slot.
	/// </summary>
	void onCrusadeBrigadeChanged()		{ dlgChangeCrusadeTeamOpen(); }

	#endregion
	#endregion
}
