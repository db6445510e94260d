/*
 * Maps scene and location enums to fixed name strings, and builds bundle URLs from
 * UrlRouter.sceneURL. Each URL is the base URL, then a bundle name, then ".unity3d". SceneMeshName
 * holds the strings. SceneNameAndPathById's lookups switch over the enum values and, for any
 * unmapped value, log an error and return a fallback name instead of failing. Main menu, guilds
 * and main map each have one URL builder and a separate per-location name lookup, so a location
 * change usually needs both a constant and a switch case. Every constant is copied into the code
 * that uses it at compile time.
 */
using UnityEngine;

/// <summary>
/// This class only holds constants. The comment headings group them by screen.
/// </summary>
public class SceneMeshName
{
	// UI Main Menu
	public const string name_MainMenu = "Main_Castle";
	/// <summary>
	/// Each of these is returned by getMeshNameMainMenu for one MAIN_LOCATION value.
	/// </summary>
	public const string name_MainMenuBackground = "Main_Castle_Background";
	public const string name_MainMenuArena = "Main_Castle_Arena";
	public const string name_MainMenuBossMission = "Main_Castle_Boss_mission";
	public const string name_MainMenuBrigade = "Main_Castle_Brigade";
	public const string name_MainMenuGate = "Main_Castle_Gate";
	public const string name_MainMenuHallOfGlory = "Main_Castle_Hall_of_Glory";
	public const string name_MainMenuMissions = "Main_Castle_Missions";
	public const string name_MainMenuPrize = "Main_Castle_Prize";
	public const string name_MainMenuMine = "Main_Castle_Mine";

	// UI Brigade
	public const string name_Brigade = "Brigade";

	// UI Arena
	public const string name_Arena = "ArenaBackground";


	// UI Main Map Menu 
	public const string name_Map_1 = "Map_of_Maps1";
	public const string name_Map_2 = "Map_of_Maps2";

	/// <summary>
	/// These names are used for MAIN_MAP values. Each is a plain name with no map-number prefix.
	/// </summary>
	public const string name_Map_1_Background = "Background";
	public const string name_Map_1_Green = "Green_Missions";
	public const string name_Map_1_Village = "Village_Missions";
	public const string name_Map_1_Sand = "Orc_Missions";
	public const string name_Map_1_Dark = "Village_Dark_Missions";
	public const string name_Map_1_Snow = "Snow_Missions";
	public const string name_Map_1_Asian = "Asian_Village_Missions";
	public const string name_Map_1_Forest = "Forest_Missions";
	public const string name_Map_1_Dungeon = "Castle_Missions";

	// UI Guilds Menu
	public const string name_Guilds = "Guilds";

	/// <summary>
	/// Each of these is returned by getMeshNameGuilds for one GUILDS_LOCATION value.
	/// </summary>
	public const string name_GuildsBackground = "Guilds_Background";
	public const string name_GuildsClanTrack = "Guilds_Clan_Track";
	public const string name_GuildsBank = "Guilds_Bank";
	public const string name_GuildsShop = "Guilds_Shop";
	public const string name_GuildsAltar = "Guilds_Altar";
	public const string name_GuildsClanInfo = "Guilds_Clan_Info";
	public const string name_GuildsGuildsFlag = "Guilds_Guilds_Flag";
}

/// <summary>
/// Every method here is static and switches over an enum.
/// </summary>
public class SceneNameAndPathById
{
	/// <summary>
	/// Only brigade, arena base and guilds are mapped. Any other location logs an error and returns
	/// the brigade name.
	/// </summary>
	public static string getMeshNameById(SceneLocationId scene_id)
	{
		switch (scene_id)
		{
			case SceneLocationId.LOC_BRIGADE:
				return SceneMeshName.name_Brigade;

			case SceneLocationId.LOC_ARENA_BASE:
				return SceneMeshName.name_Arena;

			case SceneLocationId.LOC_GUILDS:
				return SceneMeshName.name_Guilds;

			default:
				Dbg.logErr("Unknown Scene, Ids {0}, loaded BRIGADE instead", scene_id);
				return SceneMeshName.name_Brigade;
		}
	}

	/// <summary>
	/// For example, LOC_ARENA_BASE gives sceneURL + "ArenaBackground" + ".unity3d". An unmapped id
	/// silently produces the brigade URL, apart from the error already logged.
	/// </summary>
	public static string getUrlPathById(SceneLocationId scene_id)
	{
		return UrlRouter.sceneURL + getMeshNameById(scene_id) + ".unity3d";
	}

	/// <summary>
	/// The default case returns the first-location background name, so an unknown MAIN_LOCATION
	/// still yields a usable name.
	/// </summary>
	public static string getMeshNameMainMenu(MAIN_LOCATION scene_id)
	{
		switch (scene_id)
		{
			case MAIN_LOCATION.LOC_MAINMENU_FIRST:
				return SceneMeshName.name_MainMenuBackground;

			case MAIN_LOCATION.LOC_MAINMENU_ARENA:
				return SceneMeshName.name_MainMenuArena;

			case MAIN_LOCATION.LOC_MAINMENU_BOSS_MISSION:
				return SceneMeshName.name_MainMenuBossMission;

			case MAIN_LOCATION.LOC_MAINMENU_BRIGADE:
				return SceneMeshName.name_MainMenuBrigade;

			case MAIN_LOCATION.LOC_MAINMENU_GATE:
				return SceneMeshName.name_MainMenuGate;

			case MAIN_LOCATION.LOC_MAINMENU_HALLOFGLORY:
				return SceneMeshName.name_MainMenuHallOfGlory;

			case MAIN_LOCATION.LOC_MAINMENU_MISSIONS:
				return SceneMeshName.name_MainMenuMissions;

			case MAIN_LOCATION.LOC_MAINMENU_PRIZE:
				return SceneMeshName.name_MainMenuPrize;

			case MAIN_LOCATION.LOC_MAINMENU_MINE:
				return SceneMeshName.name_MainMenuMine;

			default:
				Dbg.logErr("Unknown Scene, Ids {0}, loaded MainMenuBackground instead", scene_id);
				return SceneMeshName.name_MainMenuBackground;
		}
	}

