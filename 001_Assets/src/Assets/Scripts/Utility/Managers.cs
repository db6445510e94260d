/*
 * A static lookup hub that hands out shared cameras, root objects, managers and UI components by
 * finding each one on first request, caching it in a private static field and returning the cache
 * afterwards. Core managers are components on the object named Managers, reached through
 * goManager(), while scene panels and 3D controllers are searched under containers exposed by
 * scnManager(), inactive children included. When a container is still null the accessor returns
 * null without searching and, since nothing was cached, tries again on the next call. Unity's
 * overloaded null check treats destroyed objects as null, so a cached reference whose object was
 * destroyed is looked up afresh.
 */
using UnityEngine;

public class Managers : MonoBehaviour 
{
	/// <summary>
	/// One cache field per accessor below, each starting null and filled on the first successful
	/// lookup; being static, they outlive scene loads and are only refreshed when Unity reports the
	/// cached object as destroyed.
	/// </summary>
	private static GameObject go_root_2d = null;
    private static GameObject go_manager = null;
    private static GameObject go_root_3d = null;
	private static tk2dCamera tk2d_camera = null;
	private static tk2dCamera tk2d_camera_upper3d = null;
	private static Camera main_camera = null;
	private static CameraManager main_camera_manager = null;
	private static LoaderManager ldr_manager = null;
	private static TipManager tip_manager = null;
	private static DlgManager dlg_manager = null;
	private static SceneManager scn_manager = null;
	private static SpriteHelper spr_helper = null;
	private static ParticleHelper prt_helper = null;
	private static AudioManager aud_Manager = null;
	private static TutorialManager tut_Manager = null;
	private static HelpManager help_manager = null;
	private static StoryManager story_manager = null;
	private static UpdatedInfoManager info_manager = null;

	/// <summary>
	/// Scene-specific 3D controllers and roots, resolved from SceneManager containers and left null
	/// until their container exists.
	/// </summary>
	private static MainMenuSceneryUI main_menu_scenery_UI = null;
	private static GuildsSceneryUI guilds_scenery_UI = null;
	private static BrigadeController brigade_controller = null;
	private static BrigadeSceneryUI brigade_scenery_UI = null;
	private static MissionRootUI mission_root_ui = null;
	private static BossRootUI boss_root_ui = null;
	private static CrusadeRootUI crusade_root_ui = null;
	private static ArenaRoot3d arena_root_3d = null;
	private static BattleController battle_controller = null;
	private static LocationRootUI location_root_UI = null;
	private static HeroesBattleController heroes_battle_controller = null;
	private static HeroesBattleSounds heroes_battle_sounds = null;
	
	/// <summary>
	/// 2D panel components, resolved on demand from the SceneManager containers in the same way.
	/// </summary>
	private static UpPanelUI up_panel_ui = null;
	private static ChestPrizeStatic chest_prize_static = null;
	private static ArenaPanelUI arena_panel_ui = null;
	private static ArenaOfflinePartUI arena_offline_ui = null;
	private static WorkshopPanelUI workshop_panel_ui = null;
	private static CharEditBase char_edit = null;
	private static BrigadePanelUI brigade_panel = null;
	private static BrigadePanelScrollRectUI brigade_panel_scroll = null;
	private static MapOfMapsController map_of_maps_controller = null;
	private static MissionContUI mission_panel = null; 
	private static CrusadeContUI crusade_panel = null;
	private static BossContUI boss_panel = null; 
	private static BattlePanelUI battle_panel = null; 
	private static TutorialPanel tutorial_panel = null; 
	private static BlockedGUI blocked_gui_panel = null; 

