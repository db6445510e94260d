using UnityEngine;

// Helpers of the castle (main menu): the finger on the building to enter, the camera moved to it.
public class MainMenuTutorial : TutorialBase
{
	private SceneLocationId location = SceneLocationId.LOC_MAINMENU;

	override protected void OnDisable()
	{
		base.OnDisable();

		Managers.helpManager().stopHelperNextMission();
	}

	public void helperClickNextMission()
	{
		if (!gameObject.activeInHierarchy)
			return;

		if (Managers.dlgManager().anyDlgShown)
			return;

		taskEnterBuilding(SceneLocationId.LOC_MISSIONS, FingerId.HELP_NEXT_MISSION);
	}

	public void taskEnterBuilding(SceneLocationId location, FingerId finger_id)
	{
		this.location = location;
		this.finger_id = finger_id;

		if (!initializeDelay(delegate { taskEnterBuilding(this.location, this.finger_id); }))
			return;

		BuildingPositionControllerUI.Buildings building = getBuilding(location);
		Clicked3DItemBase item = Managers.mainMenuSceneryUI().getClicked3DMainMenuItem(building);
		if (item == null)
		{
			Dbg.logWarning("MainMenuTutorial.taskEnterBuilding( {0} ) no building", location);
			return;
		}

		Managers.mainMenuSceneryUI().setCameraToBuilding(building);
		addHelperFinger(string.Empty, null, item.getColliderTransform, TutorialPanel.SIZE_BTN_CASTLE, false, finger_id, "SceneLayer");
		// in the tutorial only the building the finger points at takes the tap
		if (Managers.tutorialManager().playTutorial)
			item.setBlockTap(false);
	}

	// the building of the castle that leads to the location
	private BuildingPositionControllerUI.Buildings getBuilding(SceneLocationId location)
	{
		switch (location)
		{
			case SceneLocationId.LOC_BRIGADE:
			case SceneLocationId.LOC_HERO_INFO:
				return BuildingPositionControllerUI.Buildings.MainMenu_Brigade;
			case SceneLocationId.LOC_WORKSHOP:
				return BuildingPositionControllerUI.Buildings.MainMenu_Workshop;
			case SceneLocationId.LOC_BOSS:
				return BuildingPositionControllerUI.Buildings.MainMenu_Boss_mission;
			case SceneLocationId.LOC_CRUSADE:
				return BuildingPositionControllerUI.Buildings.MainMenu_Gate;
			case SceneLocationId.LOC_ARENA_BASE:
			case SceneLocationId.LOC_ARENA_OFFLINE:
			case SceneLocationId.LOC_ARENA_1X1:
				return BuildingPositionControllerUI.Buildings.MainMenu_Arena;
			case SceneLocationId.LOC_CHEST:
				return BuildingPositionControllerUI.Buildings.MainMenu_Prize;
			default:
				return BuildingPositionControllerUI.Buildings.MainMenu_Missions;
		}
	}
}
