/*
 * Gathers shared UI constants in one static class: the 960 by 640 design resolution, name strings
 * for cameras, roots and screen containers, layer and sorting layer names, highlight colours, icon
 * sprite names, colour-tagged text formats, battle speed steps and a minimum time value. Most are
 * const and compiled into every caller; the Color fields are static because Color values cannot be
 * const.
 */
using UnityEngine;

public static class UIConst
{
	/// <summary>
	/// The design resolution is 960 by 640, a 3:2 aspect.
	/// </summary>
	public const float NATIVE_RESOLUTION_WIDHT = 960;
    public const float NATIVE_RESOLUTION_HEIGHT = 640;
    /// <summary>
    /// Object name strings; a name here has to match the object's name exactly for a lookup by name
    /// to find it.
    /// </summary>
    public const string go2dCamera = "tk2dCamera";
    public const string go3dCamera = "Main Camera";
    public const string go2dCameraUpper3D = "tk2dCameraUpper3D";
    public const string goManagers = "Managers";
    public const string goRoot2D = "Root2D";
    public const string goRoot3D = "3D";

    public const string UpMenuCount = "UpMenuV6";
    public const string MainMenuCont = "MainMenu";
    public const string ShopCont = "ShopCont";
    public const string InventoryCont = "InventoryCont";
    public const string ChestCont = "ChestCont";
    public const string BrigadeCont = "BrigadeCont";
    public const string MainMapCont = "MainMapCont";
    public const string MissionsCont = "MissionsCont";
    public const string ArenaCont = "ArenaCont";
    public const string BattleCont = "BattleCont";
    public const string BlackoutCont = "BlackoutCont";
    public const string DialogsCont = "DialogsCont";
    public const string LoadingCont = "LoadingCont";

    public const string MainMenuCont3d = "MainMenuCont3d";
    public const string HeroBrigade3d = "HeroBrigade3d";
    public const string MainMapCont3d = "MainMapCont3d";
    public const string MissionCont3d = "MissionCont3d";
    public const string ArenaCont3d = "ArenaCont3d";
    public const string BattleCont3d = "BattleCont3d";
    
    /// <summary>
    /// The CL number is the Unity layer index: Default 0, TransparentFX 1, Ignore Raycast 2, Water
    /// 4 and UI 5 are Unity's built-in layers, index 3 is left unnamed, and Upper3D is user layer
    /// 18.
    /// </summary>
    public const string CL0_Default = "Default";
    public const string CL1_TransparentFX = "TransparentFX";
    public const string CL2_IgnoreRaycast = "Ignore Raycast";
    public const string CL3_ = "";
    public const string CL4_Water = "Water";
    public const string CL5_UI = "UI";
    public const string CL18_Upper3D = "Upper3D";

    /// <summary>
    /// Sorting layer names, numbered in sequence from 0 to 12.
    /// </summary>
    public const string SL0_Default = "Default";
    public const string SL1_BlackOut = "BlackOut";
    public const string SL2_SceneLayer = "SceneLayer";
    public const string SL3_DLGLayer0 = "DLGLayer0";
    public const string SL4_DLGLayer1 = "DLGLayer1";
    public const string SL5_DLGLayer2 = "DLGLayer2";
    public const string SL6_DLGLayer3 = "DLGLayer3";
    public const string SL7_DLGLayer4 = "DLGLayer4";
    public const string SL8_DLGLayer5 = "DLGLayer5";
    public const string SL9_FastMenu = "FastMenu";
    public const string SL10_UPMenu = "UPMenu";
    public const string SL11_TutorialLayer = "TutorialLayer";
    public const string SL12_SystemMessages = "SystemMessages";

    /// <summary>
    /// Static rather than const, so these are computed by CommonFuncsView.hexToColor when the class
    /// is first used.
    /// </summary>
    public static Color CLR_LOCK_CLOSED = CommonFuncsView.hexToColor("7CD5CAFF");
    public static Color CLR_LOCK_OPEN = CommonFuncsView.hexToColor("7B96E8FF");

    /// <summary>
    /// Channels run from 0 to 1: GHOST keeps full colour at a quarter alpha, and HIGH_LIGHT_NONE is
    /// fully transparent.
    /// </summary>
    public static Color CLR_AVA_BASE = new Color(1f, 1f, 1f, 1f);
    public static Color CLR_AVA_GHOST = new Color(1f, 1f, 1f, 0.25f);
    public static Color CLR_AVA_HIGH_LIGHT_NONE = new Color(0f, 0f, 0f, 0f);
    public static Color CLR_AVA_HIGH_LIGHT_PRESS = new Color(0f, 1f, 1f, 1f);
    public static Color CLR_AVA_HIGH_LIGHT_BOUGHT = new Color(0.75f, 0.72f, 0f, 1f);
    public static Color CLR_AVA_HIGH_LIGHT_ATTAKER = new Color(0f, 0.75f, 1f, 1f);
    public static Color CLR_AVA_HIGH_LIGHT_TARGET_HIT = new Color(1f, 0.21f, 0f, 1f);
    public static Color CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY = new Color(0.86f, 0f, 1f, 1f);
    public static Color CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY = new Color(0f, 1f, 0.34f, 1f);
    public static Color CLR_AVA_HIGH_LIGHT_ASTRAL = new Color(0.21f, 0.55f, 0.45f, 1f);
    public static Color CLR_AVA_HIGH_LIGHT_LEVEL_UP = new Color(1f, 1f, 0f, 1f);

    public const float FONT_PIXELS_PER_METER = 1.2f;
	
	/// <summary>
	/// MoneyPriceUI and PriceInfoUI pick between the crystal and gold names.
	/// </summary>
	public const string SPR_ICON_CRYSTAL = "icon_crystal";
	public const string SPR_ICON_GOLD = "icon_gold";
	public const string SPR_ICON_LOCK_GREEN = "icon_lock_green";
    public const string SPR_ICON_LOCK_OPEN = "icon_lock_Open";
	public const string SPR_ICON_PLUS_GREEN = "icon_plus_green";
    public const string SPR_ICON_STONES = "Inv103";
	
	// тексты с выбором цвета
	public const string str_white = "^0{0}^0";
	/// <summary>
	/// Each format puts {0} after ^ with a digit and ends with ^0, so string.Format(str_red, 5)
	/// gives "^75^0"; the digits run from 0 for white to 7 for red.
	/// </summary>
	public const string str_green = "^1{0}^0";
	public const string str_lime = "^2{0}^0";
	public const string str_yellow = "^3{0}^0";
	public const string str_purple = "^4{0}^0";
	public const string str_gray = "^5{0}^0";
	public const string str_wax = "^6{0}^0";
	public const string str_red = "^7{0}^0";

    public const string VIP = "VIP";

	/// <summary>
	/// Three battle speed steps: 1, 1.5 and 2.
	/// </summary>
	public const float BATTLE_SPEED_MIN = 1f;
	public const float BATTLE_SPEED_MID = 1.5f;
	public const float BATTLE_SPEED_MAX = 2f;

	public const float MIN_NONE_ZERO_TIME = 0.0002f;
}
