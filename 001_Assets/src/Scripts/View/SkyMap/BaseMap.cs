/*
 * Builds a mission map from its child objects by name and keeps the view centred on missions.
 * fillMissionComponent attaches a mission component to each child whose name starts with "Mission"
 * and sorts the missions by id. It then links each "Path_NN" and "Road_NN" child to the mission at
 * index NN, adds the map mover and sets up the camera. On enable the map subscribes to
 * camera-tween events and refreshes mission info, which ends by centring on the first mission that
 * has just opened. Subclasses change mission type, camera, mover and refresh through the virtual
 * methods.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using ClansNews;
using ProfilePart;

public class BaseMap : MonoBehaviour
{
    public List<BaseMissionUI> missions_scripts = new List<BaseMissionUI>();
    public MissionsMapSettingUI setting;

    protected MoveMapUI move_map;

    public bool is_init;

    public void fillMissionComponent()
    {
        // Includes inactive children; a child that already has a BaseMissionUI is skipped, so
        // repeated calls do not add a second component to it.
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (var i in obj)
        {
            if (i.gameObject.name.IndexOf("Mission") == 0)
            {
                if (i.gameObject.GetComponent<BaseMissionUI>() != null)
                    continue;

                var u = addBaseMissionUI(i);
                missions_scripts.Add(u);

                u.mission_id = (byte)getNumberOfMission(i.gameObject.name);

                u.setComponent();
            }
        }
        // After sorting by mission_id, list index equals id when ids run from 0 without gaps; the
        // path and road linking below and centeredOnMission index the list this way.
        missions_scripts.Sort(compareMissionsById);

        fillPathComponent();
        fillRoadComponent();

        fillMove();

        gameObject.transform.position = Vector3.zero;

        setCamera();
    }

    protected virtual BaseMissionUI addBaseMissionUI(Transform i)
    {
        return i.gameObject.AddComponent<BaseMissionUI>();
    }

    protected virtual void setCamera()
    {
        Camera camera = gameObject.GetComponentInChildren<Camera>(true);

        CommonFuncsView.copyCameraSetting(Managers.mainCamera(), camera);

        // Every script on the map camera is switched off and the camera object deactivated,
        // leaving only the copied settings.
        MonoBehaviour [] mbs = camera.GetComponents<MonoBehaviour>();
        foreach (var mb in mbs)
        {
            if (mb != null)
                mb.enabled = false;
        }

        camera.gameObject.SetActive(false);
    }

    public virtual void centeredOnLastMission()
    {

    }

    public void centeredOnMission(byte mission_id)
    {
        // mission_id is used as a list index, so it is checked against the count; an out-of-range
        // id only logs an error.
        if (mission_id < missions_scripts.Count)
        {
            move_map.centeredOnMission(missions_scripts[mission_id].position);
        }
        else
        {
            Dbg.logErr(this.GetType() + ".centeredOnMission( {0} ) mission_id is too big", mission_id);
        }
    }

    public void centeredOnMissionWithTween(byte mission_id, float time = 1.0f)
    {
        if (mission_id >= missions_scripts.Count)
        {
            Dbg.logErr(this.GetType() + ".centeredOnMission( {0} ) mission_id is too big", mission_id);
            return;
        }

        move_map.centeredOnMissionWithTween(missions_scripts[mission_id].position, time);
    }

    protected virtual void fillMove()
    {
        // Runs once: an existing mover is kept, so repeated fill calls don't stack MoveMapUI
        // components.
        if (move_map != null)
            return;

        move_map                     = gameObject.AddComponent<MoveMapUI>();
        move_map.y                   = setting.Y;
        move_map.is_move_camera      = true;
        move_map.use_paralax         = false;
        move_map.use_zoom            = true;
        move_map.is_swap_border      = true;
        move_map.can_move_in_z       = true;
        // Requires a child named "BorderController" that carries a CameraBorderUI.
        move_map.border_controller   = CommonFuncsView.getChildrenByName(gameObject, "BorderController").GetComponent<CameraBorderUI>();
    }

    public void fillPathComponent()
    {
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (var i in obj)
        {
            if (i.gameObject.name.IndexOf("Path_") == 0)
            {
                if (i.gameObject.GetComponent<PathUI>() != null)
                    continue;

                PathUI u = i.gameObject.AddComponent<PathUI>(); // add path component

                // For example, "Path_03" is attached to missions_scripts[3]; the list must already
                // be filled and sorted.
                missions_scripts[getNumberOfPath(i.gameObject.name)].path = u;
            }
        }
    }

    public void fillRoadComponent()
    {
        var obj = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (var i in obj)
        {
            if (i.gameObject.name.IndexOf("Road_") == 0)
            {
                if (i.gameObject.GetComponent<RoadUI>() != null)
                    continue;

                RoadUI u = i.gameObject.AddComponent<RoadUI>(); // add road component

                missions_scripts[getNumberOfRoad(i.gameObject.name)].road = u;
            }
        }
    }

    protected int getNumberOfMission(string mission_name)
    {
        if(mission_name.Equals("MissionMP_00"))
        {
            return 0;
        }

	    // Reads the two characters at indices 9 and 10 as the number, so a name with "07" there
	    // gives 7; "MissionMP_00" is returned as 0 before any parsing.
	    return int.Parse(mission_name.Substring (9,2));
    }

    int getNumberOfPath(string path_name)
    {
        // Reads the two characters after the five-letter "Path_" prefix: "Path_12" gives 12. If
        // those characters are not digits, int.Parse throws.
        int number = int.Parse(path_name.Substring(5, 2));
        return (number);
    }

    int getNumberOfRoad(string path_name)
    {
        // Same two-digit parse as for paths, after "Road_": "Road_04" gives 4.
        int number = int.Parse(path_name.Substring(5, 2));
        return (number);
    }

    protected virtual void addListeners()
    {
        SkyViewEventManager.onTweenCameraToMissions += onTweenCameraToMissions;
    }

    protected virtual void removeListeners()
    {
	    SkyViewEventManager.onTweenCameraToMissions -= onTweenCameraToMissions;
    }

    protected void onTweenCameraToMissions(byte missions_id, float time)
    {
        centeredOnMissionWithTween(missions_id, time);
    }

    protected virtual void OnEnable()
    {
        addListeners();

        updateMissionInfo();
    }

    protected virtual void OnDisable()
    {
        removeListeners();
    }

    public virtual void updateMissionInfo()
    {
        // onMissions runs first so that any state change it makes is visible to the centring step,
        // which reads isOpenInLastUpdate.
        onMissions();

        centeredOnNewOpenMission();
    }

    public void centeredOnNewOpenMission()
    {
        // Walks the missions in sorted order and stops at the first newly opened one, so only the
        // lowest such id is centred.
        foreach (var u in missions_scripts)
        {
            if (u.isOpenInLastUpdate)
            {
                centeredOnMission(u.mission_id);
                break;
            }
        }
    }

    protected virtual void onMissions()
    {
        if (!is_init)
            return;

        Dbg.log(this.GetType() + ".onMissions()", true);
    }

    public int compareMissionsById(BaseMissionUI u1, BaseMissionUI u2)
    {
        // Gives ascending order by mission_id for List.Sort.
        if (u1.mission_id > u2.mission_id)
        {
            return 1;
        }

        if (u1.mission_id < u2.mission_id)
        {
            return -1;
        }

        return 0;
    }

    public BaseMissionUI findMissionUIFromId(byte need_mission_id)
    {
        // Returns null when no mission has that id.
        return missions_scripts.FirstOrDefault
                                    (mission_ui => mission_ui.mission_id == need_mission_id);
    }
}
