/*
 * A clickable mission marker that is shown only while its mission is to do, and that opens the
 * matching dialog when clicked. onMissions reads this mission's done info from the viewer cache by
 * map and mission id; a missing entry leaves the active state unchanged. Clicks are routed by the
 * type of done info: fight missions open the entry dialog, portals the portal dialog, and tasks
 * either the task dialog or a done tooltip once the award is taken.
 */
using UnityEngine;

public class MissionScript : MonoBehaviour
{
    public byte mission_id;
    public byte map_id;

    protected MissionDoneInfo mission_state;

    protected byte cur_stars = 0;

    public virtual void init()
    {
        onMissions();
    }

    public virtual void onMissions()
    {
        mission_state = GlobalCache.p_viewer.getMissionDoneInfo(map_id, mission_id);

        if (mission_state == null)
        {
            return;
        }

        if (mission_state.isTodo == true)
        {
            gameObject.SetActive(true);
            return;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }


    void OnMouseUpAsButton()
    {
        // The checks run in order: the fight type first, then the isPortal flag, then the task
        // type. Done info that is to do but matches none of them does nothing. A missing or
        // finished mission shows the not-available tooltip.
        if (mission_state != null && mission_state.isTodo)
        {
            if (mission_state is FightMissionDoneInfo)
            {
                FightMissionDoneInfo fight_mission = mission_state as FightMissionDoneInfo;
                Managers.dlgManager().addDlgMissionEnter(fight_mission);
            }
            else
                if (mission_state.isPortal)
                {
                    PortalMissionDoneInfo portal_mission = mission_state as PortalMissionDoneInfo;
                    Managers.dlgManager().addDlgPortalEnter(portal_mission);
                }
                else
                    if (mission_state is TaskMissionDoneInfo)
                    {
                        if ((mission_state as TaskMissionDoneInfo).isAwardGot)
                        {
                            Managers.tipManager().AddTooltipMessage(DialogsS.DLG_PORTAL_MISSION_TASK_DONE);
                        }
                        else
                        {
                            TaskMissionDoneInfo task_mission = mission_state as TaskMissionDoneInfo;
                            Managers.dlgManager().addDlgTaskEnter(task_mission);
                        }
                    }
        }
        else
        {
            Managers.tipManager().AddTooltipMessage(DialogsS.DLG_MISSION_ENTER_MISSION_NOT_AVAILABLE);
        }
    }
}
