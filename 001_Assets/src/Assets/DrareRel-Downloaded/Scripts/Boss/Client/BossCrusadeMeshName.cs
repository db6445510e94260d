/// <summary>
/// The two map names become bundle file names through getUrlPathByLocation.
/// </summary>
public class BossCrusadeMeshName
{
	public const string name_MissionCrusade			= "MapCrusade";
	public const string name_MissionBosses			= "MapBosses";

	public const string name_Boss_Item				= "BossButtons";
	public const string name_Boss_Mission_element	= "Boss_Mission";
	public const string name_BossWeak_Mission_element = "BossWeak_Mission";
}

/// <summary>
/// имена файлов для загрузки и пути к ним (получение полного пути по location)
/// </summary>
public class BossCrusadeNameAndPathById
{
	#region поиск названия меша данной локации
	static string getMeshNameByLocation(SceneLocationId location)
	{
		switch (location)
		{
			case SceneLocationId.LOC_CRUSADE:
				return BossCrusadeMeshName.name_MissionCrusade;
			case SceneLocationId.LOC_BOSS:
				return BossCrusadeMeshName.name_MissionBosses;
			// Any other location logs an error and returns null. String concatenation then leaves
			// just missionURL + ".unity3d".
			default:
				Dbg.logErr("Unknown MainMission, LOCATION {0}, loaded Null", location);
				return null;
		}
	}
	#endregion


	#region для загрузки
	/// дополняет путь к миссиям названием карты и расширением бандла
	public static string getUrlPathByLocation(SceneLocationId location)
	{
		// For LOC_BOSS this gives missionURL + "MapBosses.unity3d".
		return UrlRouter.missionURL + getMeshNameByLocation(location) + ".unity3d";
	}
	#endregion
}
