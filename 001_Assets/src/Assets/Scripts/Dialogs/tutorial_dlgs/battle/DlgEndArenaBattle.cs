/*
 * Surrender confirmation for arena battles. OK surrenders through the battle model, then sets time
 * scale to 1, removes the camera blur and closes every dialog. Cancel closes only this dialog, and
 * a scene change while it is shown also closes it.
 */
using UnityEngine;

public class DlgEndArenaBattle : DlgBase {

	protected override void Awake () {
		
		btn_ok.action_click += onClickBtnOk;
		btn_cancel.action_click += onClickBtnCancel;

		base.Awake ();
	}

	void OnEnable () {
		SkyViewEventManager.viewSceneSet += viewSceneSet;
	}

	void OnDisable () {
		SkyViewEventManager.viewSceneSet -= viewSceneSet;
	}

	private void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
		closeDlg();
	}

	private void onClickBtnCancel() {
		closeDlg();
	}
	
	private void onClickBtnOk() {
		BattleModel.doSurrender();
		closeAllDlg();
	}

	private void closeAllDlg() {
		Time.timeScale = 1f;
        Managers.mainCameraManager().setActiveBlur(false);
		Managers.dlgManager().CloseAllDlg();
	}

	protected override void onChangeLanguage () {
		setSubtitle (DialogsS.DLG_END_BATTLE_ARENA_SUBTITLE);
		setTitle (DialogsS.DLG_END_BATTLE_END_BATTLE);
		btn_cancel.setName (BaseS.CANCEL);
		btn_ok.setName (DialogsS.DLG_END_BATTLE_SURRENDER);
	}
}
