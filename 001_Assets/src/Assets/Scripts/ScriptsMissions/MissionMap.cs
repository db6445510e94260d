/*
 * Binds BaseMap to one map_id and connects its mission UI, camera and done-state for that map. It
 * attaches a MissionUI to each mission transform and gives the map's movement controller to the
 * missions location camera. It then sets the starting zoom from map progress and centres on the
 * last open mission. While listeners are active, a mission-done event for this map refreshes every
 * MissionUI from the viewer's cached MissionsMapDoneInfo. updateMissionInfo also recentres,
 * preferring any mission whose prize can be collected.
 */
using UnityEngine;

public class MissionMap : BaseMap
{
    public byte map_id;


    protected override BaseMissionUI addBaseMissionUI( Transform i )
    {
        MissionUI mission_ui = i.gameObject.AddComponent<MissionUI>();
        // Set right after AddComponent so each mission UI reads state for this map.
        mission_ui.map_id    = map_id;
        return mission_ui;
    }

    public override void centeredOnLastMission()
    {
        // The id from MissionModel is used directly as an index into missions_scripts, so it must
        // be in range.
        move_map.centeredOnMission( missions_scripts[ MissionModel.getLastOpenMission( map_id ) ].position );
    }

    protected override void fillMove()
    {
        base.fillMove();

        var camera   = Managers.mainCameraManager().getLocationCamera( SceneLocationId.LOC_MISSIONS );
        // Cast with "as", so the location camera is expected to be a MissionCamera.
        var m_camera = camera as MissionCamera;

        m_camera.AssignController( move_map );
    }

    protected override void setCamera()
    {
        base.setCamera();

        // Example: 50 percent passed gives zoom 0.99, and 49 percent gives 0.6.
        if( MissionModel.passedPercentsMap(map_id) >= 50 )
            move_map.onChangeZoom( 0.99f );
        else
            move_map.onChangeZoom( 0.6f );

        centeredOnLastMission();
    }

    protected override void addListeners()
    {
        ClientEventManagerMissions.onOneMissionDoneInfo += onRefreshMissions;

        base.addListeners();
    }

    protected override void removeListeners()
    {
        ClientEventManagerMissions.onOneMissionDoneInfo -= onRefreshMissions;

        base.removeListeners();
    }


    private void onRefreshMissions(MissionId mission_id)
    {
        // Done events from other maps are ignored, so only this map's missions are refreshed.
        if (mission_id.map_id == map_id)
        {
            onMissions();
        }
    }

    public override void updateMissionInfo()
    {
        onMissions();
        centeredOnNewOpenMissionOrComplitePrize();
    }

    public void centeredOnNewOpenMissionOrComplitePrize()
    {
        // The first mission with a collectable prize, in missions_scripts order, wins; centring on
        // a new open mission is only the fallback.
        foreach (MissionUI mission_ui in missions_scripts) {
            if (mission_ui.isCanGetPrize()) {
                centeredOnMission (mission_ui.mission_id);
                return;
            }
        }

        centeredOnNewOpenMission ();
    }

    /// <summary>
    /// Scans every mission index and keeps the highest one flagged isTodo, or 0 if none is.
    /// Example: with five missions where 1 and 3 are to do, it returns 3.
    /// </summary>
    public byte getLastOpenMission()
    {
        MissionsMapDoneInfo missions_map_info = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
        if (missions_map_info == null)
        {
            ClientEventManagerBase.invokeError("No data for the map mission!");
        }

        byte last_open_mission_id = 0;
        for (byte i = 0; i < missions_map_info.getMissionsCount(); ++i)
        {
            var one_mission_info = missions_map_info.getMissionDoneInfo(i);

            if (one_mission_info.isTodo)
            {
                last_open_mission_id = i;
            }
        }

        return last_open_mission_id;
    }

    protected override void onMissions()
    {
        base.onMissions();

        MissionsMapDoneInfo missions_map_info = GlobalCache.p_viewer.getMissionsMapDoneInfo(map_id);
        if (missions_map_info == null)
        {
            ClientEventManagerBase.invokeError("No data for the map mission!");
        }

        foreach (MissionUI mission in missions_scripts)
        {
            mission.updateState(missions_map_info);
        }
    }

    public MissionUI findMissionUIFromId(MissionId mission_id)
    {
        // An id from another map returns null before the search by mission index.
        if (mission_id.map_id != map_id) {
            return null;
        }

        return findMissionUIFromId (mission_id.mission_id) as MissionUI;
    }
}
