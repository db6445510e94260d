/// <summary>
/// Asset names used to find mission assets: the common item bundle name, one bundle name per map
/// theme, the mission element prefabs loaded from the common bundle, and the UI particle prefabs.
/// MissionNameAndPathById maps enum values to these names and builds bundle URLs by appending
/// ".unity3d" to the theme and common names. Changing a value here changes which file or asset is
/// requested, so each value must match the names inside the built bundles exactly.
/// </summary>
public class MissionMeshName
{
    public const string name_Common_Item            = "Map_Mission_Prefab";

    public const string name_Mission_Green          = "MapMission_Green";
    public const string name_Mission_Village        = "MapMission_Village";
    public const string name_Mission_Sand           = "MapMission_Sand";
    public const string name_Mission_Dark           = "MapMission_Dark";
    public const string name_Mission_Snow           = "MapMission_Snow";
    public const string name_Mission_Asian          = "MapMission_Asian";
    public const string name_Mission_Forest         = "MapMission_Forest";
    public const string name_Mission_Dungeon        = "MapMission_Dungeon";

    public const string name_Big_Mission_element    = "Big_Mission";
    public const string name_Little_Mission_element = "Little_Mission";
    public const string name_Portal_Mission_element = "Portal_Mission";
    public const string name_Prize_Mission_element  = "Prize_Mission";
    public const string name_Portal_To_Menu_element = "Portal_To_Mainmenu";
    public const string name_Quest_element          = "Mission_Quest";
    public const string name_Big_Boss_element       = "Boss_Mission";
    public const string name_Small_Boss_element     = "Little_Mission_Boss";
    public const string name_Crusade_Mission_element= "Crusade_Mission";
    public const string name_Icon_Labyrinth_element = "Icon_Labyrinth";

    public const string name_Active_Mission_Light     = "ActiveMissionLight";
    public const string name_Active_Little_Mission_Light = "ActiveMissionLight_littleMission";
    public const string name_Selected_Mission         = "Selected_Particle";
    public const string name_Selected_Portal          = "SelectedPortal_Particle";
    public const string name_Active_Portal            = "Particle_Portal";
    public const string name_Rambo_Bastion            = "Rambo_Bastion";

}
