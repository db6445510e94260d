/// <summary>
/// Holds the mesh unwrap names for every battle location, with four per biome from Dark to Asian,
/// plus Arena and two group names, Arenas and Locations. Code compares against these string values,
/// so a constant's value, not its name, is what must match the mesh.
/// </summary>
public class LocationMeshName
{
    //Не менять имена разверток. Они уже заданы в меше.
    public const string name_Arena_location = "Arena";
    public const string name_Dark_location1 = "Dark_location_1";
    public const string name_Dark_location2 = "Dark_location_2";
    public const string name_Dark_location3 = "Dark_location_3";
    public const string name_Dark_location4 = "Dark_location_4";
    public const string name_Green_location1 = "Green_location_1";
    public const string name_Green_location2 = "Green_location_2";
    public const string name_Green_location3 = "Green_location_3";
    public const string name_Green_location4 = "Green_location_4";
    public const string name_Sand_location1 = "Sand_location_1";
    public const string name_Sand_location2 = "Sand_location_2";
    public const string name_Sand_location3 = "Sand_location_3";
    public const string name_Sand_location4 = "Sand_location_4";
    public const string name_Snow_location1 = "Snow_location_1";
    public const string name_Snow_location2 = "Snow_location_2";
    public const string name_Snow_location3 = "Snow_location_3";
    public const string name_Snow_location4 = "Snow_location_4";
    public const string name_Village_location1 = "Village_location_1";
    public const string name_Village_location2 = "Village_location_2";
    public const string name_Village_location3 = "Village_location_3";
    public const string name_Village_location4 = "Village_location_4";
    public const string name_Hell_location1 = "Hell_location_1";
    public const string name_Hell_location2 = "Hell_location_2";
    public const string name_Hell_location3 = "Hell_location_3";
    public const string name_Hell_location4 = "Hell_location_4";
    public const string name_Forest_location1 = "Forest_location_1";
    public const string name_Forest_location2 = "Forest_location_2";
    public const string name_Forest_location3 = "Forest_location_3";
    public const string name_Forest_location4 = "Forest_location_4";
    public const string name_Dungeon_location1 = "Dungeon_location_1";
    public const string name_Dungeon_location2 = "Dungeon_location_2";
    public const string name_Dungeon_location3 = "Dungeon_location_3";
    public const string name_Dungeon_location4 = "Dungeon_location_4";
    /// <summary>
    /// The Asian constants use the value prefix Asia_, not Asian_.
    /// </summary>
    public const string name_Asian_location1 = "Asia_location_1";
    public const string name_Asian_location2 = "Asia_location_2";
    public const string name_Asian_location3 = "Asia_location_3";
    public const string name_Asian_location4 = "Asia_location_4";
    /// <summary>
    /// Differs from name_Arena_location only by the capital L; its value is Arenas rather than
    /// Arena.
    /// </summary>
    public const string name_Arena_Location = "Arenas";
    /// <summary>
    /// Name of the group holding all locations rather than a single location.
    /// </summary>
    public const string name_All_Location = "Locations";
}