	/// <summary>
	/// The main menu has a single bundle URL. It takes no argument and is not built from
	/// getMeshNameMainMenu.
	/// </summary>
	public static string getUrlPathByMainMenu()
	{
		return UrlRouter.sceneURL + SceneMeshName.name_MainMenu + ".unity3d";
	}

	/// <summary>
	/// An unmapped GUILDS_LOCATION logs an error and returns the guild background name.
	/// </summary>
	public static string getMeshNameGuilds(GUILDS_LOCATION scene_id)
	{
		switch (scene_id)
		{
			case GUILDS_LOCATION.LOC_GUILDS_FIRST:
				return SceneMeshName.name_GuildsBackground;

			case GUILDS_LOCATION.LOC_GUILDS_CLAN_TRACK:
				return SceneMeshName.name_GuildsClanTrack;

			case GUILDS_LOCATION.LOC_GUILDS_BANK:
				return SceneMeshName.name_GuildsBank;

			case GUILDS_LOCATION.LOC_GUILDS_SHOP:
				return SceneMeshName.name_GuildsShop;

			case GUILDS_LOCATION.LOC_GUILDS_ALTAR:
				return SceneMeshName.name_GuildsAltar;

			case GUILDS_LOCATION.LOC_GUILDS_CLAN_INFO:
				return SceneMeshName.name_GuildsClanInfo;

			case GUILDS_LOCATION.LOC_GUILDS_GUILDS_FLAG:
				return SceneMeshName.name_GuildsGuildsFlag;
			
			default:
				Dbg.logErr("Unknown Scene, Ids {0}, loaded GuildsBackground instead", scene_id);
				return SceneMeshName.name_GuildsBackground;
		}
	}

	/// <summary>
	/// Like the main menu, all guild locations share this one bundle URL.
	/// </summary>
	public static string getUrlPathByGuilds()
	{
		return UrlRouter.sceneURL + SceneMeshName.name_Guilds + ".unity3d";
	}

	/// <summary>
	/// For example, LOC_MAIN_MAP_2 gives sceneURL + "Map_of_Maps2" + ".unity3d".
	/// </summary>
	public static string getUrlPathByMainMap(MAIN_MAP_ACTS act_id)
	{
		return UrlRouter.sceneURL + getBundleNameMainMap(act_id) + ".unity3d";
	}

	/// <summary>
	/// Only the two acts are mapped. Anything else logs an error and falls back to the first map.
	/// </summary>
	private static string getBundleNameMainMap(MAIN_MAP_ACTS act_id)
	{
		switch (act_id)
		{
			case MAIN_MAP_ACTS.LOC_MAIN_MAP_1:
				return SceneMeshName.name_Map_1;

			case MAIN_MAP_ACTS.LOC_MAIN_MAP_2:
				return SceneMeshName.name_Map_2;

			default:
				Dbg.logErr("Unknown Scene, Ids {0}, loaded MAIN_MAP_ACTS.LOC_MAIN_MAP_1 instead", act_id);
				return SceneMeshName.name_Map_1;
		}
	}

	/// <summary>
	/// The default case logs an error and returns the background name.
	/// </summary>
	public static string getMeshNameMainMap(MAIN_MAP map_id)
	{
		switch (map_id)
		{
			case MAIN_MAP.LOC_MAIN_MAP_1_BACKGROUND:
				return SceneMeshName.name_Map_1_Background;

			case MAIN_MAP.LOC_MAIN_MAP_1_GREEN:
				return SceneMeshName.name_Map_1_Green;

			case MAIN_MAP.LOC_MAIN_MAP_1_VILLAGE:
				return SceneMeshName.name_Map_1_Village;

			case MAIN_MAP.LOC_MAIN_MAP_1_SAND:
				return SceneMeshName.name_Map_1_Sand;

			case MAIN_MAP.LOC_MAIN_MAP_1_DARK:
				return SceneMeshName.name_Map_1_Dark;

			case MAIN_MAP.LOC_MAIN_MAP_1_SNOW:
				return SceneMeshName.name_Map_1_Snow;

			case MAIN_MAP.LOC_MAIN_MAP_1_ASIAN:
				return SceneMeshName.name_Map_1_Asian;

			case MAIN_MAP.LOC_MAIN_MAP_1_FOREST:
				return SceneMeshName.name_Map_1_Forest;

			case MAIN_MAP.LOC_MAIN_MAP_1_DUNGEON:
				return SceneMeshName.name_Map_1_Dungeon;

			default:
				Dbg.logErr("Unknown Scene, Ids {0}, loaded MAIN_MAP_1_BACKGROUND instead", map_id);
				return SceneMeshName.name_Map_1_Background;
		}
	}
}
