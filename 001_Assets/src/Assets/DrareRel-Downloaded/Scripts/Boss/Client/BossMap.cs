/*
 * Boss-map version of BaseMap. It puts a BossMissionUI on each mission transform, hands the map
 * mover to the boss location camera, and centers on the mission after the viewer's won-boss count.
 * From Awake to OnDestroy it listens to five boss events; each ignores its payload and reruns
 * onMissions, which pushes the current won count into every mission UI so markers show progress.
 */
using UnityEngine;

/// <summary>
/// Основа карты всех боссов
/// </summary>
public class BossMap : BaseMap
{
	protected override BaseMissionUI addBaseMissionUI(Transform i)
	{
		return i.gameObject.AddComponent<BossMissionUI>();
	}

	void Awake()
	{
		ClientEventManagerBosses.onBossesWonCount   += onBossesWonCount;
		ClientEventManagerBosses.onBossesTimeLimit  += onBossesTimeLimit;
		ClientEventManagerBosses.onBossesPrizeLimit += onBossesPrizeLimit;
		ClientEventManagerBosses.onBossesPrize		+= onBossesPrize;
		ClientEventManagerBosses.onBossesInfo		+= onBossesInfo;
	}

	void OnDestroy()
	{
		ClientEventManagerBosses.onBossesWonCount   -= onBossesWonCount;
		ClientEventManagerBosses.onBossesTimeLimit  -= onBossesTimeLimit;
		ClientEventManagerBosses.onBossesPrizeLimit -= onBossesPrizeLimit;
		ClientEventManagerBosses.onBossesPrize		-= onBossesPrize;
		ClientEventManagerBosses.onBossesInfo		-= onBossesInfo;
	}

	public override void centeredOnLastMission()
	{
		// The next mission index is won count + 1; for example, 2 bosses won centers on index 3.
		byte target_id = (byte)(GlobalCache.p_viewer.bosses.bosses_won_count + 1);
		// When that index is past the last marker, as after the final boss, the camera is left
		// where it is.
		if (target_id >= missions_scripts.Count)	{ return; }
		move_map.centeredOnMission(missions_scripts[target_id].position);
	}

	/// <summary>
	/// обновление картинок миссий
	/// </summary>
	protected override void onMissions()
	{
		Dbg.log("BossMap.onMissions()", true);
		base.onMissions();
		Bosses bosses = GlobalCache.p_viewer.bosses;
		// base.onMissions has already run; only the per-marker state update is skipped when boss
		// data is absent.
		if (bosses == null) { ClientEventManagerBase.invokeError("No data for the boss map!"); return; }
		foreach(BaseMissionUI i in missions_scripts)
		{
			i.updateState(bosses.bosses_won_count);
		}
	}

    public BossMissionUI findBossMissionUIFromId(byte need_mission_id)
    {
        return findMissionUIFromId(need_mission_id) as BossMissionUI;
    }

    protected override void fillMove()
    {
        base.fillMove();

        // The boss camera must be a MissionCamera; otherwise the as cast gives null and the next
        // line throws.
        MissionCamera missionCamera = Managers.mainCameraManager().getLocationCamera(SceneLocationId.LOC_BOSS) as MissionCamera;

        missionCamera.AssignController(move_map);
    }

    protected override void setCamera() 
	{
		base.setCamera();
		// Every camera setup ends by recentring on the next mission.
		centeredOnLastMission();
	}


    /// <summary>
    /// Each boss handler below does a full refresh from GlobalCache rather than using its
    /// arguments.
    /// </summary>
    void onBossesWonCount(byte bosses_won_count, int time_from_prize_got)
    {
		onMissions();
	}

	void onBossesTimeLimit(int time_from_prize_got)
	{
		Dbg.logFormat("BossMap.onBossesTimeLimit( time_from_prize_got {0} )", time_from_prize_got);
		onMissions();
	}

	void onBossesPrizeLimit(int total_bosses_prize_today)
	{
		Dbg.logFormat("BossMap.onBossesPrizeLimit()");
		onMissions();
	}

	void onBossesPrize(int crystals, int gold)
	{
		onMissions();
	}

	void onBossesInfo()
	{
		onMissions();
	}
}
