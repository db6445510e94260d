/*
 * Builds and indexes the clickable 3D buildings of the main menu and moves the camera to them.
 * parseSceneryAssetBundle instantiates each main-menu mesh from an asset bundle under this object
 * and attaches the matching click component, registering it by building id;
 * getClicked3DMainMenuItem, setCameraToBuilding and the caption UI rely on that registration
 * having run. A level listener is kept only while the viewer is below level 6, to show the prize
 * chest once level 6 is reached.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuSceneryUI : MonoBehaviour
{
	MoveMapUI camera_controller;
	/// <summary>
	/// Fetched on first use and cached; the bool check also refetches if the cached component was
	/// destroyed.
	/// </summary>
	public MoveMapUI cameraController
	{
		get
		{
			if (!camera_controller)
			{
				camera_controller = gameObject.GetComponent<MoveMapUI>();
			}

			return camera_controller;
		}
	}

	private Dictionary<BuildingPositionControllerUI.Buildings, Clicked3DItemBase> main_menu_items = new Dictionary<BuildingPositionControllerUI.Buildings, Clicked3DItemBase>();
	/// <summary>
	/// Returns null for a building not registered, including before parseSceneryAssetBundle has
	/// run.
	/// </summary>
	public Clicked3DItemBase getClicked3DMainMenuItem(BuildingPositionControllerUI.Buildings building_id)
	{
		return main_menu_items.ContainsKey(building_id) ? main_menu_items[building_id] : null;
	}

	public void parseSceneryAssetBundle(AssetBundle asset_bundle)
	{
		// LOC_MAINMENU_FIRST has no case in parseMainMenu, so it is instantiated as scenery but
		// not registered as a clickable item.
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_FIRST, asset_bundle);
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_ARENA, asset_bundle);
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_BOSS_MISSION, asset_bundle);
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_BRIGADE, asset_bundle);
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_GATE, asset_bundle);
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_HALLOFGLORY, asset_bundle);
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_MISSIONS, asset_bundle);
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_PRIZE, asset_bundle);
		// The mine mesh is registered under the Workshop key with a MainMenuShop component.
		parseMainMenu(MAIN_LOCATION.LOC_MAINMENU_MINE, asset_bundle);

		// At level 6 or above no listener is needed, since checkFreeChests already passes the
		// level check.
		if (GlobalCache.p_viewer.level.level < 6)
		{
			ClientEventManagerMain.onViewerLevel += onViewerLevel;
		}

	}

	void parseMainMenu(MAIN_LOCATION main_location_id, AssetBundle asset_bundle)
	{
		var item_name = SceneNameAndPathById.getMeshNameMainMenu(main_location_id);

		// The bundle asset is a prefab; a copy is instantiated, and false in SetParent keeps its
		// local transform instead of its world position.
		var tmp = asset_bundle.LoadAsset(item_name, typeof(GameObject)) as GameObject;
		tmp = Instantiate(tmp);
		tmp.transform.SetParent(transform, false);

		switch (main_location_id)
		{
			case MAIN_LOCATION.LOC_MAINMENU_ARENA:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Arena] = tmp.AddComponent<MainMenuArena>();
				break;
			case MAIN_LOCATION.LOC_MAINMENU_BOSS_MISSION:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Boss_mission] = tmp.AddComponent<MainMenuBossMission>();
				break;
			case MAIN_LOCATION.LOC_MAINMENU_BRIGADE:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Brigade] = tmp.AddComponent<MainMenuBrigade>();
				break;
			case MAIN_LOCATION.LOC_MAINMENU_GATE:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Gate] = tmp.AddComponent<MainMenuGate>();
				break;
			case MAIN_LOCATION.LOC_MAINMENU_HALLOFGLORY:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Hall_of_Glory] = tmp.AddComponent<MainMenuHallOfGlory>();
				break;
			case MAIN_LOCATION.LOC_MAINMENU_MISSIONS:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Missions] = tmp.AddComponent<MainMenuMainMap>();
				break;
			case MAIN_LOCATION.LOC_MAINMENU_PRIZE:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Prize] = tmp.AddComponent<MainMenuPrize>();
				break;
			case MAIN_LOCATION.LOC_MAINMENU_MINE:
				main_menu_items[BuildingPositionControllerUI.Buildings.MainMenu_Workshop] = tmp.AddComponent<MainMenuShop>();
				break;
		}
	}

	void onViewerLevel()
	{
		// Only exactly level 6 triggers the chest; the handler then removes itself so it fires
		// once.
		if (GlobalCache.p_viewer.level.level == 6)
		{
			ClientEventManagerMain.onViewerLevel -= onViewerLevel;

			if (gameObject.activeInHierarchy)
			{
				(getClicked3DMainMenuItem(BuildingPositionControllerUI.Buildings.MainMenu_Prize) as MainMenuPrize).checkFreeChests(true);
			}
		}
	}

	MoveMapUI move_map_ui;
	public void setCameraToBuilding(BuildingPositionControllerUI.Buildings building, float time = 1f)
	{
		// Keeps the default camera y and z and moves only x to the building's collider, clamped to
		// the map borders: with borders (-2, 5) a building at x = 6.3 gives 5.
		Vector3 pos = MainMenuCamera.default_position;
		pos.x = getClicked3DMainMenuItem(building).getColliderTransform.position.x;

		// Cached separately from cameraController, though both fetch the same MoveMapUI component.
		if (move_map_ui == null)
		{
			move_map_ui = gameObject.GetComponent<MoveMapUI>();
		}

		Vector2 x_cor = move_map_ui.getXCorBorder();
		if (pos.x > x_cor.y)
		{
			pos.x = x_cor.y;
		}
		else if (pos.x < x_cor.x)
		{
			pos.x = x_cor.x;
		}

		SkyViewEventManager.onSetCameraPosition(pos, time);
	}

	MainMenuTutorial main_menu_tutorial;
	/// <summary>
	/// Adds the tutorial component on the first call and returns that same instance afterwards.
	/// </summary>
	public MainMenuTutorial tutorial()
	{
		if (main_menu_tutorial == null)
		{
			main_menu_tutorial = gameObject.AddComponent<MainMenuTutorial>();
		}

		return main_menu_tutorial;
	}

}
