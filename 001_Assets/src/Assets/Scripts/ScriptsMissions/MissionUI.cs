using System.Collections;
using UnityEngine;

/// <summary>
/// миссии на карте миссий: вид по состоянию миссии у игрока, по тапу - диалог миссии
/// </summary>
public class MissionUI : BaseMissionUI
{
	public byte map_id;

	public bool isCanGetPrize()
	{
		return MissionModel.canGetTaskMissionAward(map_id, mission_id);
	}

	public void updateState(MissionsMapDoneInfo missions_map_info)
	{
		mission_state = missions_map_info.getMissionDoneInfo(mission_id);

		bool is_todo = mission_state.isTodo;
		isOpenInLastUpdate = is_todo && !last_is_todo;
		last_is_todo = is_todo;

		is_active = is_todo && !mission_state.isPassedAtLeastOnce && mission_id == MissionModel.getLastOpenMission(map_id);

		Dbg.logFormat("MissionUI.updateState( map_id {0} mission_id {1} )  is_todo {2}  is_active {3}", map_id, mission_id, is_todo, is_active);

		if (selected_mission != null)
		{
			selected_mission.SetActive(false);
		}

		setOpened(is_todo);

		if (active_mission != null)
		{
			active_mission.SetActive(is_active);
		}

		if (path != null)
		{
			path.setOpened(is_active);
		}

		if (road != null)
		{
			road.setOpened(is_todo, is_active);
		}

		FightMissionDoneInfo fight_mission = mission_state as FightMissionDoneInfo;
		if (hasStarsPlane() && fight_mission != null)
		{
			stars_plane.setOnOffAllStars(is_todo);
			stars_plane.setStars(fight_mission.stars);
		}

		if (quest != null)
		{
			quest.setState(MissionModel.getTaskState(map_id, mission_id));
		}

		if (mission_type == UIMissionTypes.Portal || mission_type == UIMissionTypes.PortalInMainMenu)
		{
			enable_state.SetActive(is_todo);
		}
	}

	protected override IEnumerator onMouseUpAsButtonCoroutine()
	{
		if (is_outline_now == false)
		{
			stopOnMouseUpAsButtonCoroutine();
			yield break;
		}
		playClickParticle();
		Managers.audioManager().playUI(SoundUIId.UI_MAP_CLICK_01);

		yield return new WaitForSeconds(SELCTED_DELAY);
		setMatDefault();

		if (last_is_todo == false)
		{
			Managers.tipManager().AddTooltipMessage(DialogsS.DLG_MISSION_ENTER_MISSION_NOT_AVAILABLE);
		}
		else if (mission_type == UIMissionTypes.PortalInMainMenu)
		{
			Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU);
		}
		else if (mission_state is FightMissionDoneInfo)
		{
			Managers.dlgManager().addDlgMissionEnter(mission_state as FightMissionDoneInfo);
		}
		else if (mission_state is TaskMissionDoneInfo)
		{
			TaskMissionDoneInfo task_mission = mission_state as TaskMissionDoneInfo;
			if (task_mission.isAwardGot)
				Managers.tipManager().AddTooltipMessage(DialogsS.DLG_PORTAL_MISSION_TASK_DONE);
			else
				Managers.dlgManager().addDlgTaskEnter(task_mission);
		}
		else if (mission_state is PortalMissionDoneInfo)
		{
			if (MissionModel.canOpenPortalMissionDlg(map_id, mission_id))
				MissionModel.openPortalMissionDlg(map_id, mission_id);
			Managers.dlgManager().addDlgPortalEnter(mission_state as PortalMissionDoneInfo);
		}
		stopOnMouseUpAsButtonCoroutine();
	}
}
