public class GoToMissionMap
{
	public GoToMissionMap()
	{
	}

	/// <summary>
	/// Новая функция перехода на новую мисс. карту
	/// </summary>
	public static void gotoNewMap(byte new_map_id)
	{
		// на воображаемую нулевую карту мы не переходим, а сразу перекидываем в меню
		if(new_map_id == 0 && Managers.missionRootUI().curMapId == 0)
		{
			Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU, SceneLocationId.LOC_MAINMENU);
		}
		else
		{
			forceGotoNewMap(new_map_id);
		}
	}

	/// <summary>
	/// Always switches to the main-map scene, even for map 0.
	/// </summary>
	public static void forceGotoNewMap(byte new_map_id)
	{
		Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMAP, SceneLocationId.LOC_MAINMENU);
		Managers.mapOfMapsController().goToMap(new_map_id);
	}


}