	/// <summary>
	/// GameObject.Find only sees active objects, so the object named tk2dCamera has to be active at
	/// the first call, and a component must be attached for the cache to fill.
	/// </summary>
	public static tk2dCamera tk2dCamera()
	{
		if (tk2d_camera == null)
			tk2d_camera = (GameObject.Find("tk2dCamera")).GetComponent<tk2dCamera>();
		return tk2d_camera;
	}
    /// <summary>
    /// Depends on tk2dCamera() resolving first; Transform.Find matches a child by name path under
    /// that camera and, unlike GameObject.Find, also matches inactive children.
    /// </summary>
    public static tk2dCamera tk2dCameraUpper3D()
    {
        if (tk2d_camera_upper3d == null)
            tk2d_camera_upper3d = tk2dCamera().transform.Find("tk2dCameraUpper3D").GetComponent<tk2dCamera>();
        return tk2d_camera_upper3d;
    }
    /// <summary>
    /// Camera.main returns the first enabled camera tagged MainCamera; guarding it keeps the cache
    /// null when none exists yet, so a later call can pick one up.
    /// </summary>
    public static Camera mainCamera()
	{
		if (main_camera == null && Camera.main != null)
			main_camera = Camera.main;
		return main_camera;
	}
	public static CameraManager mainCameraManager()
	{
        if (main_camera_manager == null)
            main_camera_manager = goManager().GetComponent<CameraManager>();
        return main_camera_manager;
	}
	/// <summary>
	/// Every manager accessor below starts here, so an active object named Managers must exist
	/// before any of them is called.
	/// </summary>
	public static GameObject goManager()
	{
		if (go_manager == null)
			go_manager = GameObject.Find("Managers");
		return go_manager;
	}
	/// <summary>
	/// If the Managers object has no LoaderManager the null result is not cached and each call
	/// repeats the GetComponent search; the other GetComponent accessors behave the same way.
	/// </summary>
	public static LoaderManager loaderManager()
	{
		if (ldr_manager == null)
			ldr_manager = goManager().GetComponent<LoaderManager>();
		return ldr_manager;
	}
	public static DlgManager dlgManager()
	{
		if (dlg_manager == null)
			dlg_manager = goManager().GetComponent<DlgManager>();
		return dlg_manager;
	}
	public static TipManager tipManager()
	{
		if (tip_manager == null)
			tip_manager = goManager().GetComponent<TipManager>();
		return tip_manager;
	}
	public static SceneManager scnManager()
	{
		if (scn_manager == null)
			scn_manager = goManager().GetComponent<SceneManager>();
		return scn_manager;
	}
	public static SpriteHelper spriteHelper()
	{
		if (spr_helper == null)
			spr_helper = goManager().GetComponent<SpriteHelper>();
		return spr_helper;
	}
	public static ParticleHelper particleHelper()
	{
		if (prt_helper == null)
			prt_helper = goManager().GetComponent<ParticleHelper>();
		return prt_helper;
	}
	public static AudioManager audioManager()
	{
		if (aud_Manager == null)
			aud_Manager = goManager().GetComponent<AudioManager>();
		return aud_Manager;
	}
	public static TutorialManager tutorialManager()
	{
		if (tut_Manager == null)
			tut_Manager = goManager().GetComponent<TutorialManager>();
		return tut_Manager;
	}
	public static HelpManager helpManager()
	{
		if (help_manager == null)
			help_manager = goManager().GetComponent<HelpManager>();
		return help_manager;
	}
	/// <summary>
	/// Unlike its neighbours, this adds a new StoryManager component to the Managers object on the
	/// first call instead of looking one up; later calls reuse it, and if it is destroyed the next
	/// call adds another.
	/// </summary>
	public static StoryManager storyManager()
	{
		if (story_manager == null)
			story_manager = goManager().AddComponent<StoryManager>();
		return story_manager;
	}

	public static UpdatedInfoManager updatedInfoManager()
	{
		if (info_manager == null)
			info_manager = goManager().GetComponent<UpdatedInfoManager>();
		return info_manager;
	}

