/*
 * Boss-map mission marker. A press shows the boss mission name as a tooltip. A release on an
 * outlined marker plays click feedback, waits SELCTED_DELAY, restores the material, then shows a
 * not-available tooltip or acts on the mission type. Boss types open the battle preparation
 * dialog, portals switch to the main menu and prize markers request the boss prize. The prefab
 * type combines the map setting with the model: boss slots become big or small by the model's
 * prize flag.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// миссии на карте Боссов
/// </summary>
public class BossMissionUI : BaseMissionUI
{
	protected override void OnMouseDown()
	{
		Managers.tipManager().AddTooltipInfoScrollable(BossCrusadeStrings.getBossMissionName(mission_id));
		base.OnMouseDown();
	}

	/// <summary>
	/// вывод диалогов
	/// </summary>
	protected override IEnumerator onMouseUpAsButtonCoroutine()
	{
		// A release without the press outline only ends the coroutine, with no sound, delay or
		// dialog.
		if (is_outline_now == false)
		{
			stopOnMouseUpAsButtonCoroutine();
			yield break;
		}
		playClickParticle();
		Managers.audioManager().playUI(SoundUIId.UI_MAP_CLICK_01);

		yield return new WaitForSeconds(SELCTED_DELAY);
		setMatDefault();

		// Gating order: an unreachable mission gets one message; an inactive mission other than id
		// 0 gets another; only otherwise does the type decide.
		if (last_is_todo == false)									Managers.tipManager().AddTooltipMessage(DialogsS.DLG_MISSION_ENTER_MISSION_NOT_AVAILABLE);
		else if (is_active == false && mission_id > (byte)0)		Managers.tipManager().AddTooltipMessage(DialogsS.DLG_MISSION_ENTER_PASSING_LABEL);
		else
		{
			if (mission_type == UIMissionTypes.SmallBoss || mission_type == UIMissionTypes.BigBoss)
				Managers.dlgManager().addDlgPrepareBossBattle(mission_id);
			else if (mission_type == UIMissionTypes.PortalInMainMenu || mission_type == UIMissionTypes.Portal)
				Managers.scnManager().setViewScene(SceneLocationId.LOC_MAINMENU);
			else if (mission_type == UIMissionTypes.Prize)
				BossesModel.bossesPrizeRequest();
		}
		stopOnMouseUpAsButtonCoroutine();
	}

	protected override UIMissionTypes getMissionPrefabType()
	{
		UIMissionTypes byModel   = getMissionPrefabTypeByModel();
		UIMissionTypes bySetting = getMissionPrefabTypeBySetting();
		// Example: the setting says SmallBoss but the model marks this id as a prize boss, giving
		// BigBoss; a Portal setting is returned unchanged.
		if (bySetting == UIMissionTypes.BigBoss || bySetting == UIMissionTypes.SmallBoss) return byModel;
		return bySetting;
	}

	UIMissionTypes getMissionPrefabTypeByModel()
	{
		// The starting value is always overwritten on the next line; the result depends only on
		// isPrizeBoss.
		UIMissionTypes res = mission_type;
		res = BossesModel.isPrizeBoss(mission_id) ? UIMissionTypes.BigBoss : UIMissionTypes.SmallBoss;
		return res;
	}

	protected override void spawnPrefab()
	{
		UIMissionTypes type = this.mission_type;
		// The pool is keyed by the current mission_type.
		GameObject go = MissionItemPool.getItemByIdForBossCrusade(type);
		setPrefabGO(go);
	}
}
