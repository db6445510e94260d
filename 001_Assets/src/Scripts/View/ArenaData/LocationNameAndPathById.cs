/*
 * Turns a battle location id into the name of the prefab to load from an asset bundle, and builds
 * two bundle URLs by appending a fixed file name to UrlRouter.locationURL. The name lookup is a
 * switch with one case per id, grouped in sets of four per theme, and it falls back to a default
 * prefab for any id it does not list. LocationRootUI calls getMeshNameById after a bundle arrives,
 * so each returned string must match a prefab name inside that bundle exactly.
 */
using UnityEngine;

public class LocationNameAndPathById
{
    /// <summary>
    /// Returns the asset name passed to AssetBundle.LoadAsset; for example DARK_LOCATION3 gives
    /// "Dark_location_3". ARENA_LOCATION is the only listed id whose name has no numbered suffix.
    /// </summary>
    public static string getMeshNameById(BattleLocationId location_id)
    {
        switch(location_id)
        {
            case BattleLocationId.ARENA_LOCATION       :  return "Arena";
            case BattleLocationId.DARK_LOCATION1       :  return "Dark_location_1";
            case BattleLocationId.DARK_LOCATION2       :  return "Dark_location_2";
            case BattleLocationId.DARK_LOCATION3       :  return "Dark_location_3";
            case BattleLocationId.DARK_LOCATION4       :  return "Dark_location_4";

            case BattleLocationId.GREEN_LOCATION1      :  return "Green_location_1";
            case BattleLocationId.GREEN_LOCATION2      :  return "Green_location_2";
            case BattleLocationId.GREEN_LOCATION3      :  return "Green_location_3";
            case BattleLocationId.GREEN_LOCATION4      :  return "Green_location_4";

            case BattleLocationId.SAND_LOCATION1       :  return "Sand_location_1";
            case BattleLocationId.SAND_LOCATION2       :  return "Sand_location_2";
            case BattleLocationId.SAND_LOCATION3       :  return "Sand_location_3";
            case BattleLocationId.SAND_LOCATION4       :  return "Sand_location_4";

            case BattleLocationId.SNOW_LOCATION1      :  return "Snow_location_1";
            case BattleLocationId.SNOW_LOCATION2      :  return "Snow_location_2";
            case BattleLocationId.SNOW_LOCATION3      :  return "Snow_location_3";
            case BattleLocationId.SNOW_LOCATION4      :  return "Snow_location_4";

            case BattleLocationId.VILLAGE_LOCATION1    :  return "Village_location_1";
            case BattleLocationId.VILLAGE_LOCATION2    :  return "Village_location_2";
            case BattleLocationId.VILLAGE_LOCATION3    :  return "Village_location_3";
            case BattleLocationId.VILLAGE_LOCATION4    :  return "Village_location_4";

            case BattleLocationId.HELL_LOCATION1       :  return "Hell_location_1";
            case BattleLocationId.HELL_LOCATION2       :  return "Hell_location_2";
            case BattleLocationId.HELL_LOCATION3       :  return "Hell_location_3";
            case BattleLocationId.HELL_LOCATION4       :  return "Hell_location_4";

            case BattleLocationId.FOREST_LOCATION1     :  return "Forest_location_1";
            case BattleLocationId.FOREST_LOCATION2     :  return "Forest_location_2";
            case BattleLocationId.FOREST_LOCATION3     :  return "Forest_location_3";
            case BattleLocationId.FOREST_LOCATION4     :  return "Forest_location_4";

            case BattleLocationId.DUNGEON_LOCATION1    :  return "Dungeon_location_1";
            case BattleLocationId.DUNGEON_LOCATION2    :  return "Dungeon_location_2";
            case BattleLocationId.DUNGEON_LOCATION3    :  return "Dungeon_location_3";
            case BattleLocationId.DUNGEON_LOCATION4    :  return "Dungeon_location_4";

            // The ASIAN ids map to names spelled "Asia_location_N", so here the enum name and the
            // asset name differ.
            case BattleLocationId.ASIAN_LOCATION1      :  return "Asia_location_1";
            case BattleLocationId.ASIAN_LOCATION2      :  return "Asia_location_2";
            case BattleLocationId.ASIAN_LOCATION3      :  return "Asia_location_3";
            case BattleLocationId.ASIAN_LOCATION4      :  return "Asia_location_4";

            // Any id not listed here, including enum values added later, is logged as an error and
            // replaced by the first dark location, so the caller still gets a non-null name.
            default:
                            Dbg.logErr("LocationNameAndPathById.getMeshNameById( location_id{0} )  Unknown location, loaded Dark_location1 instead", location_id);
                            return "Dark_location_1";
        }
    }

    /// <summary>
    /// Built by plain string concatenation, so UrlRouter.locationURL must already end with whatever
    /// separator the URL needs.
    /// </summary>
    public static string getUrlLocationPath()
    {
        return UrlRouter.locationURL + "Locations.unity3d";
    }

    /// <summary>
    /// Same as getUrlLocationPath but for the Arenas.unity3d bundle.
    /// </summary>
    public static string getUrlArenaPath()
    {
        return UrlRouter.locationURL + "Arenas.unity3d";
    }
}