    /// <summary>
    /// Passing true to GetComponentInChildren includes inactive children, so the component is found
    /// even while its menu is hidden; the container check keeps a missing mainMenuCont3d from being
    /// searched.
    /// </summary>
    public static MainMenuSceneryUI mainMenuSceneryUI() {
        if (main_menu_scenery_UI == null && scnManager().mainMenuCont3d != null)
            main_menu_scenery_UI = scnManager().mainMenuCont3d.GetComponentInChildren<MainMenuSceneryUI>(true);
        return main_menu_scenery_UI;
    }
	public static GuildsSceneryUI guildsSceneryUI()
	{
        if (guilds_scenery_UI == null && scnManager().guildsCont3d != null)
            guilds_scenery_UI = scnManager().guildsCont3d.GetComponentInChildren<GuildsSceneryUI>(true);
        return guilds_scenery_UI;
	}
	/// <summary>
	/// Both brigade accessors search the same heroBrigade3dCont container, each for its own
	/// component type.
	/// </summary>
	public static BrigadeController brigadeController()
	{
        if (brigade_controller == null && scnManager().heroBrigade3dCont != null)
            brigade_controller = scnManager().heroBrigade3dCont.GetComponentInChildren<BrigadeController>(true);
        return brigade_controller;
	}
	public static BrigadeSceneryUI brigadeSceneryUI()
	{
        if (brigade_scenery_UI == null && scnManager().heroBrigade3dCont != null)
            brigade_scenery_UI = scnManager().heroBrigade3dCont.GetComponentInChildren<BrigadeSceneryUI>(true);
        return brigade_scenery_UI;
	}
	public static MissionRootUI missionRootUI()
	{
        if (mission_root_ui == null && scnManager().missionCont3d != null)
            mission_root_ui = scnManager().missionCont3d.GetComponentInChildren<MissionRootUI>(true);
		return mission_root_ui;
	}
    public static BossRootUI bossRootUI()
	{
        if (boss_root_ui == null && scnManager().bossCont3d != null)
            boss_root_ui = scnManager().bossCont3d.GetComponentInChildren<BossRootUI>(true);
        return boss_root_ui;
	}
    public static CrusadeRootUI crusadeRootUI()
    {
        if (crusade_root_ui == null && scnManager().crusadeCont3d != null)
            crusade_root_ui = scnManager().crusadeCont3d.GetComponentInChildren<CrusadeRootUI>(true);
        return crusade_root_ui;
    }
	public static ArenaRoot3d arenaRoot3d()
	{
        if (arena_root_3d == null && scnManager().arenaCont3d != null)
            arena_root_3d = scnManager().arenaCont3d.GetComponentInChildren<ArenaRoot3d>(true);
        return arena_root_3d;
	}
	public static BattleController battleController()
	{
        if (battle_controller == null && scnManager().battleCont3d != null)
            battle_controller = scnManager().battleCont3d.GetComponentInChildren<BattleController>(true);
        return battle_controller;
	}
	/// <summary>
	/// LocationRootUI and HeroesBattleController come from battleCont3d, the same container that
	/// holds BattleController.
	/// </summary>
	public static LocationRootUI locationRootUI()
	{
        if (location_root_UI == null && scnManager().battleCont3d != null)
            location_root_UI = scnManager().battleCont3d.GetComponentInChildren<LocationRootUI>(true);
        return location_root_UI;
	}
	public static HeroesBattleController heroesBattleController()
	{
        if (heroes_battle_controller == null && scnManager().battleCont3d != null)
            heroes_battle_controller = scnManager().battleCont3d.GetComponentInChildren<HeroesBattleController>(true);
        return heroes_battle_controller;
	}
	/// <summary>
	/// Searched among the children of the Managers object rather than a SceneManager container,
	/// inactive ones included.
	/// </summary>
	public static HeroesBattleSounds heroesBattleSounds()
	{
        if (heroes_battle_sounds == null)
            heroes_battle_sounds = goManager().GetComponentInChildren<HeroesBattleSounds>(true);
        return heroes_battle_sounds;
	}

    /// <summary>
    /// Returns null if no active object named Root2D exists, and the search is repeated on the next
    /// call.
    /// </summary>
    public static GameObject goRoot2D() {
        if (go_root_2d == null)
            go_root_2d = GameObject.Find("Root2D");
        return go_root_2d;
    }

    /// <summary>
    /// Same lookup pattern as goRoot2D, for the active object named 3D.
    /// </summary>
    public static GameObject goRoot3D() {
        if (go_root_3d == null)
            go_root_3d = GameObject.Find("3D");
        return go_root_3d;
    }

    public static UpPanelUI upPanel()
	{
        if (up_panel_ui == null && scnManager().upCont != null)
            up_panel_ui = scnManager().upCont.GetComponentInChildren<UpPanelUI>(true);
        return up_panel_ui;
	}

    /// <summary>
    /// Taken from the main menu 2D container rather than a container of its own.
    /// </summary>
    public static ChestPrizeStatic chestPrizeStatic()
	{
        if (chest_prize_static == null && scnManager().mainMenuCont != null)
            chest_prize_static = scnManager().mainMenuCont.GetComponentInChildren<ChestPrizeStatic>(true);
        return chest_prize_static;
	}

