/*
 * Crusade-map version of BaseMap. It puts a CrusadeMissionUI on each marker, hands the mover to
 * the crusade camera, sets zoom and centers on the mission after the current crusade mission.
 * Listeners are attached in the addListeners and removeListeners overrides. Won-count, prize and
 * started-today events rerun onMissions, which pushes cur_crusade_mission_id into every marker.
 * The prize event also opens the award dialog, and started-today also recenters. checkIsAvailable
 * opens the completed dialog once the last mission is done.
 */
using UnityEngine;

/// <summary>
/// Основа карты всех кампаний
/// </summary>
public class CrusadeMap : BaseMap
{
	protected override BaseMissionUI addBaseMissionUI(Transform i)
	{
		return i.gameObject.AddComponent<CrusadeMissionUI>();
	}

	public override void centeredOnLastMission()
	{
		// Example: current mission 4 centers on index 5; an index past the last marker leaves the
		// camera unmoved.
		int target_id = GlobalCache.p_viewer.crusade.cur_crusade_mission_id + 1;
		if (target_id >= missions_scripts.Count)	{ return; }
		move_map.centeredOnMission(missions_scripts[target_id].position);
	}

	/// <summary>
	/// обновление картинок миссий
	/// </summary>
	protected override void onMissions()
	{
		base.onMissions();
		Crusade crusade = GlobalCache.p_viewer.crusade;
		// base.onMissions has already run; only the per-marker update is skipped when crusade data
		// is absent.
		if (crusade == null) { ClientEventManagerBase.invokeError("No data for the crusade map!"); return; }
		foreach(BaseMissionUI i in missions_scripts)
		{
			i.updateState(crusade.cur_crusade_mission_id);
		}
	}

    public CrusadeMissionUI findCrusadeMissionUIFromId(byte need_mission_id)
    {
        return findMissionUIFromId(need_mission_id) as CrusadeMissionUI;
    }

    protected override void fillMove()
    {
        base.fillMove();

        // The crusade camera must be a MissionCamera; otherwise the as cast gives null and the
        // next line throws.
        MissionCamera missionCamera = Managers.mainCameraManager().getLocationCamera(SceneLocationId.LOC_CRUSADE) as MissionCamera;

        missionCamera.AssignController(move_map);
    }

    protected override void setCamera() 
	{
		base.setCamera();
        // Zoom is set before centering, so the centering happens at that zoom.
        move_map.onChangeZoom(0.99f);
		centeredOnLastMission();
	}

	protected override void addListeners()
	{
		base.addListeners();
		ClientEventManagerCrusade.onCrusadeWonCount		+= onCrusadeWonCount;
		ClientEventManagerCrusade.onCrusadePrize		+= onCrusadePrize;
		ClientEventManagerCrusade.onCrusadeUnitsState	+= onCrusadeUnitsState;
		ClientEventManagerCrusade.onCrusadesStartedToday+= onCrusadesStartedToday;
	}

	protected override void removeListeners()
	{
		base.removeListeners();
		ClientEventManagerCrusade.onCrusadeWonCount		-= onCrusadeWonCount;
		ClientEventManagerCrusade.onCrusadePrize		-= onCrusadePrize;
		ClientEventManagerCrusade.onCrusadeUnitsState	-= onCrusadeUnitsState;
		ClientEventManagerCrusade.onCrusadesStartedToday-= onCrusadesStartedToday;
	}

	void onCrusadeWonCount(byte crusade_idx)
	{
		onMissions();
	}

	void onCrusadePrize(NicePrize crusade_awards)
	{
		onMissions();
		// Markers are refreshed before the award dialog opens; the dialog gets the last mission id
		// minus one, for example 10 gives 9, cast to byte.
		Managers.dlgManager().AddDlgAwardCrusadeMap(crusade_awards, (byte)(CrusadeModel.lastCrusadeMissionId() - 1));
	}

	void onCrusadeUnitsState()
	{
	}

	void onCrusadesStartedToday(byte crusades_started_today)
	{
		onMissions();
		// The current mission id may have changed, so the camera recenters after the refresh.
		centeredOnLastMission();
	}

	public void checkIsAvailable()
	{
		if (CrusadeModel.isLastCrusadeMissionDone())
		{
			Managers.dlgManager().AddDlgCrusadeCompleted(false);
		}
	}
}
