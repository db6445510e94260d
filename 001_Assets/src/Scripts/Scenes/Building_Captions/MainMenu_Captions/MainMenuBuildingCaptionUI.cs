/*
 * Drives the caption button above one main-menu building, chosen by building_id: it sets the
 * button's label and icon, adds a fast-menu block, and keeps a notification sign on the button in
 * step with game state. Awake subscribes to the model events that can change that building's sign,
 * and each handler recomputes the sign from current state rather than from event data. checkSign
 * also runs on enable, on init and on viewer-level changes. The linked 3D building is looked up in
 * the scenery's item dictionary by building_id.
 */
using UnityEngine;
using System.Xml.Serialization;

public class MainMenuBuildingCaptionUI : BaseBuildingCaptionUI
{
	protected override void Awake()
	{
		base.Awake();

		// The true argument makes the search include inactive children, so the controller is found
		// even while it is hidden.
		building_position_controller = Managers.mainMenuSceneryUI().GetComponentInChildren<BuildingPositionControllerUI>(true);

		// A fast-menu block is created under the button for every building, but only Workshop,
		// Arena, Gate and Boss_mission pass an id to init below.
		BtnFastMenuBlockItemUI menu_block_ui = ((GameObject)Instantiate(Resources.Load("UIPrefabs/Items/BtnFastMenuBlockItem"), btn_transform)).GetComponent<BtnFastMenuBlockItemUI>();
		switch (building_id)
		{
			case BuildingPositionControllerUI.Buildings.MainMenu_Brigade:
				SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Workshop:
				SkyViewEventManager.onChangeStoneDoneCountFromZero += onChangeStoneDoneCountFromZero;
				menu_block_ui.init(10); //workshop
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Arena:
				ClientEventManagerArena.onArenaOfflineWonYouCount += onArenaOfflineWonYouCount;
				ClientEventManagerArena.onArenaOfflineReflectedAttacks += onArenaOfflineReflectedAttacks;
				ClientEventManagerArena.onArena1x1_Counts += onArena1x1_Counts;
				menu_block_ui.init(9);

				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Gate:
				menu_block_ui.init(33);

				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Boss_mission:
				menu_block_ui.init(23);

				break;
		}

		// These two subscriptions apply to every building and last until OnDestroy, even while the
		// caption is disabled.
		SkyViewEventManager.onMainMenuCaptionsEnable += onMainMenuCaptionsEnable;
		SkyViewEventManager.onGameWasInitFromStarter += onGameWasInitFromStarter;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Sign events stay subscribed while disabled, but onViewerLevel is subscribed only while
		// enabled, so the sign is recomputed here to catch level changes made in between.
		checkSign();

		ClientEventManagerMain.onViewerLevel += onViewerLevel;
	}

	/// <summary>
	/// Pairs with the subscription in OnEnable.
	/// </summary>
	void OnDisable()
	{
		ClientEventManagerMain.onViewerLevel -= onViewerLevel;
	}

	protected override void OnDestroy()
	{
		// Every building removes all handlers, including ones it never added; removing a delegate
		// that is not in the list does nothing.
		base.OnDestroy();
		SkyViewEventManager.onChangeSkillPointsFromZero -= onChangeSkillPointsFromZero;
		SkyViewEventManager.onChangeStoneDoneCountFromZero -= onChangeStoneDoneCountFromZero;
		ClientEventManagerArena.onArenaOfflineWonYouCount -= onArenaOfflineWonYouCount;
		ClientEventManagerArena.onArenaOfflineReflectedAttacks -= onArenaOfflineReflectedAttacks;
		ClientEventManagerArena.onArena1x1_Counts -= onArena1x1_Counts;
		SkyViewEventManager.onMainMenuCaptionsEnable -= onMainMenuCaptionsEnable;
		SkyViewEventManager.onGameWasInitFromStarter -= onGameWasInitFromStarter;
	}

	protected override void init()
	{
		base.init();

		checkSign();
	}

	/// <summary>
	/// Re-runs init, and with it checkSign, once start-up initialisation is reported.
	/// </summary>
	void onGameWasInitFromStarter()
	{
		init();
	}

	void onViewerLevel()
	{
		checkSign();
	}

