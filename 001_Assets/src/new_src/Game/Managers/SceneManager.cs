/*
 * Switches the game between screen locations by showing one 2D container and one 3D container at a
 * time. setViewScene is the single entry point: it closes any tooltip, records where to return,
 * moves the camera, activates the location's containers through setScene and location-specific
 * setup, then updates the fast menu button and the background music. A stack of return locations
 * with main menu at the bottom backs returnToPrevLocation and prevSceneLocationId. Entering the
 * main menu clears that stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	/// <summary>
	/// Screen containers assigned in the inspector; resetScenes hides most of them at start.
	/// </summary>
	public GameObject missionCont;
	public GameObject arenaCont;
	public GameObject workShopCont;
	public GameObject mainMenuCont;
	public GameObject battleCont;
	public GameObject heroInfoCont;
	public GameObject brigadeCont;
	public GameObject mainMapCont;
	public GameObject tutorialCont;
	public GameObject bossCont;
	public GameObject crusadeCont;
	public GameObject guildsCont;

	public GameObject dialogsCont;

	public GameObject upCont;
	public GameObject upContAva;
	public GameObject upContButtonFastMenu;

	public GameObject loadingCont;
	[Tooltip("Main 3d container")]
	public GameObject root3d;

	/// <summary>
	/// Shared by the brigade and hero info locations, so moving between them leaves this container
	/// active.
	/// </summary>
	public GameObject heroBrigade3dCont;

	public GameObject battleCont3d;

	public GameObject missionCont3d;

	public GameObject mainMenuCont3d;

	public GameObject arenaCont3d;

	public GameObject mainMapCont3d;

	public GameObject bossCont3d;

	public GameObject crusadeCont3d;

	public GameObject guildsCont3d;

	/// <summary>
	/// The containers setScene last activated; only these are toggled on a switch.
	/// </summary>
	private GameObject cur_2d_scene;

    private GameObject cur_3d_scene;

    /// <summary>
    /// Changes only at the end of setViewScene, after the location's setup has run.
    /// </summary>
    private SceneLocationId cur_view_location;

    /// <summary>
    /// Return targets for returnToPrevLocation; main menu sits at the bottom after Awake and after
    /// each reset.
    /// </summary>
    private Stack<SceneLocationId> location_stack = new Stack<SceneLocationId>();

    /// <summary>
    /// The music last requested, so unchanged music is not restarted.
    /// </summary>
    private SoundBackgroundId sound_background_id;

    public SceneLocationId view_location
    {
        get { return cur_view_location; }
    }

    private void Awake()
	{
        resetScenes();
        location_stack.Push(SceneLocationId.LOC_MAINMENU);
	}

	private void resetScenes()
	{
		missionCont.SetActive(false);
		arenaCont.SetActive(false);
		workShopCont.SetActive(false);
		mainMenuCont.SetActive(false);
		battleCont.SetActive(false);
		heroInfoCont.SetActive(false);
		brigadeCont.SetActive(false);
		mainMapCont.SetActive(false);
		guildsCont.SetActive(false);

		heroBrigade3dCont.SetActive(false);
		battleCont3d.SetActive(false);
		missionCont3d.SetActive(false);
		mainMenuCont3d.SetActive(false);
		arenaCont3d.SetActive(false);
		mainMapCont3d.SetActive(false);
		guildsCont3d.SetActive(false);

	}

	public void resetLocationsStack()
	{
		location_stack.Clear();
		location_stack.Push(SceneLocationId.LOC_MAINMENU);
	}

    /// <summary>
    /// return_to_loc_after_close is pushed on the stack; its default of main menu pushes nothing,
    /// since main menu is already the bottom.
    /// </summary>
    public void setViewScene(SceneLocationId new_location, SceneLocationId return_to_loc_after_close = SceneLocationId.LOC_MAINMENU)
	{
		Dbg.logFormat("ScnManager.setViewScene( new_location {0}, cur_location {1}, return_to_loc {2} )", new_location, cur_view_location, return_to_loc_after_close);


		// The tooltip is closed before the same-location check, so repeating the current location
		// still dismisses it.
		Managers.tipManager().closeTip();

		if( new_location == cur_view_location)
		{
			return;
		}

		if( return_to_loc_after_close != SceneLocationId.LOC_MAINMENU)
		{
			location_stack.Push(return_to_loc_after_close);
		}

		Managers.mainCameraManager().setCameraForLocation( new_location);

		// The location setup below runs while cur_view_location still holds the old location;
		// Game.setLocation inside setScene receives the new one.
		switch ( new_location )
		{
		case SceneLocationId.LOC_DEFAULT:
			setSceneDefault();
			break;
		case SceneLocationId.LOC_ARENA_BASE:
			setSceneArenaBase();
			break;
		case SceneLocationId.LOC_ARENA_OFFLINE:
			setSceneArenaOffline();
			break;
        case SceneLocationId.LOC_ARENA_1X1:
            setSceneArenaDuels();
            break;
		case SceneLocationId.LOC_BATTLE:
			setSceneBattle();
			break;
		case SceneLocationId.LOC_BRIGADE:
			setSceneBrigade();
			break;
		case SceneLocationId.LOC_HERO_INFO:
			setSceneHeroInfo();
			break;
		case SceneLocationId.LOC_MAINMENU:
			setSceneMainMenu();
			break;
		case SceneLocationId.LOC_MISSIONS:
			setSceneMission();
			break;
		case SceneLocationId.LOC_WORKSHOP:
			setSceneWorkshop();
			break;
		case SceneLocationId.LOC_MAINMAP:
			setSceneMainMap();
			break;
		case SceneLocationId.LOC_BOSS:
			setSceneBoss();
			break;
		case SceneLocationId.LOC_CRUSADE:
			setSceneCrusade();
			break;
		case SceneLocationId.LOC_BUY_UNIT:
			setSceneLocationBuyUnit();
			break;
		case SceneLocationId.LOC_GUILDS:
			setSceneGuilds();
			break;
		}


		SceneLocationId old_location = cur_view_location;
		cur_view_location = new_location;
		SkyViewEventManager.viewSceneSet ( old_location, new_location );

		// Both calls read cur_view_location, so they must come after it is updated.
		setFastMenu();
		changeBackgroundSound();
	}

	/// <summary>
	/// Each container is toggled only when it differs from the current one, and null means hide the
	/// current one and show nothing. Example: going from arena base to arena offline keeps
	/// arenaCont and arenaCont3d, so nothing is toggled and only the arena panel mode changes.
	/// </summary>
	private void setScene( SceneLocationId cur_location, GameObject scene_2d, GameObject scene_3d, bool up_menu_visible, bool up_menu_ava_visible = true)
	{
		upContAva.SetActive ( up_menu_ava_visible);

		forciblySetUpMenuVisible( up_menu_visible);

		if( cur_2d_scene != scene_2d)
		{
			if( cur_2d_scene != null)
			{
				cur_2d_scene.SetActive ( false);
			}

			cur_2d_scene = scene_2d;

			if( cur_2d_scene != null)
			{
				cur_2d_scene.SetActive ( true);
			}
		}

		if( cur_3d_scene != scene_3d)
		{
			if( cur_3d_scene != null)
			{
				cur_3d_scene.SetActive ( false);
			}

			cur_3d_scene = scene_3d;

			if( cur_3d_scene != null)
			{
				cur_3d_scene.SetActive ( true);
			}
		}

		Game.setLocation ( cur_location);
	}

	/// <summary>
	/// These overloads keep the current 3D container, or both containers, as they are.
	/// </summary>
	private void setScene( SceneLocationId cur_location, GameObject scene_2d, bool up_menu_visible)
	{
		setScene( cur_location, scene_2d, cur_3d_scene, up_menu_visible);
	}

	private void setScene( SceneLocationId cur_location, bool up_menu_visible)
	{
		setScene( cur_location, cur_2d_scene, cur_3d_scene, up_menu_visible);
	}

	/// <summary>
	/// Hides both current containers, the upper menu and the tutorial overlay.
	/// </summary>
	private void setSceneDefault()
	{
		setScene( SceneLocationId.LOC_DEFAULT,
			      null,
			      null,
			      false, true);

        setSceneTutorial(false);
	}

	private void setSceneArenaBase()
	{
		setScene(SceneLocationId.LOC_ARENA_BASE,
				 arenaCont, arenaCont3d,
				 true);

		Managers.arenaPanelUI().setArenaBaseLocation();
    }

	private void setSceneArenaOffline()
	{
		setScene(SceneLocationId.LOC_ARENA_OFFLINE,
			     arenaCont, arenaCont3d,
			     true);

        Managers.arenaPanelUI().setArenaOfflineLocation();
    }

    private void setSceneArenaDuels()
    {
        setScene(SceneLocationId.LOC_ARENA_1X1,
                 arenaCont, arenaCont3d,
                 true);

        Managers.arenaPanelUI().setDuelLocation();
    }

    /// <summary>
    /// The scenery is loaded before the brigade controller is enabled and the brigade is placed.
    /// </summary>
    private void setSceneBrigade()
	{
		setScene( SceneLocationId.LOC_BRIGADE,
			      brigadeCont, heroBrigade3dCont,
			      true, false);

		Managers.brigadeSceneryUI().loadSceneryIfNeed();

		Managers.brigadeController().gameObject.SetActive(true);  

		Managers.brigadeSceneryUI().setBrigadeForSceneBrigade();
	}

	private void setSceneMission()
	{
		setScene( SceneLocationId.LOC_MISSIONS,
			      missionCont, missionCont3d,
			      true);
	}

	private void setSceneBoss()
	{
		setScene (SceneLocationId.LOC_BOSS,
			      bossCont, bossCont3d,
			      true);
	}

	private void setSceneCrusade()
	{
		setScene (SceneLocationId.LOC_CRUSADE,
			      crusadeCont, crusadeCont3d,
			      true);
	}

	private void setSceneMainMap()
	{
		setScene (SceneLocationId.LOC_MAINMAP,
			      mainMapCont, mainMapCont3d, true);
	}


	/// <summary>
	/// Clearing the stack here means any later return from the main menu goes back to the main
	/// menu.
	/// </summary>
	private void setSceneMainMenu()
	{
		Managers.chestPrizeStatic().showDuringViewMainScene();

		resetLocationsStack();

		setScene( SceneLocationId.LOC_MAINMENU,
			      mainMenuCont, mainMenuCont3d,
			      true);
    }

	/// <summary>
	/// Shows the blocking loading screen before the battle containers are switched in.
	/// </summary>
	private void setSceneBattle()
	{
		Managers.blockedGUI().blockLoading( LoadingTipS.TITLE_BATTLE);

		setScene (SceneLocationId.LOC_BATTLE,
			      battleCont, battleCont3d, false, false);
	}

	private void setSceneLocationBuyUnit()
	{
		setScene (SceneLocationId.LOC_BUY_UNIT,
			      null, null,
			      true, false);
	}

	private void setSceneWorkshop()
	{
		setScene (SceneLocationId.LOC_WORKSHOP,
			      workShopCont, null,
			      true);
	}

	/// <summary>
	/// Reuses the brigade's 3D container but turns the brigade controller off.
	/// </summary>
	private void setSceneHeroInfo()
	{
		setScene (SceneLocationId.LOC_HERO_INFO,
			      heroInfoCont, heroBrigade3dCont,
			      true, false);

		Managers.brigadeController().gameObject.SetActive(false);

		Managers.brigadeSceneryUI().setBrigadeForSceneHeroInfo();
    }

    private void setSceneGuilds()
    {
        setScene(SceneLocationId.LOC_GUILDS,
                 guildsCont,
                 guildsCont3d,
                 true
                );

        Managers.guildsSceneryUI().loadSceneryIfNeed();
    }

	public void setSceneTutorial (bool enable)
	{
		if( tutorialCont.activeSelf != enable)
		{
            tutorialCont.SetActive (enable);
		}
	}

    /// <summary>
    /// Example: setViewScene(LOC_BATTLE, LOC_MISSIONS) leaves the stack as [main menu, missions]; a
    /// later return pops missions and switches to it. With custom_prev set, the given location is
    /// shown and the stack top is then dropped.
    /// </summary>
    public void returnToPrevLocation(bool custom_prev = false, SceneLocationId custom_prev_location = SceneLocationId.LOC_MAINMENU)
	{
		SceneLocationId prev_location_id = view_location;
        if (custom_prev)
        {
            setViewScene(custom_prev_location, SceneLocationId.LOC_MAINMENU);
            if (location_stack.Count > 0)
                location_stack.Pop();
        }
        else if (location_stack.Count == 0)
		{
			setViewScene( SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_MAINMENU);
		}
		else
		{
			setViewScene( location_stack.Pop(), SceneLocationId.LOC_MAINMENU);
		}

		// Going from hero info back to brigade skips the dialog re-check.
		if( prev_location_id == SceneLocationId.LOC_HERO_INFO && view_location == SceneLocationId.LOC_BRIGADE)
		{
			return;
		}

		Managers.dlgManager().checkHideDlg(false);
	}

	public bool checkScene( SceneLocationId cur_location)
	{
		return cur_location == cur_view_location;
	}

	/// <summary>
	/// Falls back to main menu when the stack is empty.
	/// </summary>
	public SceneLocationId prevSceneLocationId
	{
		get
		{
			if( location_stack.Count == 0)
			{
				return SceneLocationId.LOC_MAINMENU;
			}

			return location_stack.Peek();
		}
	}

	public void forciblySetUpMenuVisible( bool visible)
	{
		if( upCont.activeSelf != visible)
		{
			upCont.SetActive( visible);
		}
	}

	/// <summary>
	/// While a dialog is open, the fast menu button is hidden and camera movement is blocked.
	/// Otherwise camera movement is unblocked and the button follows the location.
	/// </summary>
	public void setFastMenu()
	{
		if (Managers.dlgManager().AnyDlgOpened)
		{
			setActiveUpContButtonFastMenu(false);
			Managers.mainCameraManager().setBlockMove(true);
			return;
		}

		Managers.mainCameraManager().setBlockMove(false);
		setActiveUpContButtonFastMenu(hasFastBtnInLocation(cur_view_location));
	}

    public bool hasFastBtnInLocation(SceneLocationId location)
    {
        switch (location)
        {
            case SceneLocationId.LOC_MAINMAP:
            case SceneLocationId.LOC_MISSIONS:
            case SceneLocationId.LOC_BOSS:
            case SceneLocationId.LOC_CRUSADE:
            case SceneLocationId.LOC_MAINMENU:
            case SceneLocationId.LOC_CHEST:
            case SceneLocationId.LOC_GUILDS:
                return true;
        }

        return false;
    }

	public void setActiveUpContButtonFastMenu(bool active)
	{
		upContButtonFastMenu.SetActive(active);
	}


	/// <summary>
	/// The arena locations map to ARENA music, battle to BATTLE, missions, boss, crusade and the
	/// main map to MISSIONS, and every other location to MAIN. Music is restarted only when this
	/// choice changes.
	/// </summary>
	public void changeBackgroundSound()
	{
		SoundBackgroundId new_sound_background_id = SoundBackgroundId.NO_SOUND_ID;
		switch (cur_view_location)
		{
			case SceneLocationId.LOC_ARENA_BASE:
				new_sound_background_id = SoundBackgroundId.ARENA;
				break;

			case SceneLocationId.LOC_ARENA_OFFLINE:
				new_sound_background_id = SoundBackgroundId.ARENA;
                break;

            case SceneLocationId.LOC_ARENA_1X1:
                new_sound_background_id = SoundBackgroundId.ARENA;
                break;

            case SceneLocationId.LOC_BATTLE:
				new_sound_background_id = SoundBackgroundId.BATTLE;
				break;

			case SceneLocationId.LOC_MISSIONS:
				new_sound_background_id = SoundBackgroundId.MISSIONS;
				break;

			case SceneLocationId.LOC_BOSS:
				new_sound_background_id = SoundBackgroundId.MISSIONS;
				break;

			case SceneLocationId.LOC_CRUSADE:
				new_sound_background_id = SoundBackgroundId.MISSIONS;
				break;

			case SceneLocationId.LOC_MAINMAP:
				new_sound_background_id = SoundBackgroundId.MISSIONS;
				break;

			default:
				new_sound_background_id = SoundBackgroundId.MAIN;
				break;
		}

		if( sound_background_id == new_sound_background_id)
		{
			return;
		}

		sound_background_id = new_sound_background_id;
		Managers.audioManager().playBackground( sound_background_id);
	}

	/// <summary>
	/// Replays the stored music even if it did not change.
	/// </summary>
	public void playLastBackgroundSound()
	{
		Managers.audioManager().playBackground( sound_background_id);
	}
}