	public static ArenaPanelUI arenaPanelUI()
	{
        if (arena_panel_ui == null && scnManager().arenaCont != null)
            arena_panel_ui = scnManager().arenaCont.GetComponentInChildren<ArenaPanelUI>(true);
        return arena_panel_ui;
	}
	/// <summary>
	/// Searches the same arenaCont as arenaPanelUI, for the offline part component instead.
	/// </summary>
	public static ArenaOfflinePartUI arenaPanelOfflineUI()
	{
        if (arena_offline_ui == null && scnManager().arenaCont != null)
            arena_offline_ui = scnManager().arenaCont.GetComponentInChildren<ArenaOfflinePartUI>(true);
        return arena_offline_ui;
	}

	public static WorkshopPanelUI workshopPanel()
	{
        if (workshop_panel_ui == null && scnManager().workShopCont != null)
            workshop_panel_ui = scnManager().workShopCont.GetComponentInChildren<WorkshopPanelUI>(true);
        return workshop_panel_ui;
	}

	public static CharEditBase charEditPanel()
	{
        if (char_edit == null && scnManager().heroInfoCont != null)
            char_edit = scnManager().heroInfoCont.GetComponentInChildren<CharEditBase>(true);
        return char_edit;
	}

	public static BrigadePanelUI brigadePanel()
	{
        if (brigade_panel == null && scnManager().brigadeCont != null)
            brigade_panel = scnManager().brigadeCont.GetComponentInChildren<BrigadePanelUI>(true);
        return brigade_panel;
	}
	/// <summary>
	/// Guards on brigadeCont but searches under brigadePanel(), so the scroll component is found
	/// only inside the BrigadePanelUI hierarchy, and brigadePanel() has to return a component
	/// whenever brigadeCont is set.
	/// </summary>
	public static BrigadePanelScrollRectUI BrigadePanelScroll()
	{
        if (brigade_panel_scroll == null && scnManager().brigadeCont != null)
            brigade_panel_scroll = brigadePanel().GetComponentInChildren<BrigadePanelScrollRectUI>(true);
        return brigade_panel_scroll;
	}
	public static MapOfMapsController mapOfMapsController()
	{
        if (map_of_maps_controller == null && scnManager().mainMapCont != null)
            map_of_maps_controller = scnManager().mainMapCont.GetComponentInChildren<MapOfMapsController>(true);
        return map_of_maps_controller;
	}
    public static MissionContUI missionPanel()
	{
        if (mission_panel == null && scnManager().missionCont != null)
            mission_panel = scnManager().missionCont.GetComponentInChildren<MissionContUI>(true);
		return mission_panel;
	}
    public static CrusadeContUI crusadePanel()
    {
        if (crusade_panel == null && scnManager().crusadeCont != null)
            crusade_panel = scnManager().crusadeCont.GetComponentInChildren<CrusadeContUI>(true);
        return crusade_panel;
    }
	public static BossContUI bossPanel()
	{
        if (boss_panel == null && scnManager().bossCont != null)
            boss_panel = scnManager().bossCont.GetComponentInChildren<BossContUI>(true);
        return boss_panel;
	}
	public static BattlePanelUI battlePanel()
	{
        if (battle_panel == null && scnManager().battleCont != null)
            battle_panel = scnManager().battleCont.GetComponentInChildren<BattlePanelUI>(true);
        return battle_panel;
	}
	public static TutorialPanel tutorialPanel()
	{
        if (tutorial_panel == null && scnManager().tutorialCont != null)
            tutorial_panel = scnManager().tutorialCont.GetComponentInChildren<TutorialPanel>(true);
        return tutorial_panel;
	}
	/// <summary>
	/// The loading container's BlockedGUI is what ProgressLoading updates each frame with the
	/// progress bar value and title.
	/// </summary>
	public static BlockedGUI blockedGUI()
	{
        if (blocked_gui_panel == null && scnManager().loadingCont != null)
            blocked_gui_panel = scnManager().loadingCont.GetComponentInChildren<BlockedGUI>(true);
        return blocked_gui_panel;
	}
}
