/// <summary>
/// Translates mission enums into asset names and bundle URLs. getUrlPathById joins
/// UrlRouter.missionURL, the theme name from getMeshNameById and ".unity3d". For an unknown map id
/// the error is logged and the name is null, which C# concatenation treats as empty, so the URL
/// ends in just ".unity3d". Element and particle lookups never return null: unknown ids are logged
/// and fall back to the big mission element and the active mission light. The common item URL is
/// built the same way from the fixed common name.
/// </summary>
public class MissionNameAndPathById
{
	private static string getMeshNameById(MissionMapIds mission_id)
	{
		switch (mission_id)
		{
		case MissionMapIds.MISSION_GREEN:	return MissionMeshName.name_Mission_Green;
		case MissionMapIds.MISSION_VILLAGE:	return MissionMeshName.name_Mission_Village;
		case MissionMapIds.MISSION_SAND:	return MissionMeshName.name_Mission_Sand;
		case MissionMapIds.MISSION_DARK:	return MissionMeshName.name_Mission_Dark;
		case MissionMapIds.MISSION_SNOW:	return MissionMeshName.name_Mission_Snow;
		case MissionMapIds.MISSION_ASIAN:	return MissionMeshName.name_Mission_Asian;
		case MissionMapIds.MISSION_FOREST:	return MissionMeshName.name_Mission_Forest;
		case MissionMapIds.MISSION_DUNGEON:	return MissionMeshName.name_Mission_Dungeon;

		default: Dbg.logErr( "Unknown MissionIds, MissionListIds {0}, loaded Null", mission_id );
			break;
		}

		return null;
	}

    public static string getCommonElementAssetNameById(UIMissionTypes id)
    {
        switch(id)
        {
        case UIMissionTypes.Big:          return MissionMeshName.name_Big_Mission_element;
        case UIMissionTypes.Portal:       return MissionMeshName.name_Portal_Mission_element;
        case UIMissionTypes.Small:        return MissionMeshName.name_Little_Mission_element;
        case UIMissionTypes.Prize:        return MissionMeshName.name_Prize_Mission_element;
        case UIMissionTypes.PortalInMainMenu: return MissionMeshName.name_Portal_To_Menu_element;
        case UIMissionTypes.Quest:        return MissionMeshName.name_Quest_element;
        case UIMissionTypes.BigBoss:      return MissionMeshName.name_Big_Boss_element;
        case UIMissionTypes.SmallBoss:    return MissionMeshName.name_Small_Boss_element;
        case UIMissionTypes.CrusadeMission: return MissionMeshName.name_Crusade_Mission_element;
        case UIMissionTypes.IconLabyrinth: return MissionMeshName.name_Icon_Labyrinth_element;

        default: Dbg.logErr( "Unknown MissionTypes, UIMissionTypes {0}, loaded Big_Mission_element", id );
            break;
        }

        return MissionMeshName.name_Big_Mission_element;
    }

    public static string getParticlesElementAssetNameById(ParticleUIIds id)
    {
        switch(id)
        {
        case ParticleUIIds.ACTIVE_MISSION_LIGHT:        return MissionMeshName.name_Active_Mission_Light;
        case ParticleUIIds.ACTIVE_LITTLE_MISSION_LIGHT: return MissionMeshName.name_Active_Little_Mission_Light;
        case ParticleUIIds.SELECTED_MISSION:            return MissionMeshName.name_Selected_Mission;
        case ParticleUIIds.SELECTED_PORTAL:             return MissionMeshName.name_Selected_Portal;
        case ParticleUIIds.ACTIVE_PORTAL:               return MissionMeshName.name_Active_Portal;
        case ParticleUIIds.RAMBO_BASTION:               return MissionMeshName.name_Rambo_Bastion;

        default: Dbg.logErr( "Unknown ParticleUIIds, ParticleUIIds {0}, loaded ACTIVE_MISSION_LIGHT", id );
            break;
        }

        return MissionMeshName.name_Active_Mission_Light;
    }

	public static string getUrlPathById(MissionMapIds mission_id)
	{
        return UrlRouter.missionURL + getMeshNameById(mission_id) + ".unity3d";
	}

    public static string getUrlPathForCommonMapItem()
    {
        return UrlRouter.missionURL + MissionMeshName.name_Common_Item + ".unity3d";
    }
}
