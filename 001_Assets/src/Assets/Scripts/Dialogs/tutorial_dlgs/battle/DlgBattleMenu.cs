/*
 * Pause menu for a battle. On enable it blurs the camera if the saved setting asks for it and
 * relabels OK by battle type. Unless the battle is an arena type, it also nearly stops game time
 * and pauses the battle model. OK fast-finishes a mission or boss battle, or opens the arena or
 * crusade end-battle dialog. Cancel closes every dialog and restores time, as does resuming the
 * app during a tutorial. A scene change closes the menu.
 */
using UnityEngine;

public class DlgBattleMenu : DlgBase {

	public ButtonScript btn_setting;
	/// <summary>
	/// Set in OnEnable for the three arena types; when true the battle keeps running, and OnDisable
	/// checks the same flag so it only undoes a pause this menu made.
	/// </summary>
	private bool has_timer;

	protected override void Awake () {
		setClosePosition(Vector3.zero);
		btn_ok.action_click += endBattle;
		btn_cancel.action_click += resumeBattle;
		btn_setting.action_click += showSetting;
		base.Awake ();
	}

	void OnEnable () {
		
		SkyViewEventManager.viewSceneSet += viewSceneSet;

		if (LocalSave.blur_battle_camera == 1) {
            Managers.mainCameraManager().setActiveBlur(true);
		}
		
		// Reset on every enable so an earlier arena battle cannot leave it set; a battle type not
		// listed below keeps the button's last name and is paused.
		has_timer = false;

		switch (CurState.cur_battle_base.battle_type) {
		case BattleType.MISSION_BATTLE:
		case BattleType.BOSS_BATTLE:
			btn_ok.setName(DialogsS.DLG_BATTLE_MENU_FAST_BATTLE);
			break;
		case BattleType.ARENA_OFFLINE_BATTLE:
		case BattleType.ARENA_REALTIME_BATTLE_1x1:
		case BattleType.ARENA_REALTIME_REQUEST_BATTLE:
			btn_ok.setName(DialogsS.DLG_BATTLE_MENU_CAPITULATE_BATTLE);
			has_timer = true;
			break;
		case BattleType.CRUSADE_BATTLE:
			btn_ok.setName(DialogsS.DLG_END_BATTLE_END_BATTLE);
			break;
		}

		if (!has_timer) {
			Time.timeScale = 0.000001f;
			BattleModel.setPause(true);
		}
	}

	void OnDisable () {
		
		SkyViewEventManager.viewSceneSet -= viewSceneSet;

		if (!has_timer) {
			Time.timeScale = 1f;
			BattleModel.setPause(false);
		}
	}

	void OnApplicationPause(bool pause_status) {
		
		if (!pause_status && Managers.tutorialManager().playTutorial) {
			closeAllDlg();
		}	
	}

	private void showSetting() {
		Managers.dlgManager().AddDlgSetting(0);
	}

	private void resumeBattle() {
		closeAllDlg();
	}
		
	private void endBattle() {

		switch (CurState.cur_battle_base.battle_type) {
		case BattleType.MISSION_BATTLE:
		case BattleType.BOSS_BATTLE:
			BattleModel.doFastBattle();
			closeAllDlg();
			break;
		case BattleType.ARENA_OFFLINE_BATTLE:
		case BattleType.ARENA_REALTIME_BATTLE_1x1:
		case BattleType.ARENA_REALTIME_REQUEST_BATTLE:
			Managers.dlgManager().AddDlgEndArenaBattle();
			break;
		case BattleType.CRUSADE_BATTLE:
		    Managers.dlgManager().AddDlgEndCrusadersBattle();
			break;
		}
	}

	private void closeAllDlg() {
		Time.timeScale = 1f;
        Managers.mainCameraManager().setActiveBlur(false);
		Managers.dlgManager().CloseAllDlg();
	}

	private void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
		closeDlg();
	}

	protected override void onChangeLanguage () {
		setTitle(DialogsS.DLG_BATTLE_MENU_TITLE);
		btn_cancel.setName(DialogsS.DLG_BATTLE_MENU_RETURN_TO_BATTLE);
	}
}