	/// <summary>
	/// Only Brigade, Workshop and Arena show a sign; other buildings leave it as it is.
	/// </summary>
	void checkSign()
	{
		switch (building_id)
		{
			case BuildingPositionControllerUI.Buildings.MainMenu_Brigade:
				onChangeSkillPointsFromZero();
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Workshop:
				onChangeStoneDoneCountFromZero();

				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Arena:

				changeArenaSign();
				break;
		}
	}

	/// <summary>
	/// Follows the global captions toggle, which MainMenuPrize raises with false when a chest is
	/// opened.
	/// </summary>
	void onMainMenuCaptionsEnable(bool enable)
	{
		if (enable)
		{
			onCaptionsEnable();
		}
		else
		{
			onCaptionsDisable();
		}
	}

	#region brigade

	void onChangeSkillPointsFromZero()
	{
		// A saved setting of 1 checks every unit for a rune or soul upgrade; any other value
		// checks only brigade units.
		if (LocalSave.brigade_icon_sign == 1)
		{
			btn_capture.initSign(UnitsModel.canImproveUnitsByRunesOrSouls());
		}
		else
		{
			btn_capture.initSign(UnitsModel.canImproveBrigadeUnitsByRunesOrSouls());
		}

	}

	#endregion

	#region мастерская

	void onChangeStoneDoneCountFromZero()
	{
		btn_capture.initSign(GlobalCache.p_viewer.works.hasDoneWorks());
	}

	#endregion

	#region arena

	void onArenaOfflineWonYouCount()
	{
		changeArenaSign();
	}

	void onArenaOfflineReflectedAttacks()
	{
		changeArenaSign();
	}

	void onArena1x1_Counts()
	{
		changeArenaSign();
	}

	/// <summary>
	/// All three arena events land here, so the sign is rebuilt from the full state instead of from
	/// whichever counter changed.
	/// </summary>
	void changeArenaSign()
	{
		btn_capture.initSign(checkArenaSign());
	}

	bool checkArenaSign()
	{
		// Below level 9 the sign is always off; a level 8 viewer with a changed offline list still
		// gets false. From level 9 up, either a changed won-you list or a showable 1x1 enemy is
		// enough.
		if (GlobalCache.p_viewer.level.level < 9) return false;

		if (GlobalCache.p_viewer.arena_offline_info.won_you_list.checkArenaOfflineChanged())
			return true;

		if (ArenaModel.canShowEnemyInArena1x1())
			return true;

		return false;
	}

	#endregion

	/// <summary>
	/// Sets the button text and icon for the current language; MainMenu_Prize has no case, so its
	/// button is not set here.
	/// </summary>
	protected override void onChangeLanguage()
	{
		switch (building_id)
		{
			case BuildingPositionControllerUI.Buildings.MainMenu_Arena:
				btn_capture.initBtn(BaseS.ARENA_PASS, IconBtnsName.SWORD);
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Boss_mission:
				btn_capture.initBtn(BaseS.BOSS_MISSION_PASS, IconBtnsName.BOSS_MAP);
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Brigade:
				btn_capture.initBtn(BaseS.BRIGADE_PASS, IconBtnsName.HELMET);
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Gate:
				btn_capture.initBtn(BaseS.CRUSADE_MISSION_PASS, IconBtnsName.CRUSADE_MAP);
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Hall_of_Glory:
				btn_capture.initBtn(BaseS.HALL_OF_GLORY_PASS, IconBtnsName.WREATH);
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Missions:
				btn_capture.initBtn(BaseS.MISSION_PASS, IconBtnsName.MISSIONS_MAP);
				break;
			case BuildingPositionControllerUI.Buildings.MainMenu_Workshop:
				btn_capture.initBtn(BaseS.WORKSHOP_PASS, IconBtnsName.BOOTLE);
				break;
		}



	}

	protected override Clicked3DItemBase clicked3DItemBase
	{
		get
		{
			// Null when the scenery has not registered this building, because
			// getClicked3DMainMenuItem returns null for unknown keys.
			return Managers.mainMenuSceneryUI().getClicked3DMainMenuItem(building_id) as Clicked3DItemBase;
		}
	}
}
