/*
 * End-battle choice for crusade battles. Quick battle fast-finishes the fight, OK escapes from it
 * and Cancel closes only this dialog. Both battle-ending paths set time scale to 1, turn off the
 * camera blur and close every dialog.
 */
using UnityEngine;

public class DlgEndCrusadersBattle : DlgBase {

    public ButtonScript bs_quick_battle;

	protected override void Awake () {
		bs_quick_battle.action_click += onClickQuickBattle;
		btn_ok.action_click += onClickBtnOk;
		btn_cancel.action_click += onClickBtnCancel;

		base.Awake ();
	}

	void OnEnable () {
        // Subscribed only while enabled and removed in OnDisable, so a hidden dialog ignores scene
        // changes.
        SkyViewEventManager.viewSceneSet += viewSceneSet;
    }

	void OnDisable () {
        SkyViewEventManager.viewSceneSet -= viewSceneSet;
    }

	private void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
		closeDlg();
	}

    private void onClickQuickBattle() {
        BattleModel.doFastBattle();
        closeAllDlg();
    }

	private void onClickBtnCancel() {
		closeDlg();
	}
	
	private void onClickBtnOk() {
		BattleModel.doEscape();
		closeAllDlg();
	}

	private void closeAllDlg() {
		Time.timeScale = 1f;
        Managers.mainCameraManager().setActiveBlur(false);
		Managers.dlgManager().CloseAllDlg();
	}

	protected override void onChangeLanguage () {
		setSubtitle (DialogsS.DLG_END_BATTLE_CRUSADE_SUBTITLE);
		setTitle (DialogsS.DLG_END_BATTLE_END_BATTLE);
		btn_cancel.setName (BaseS.CANCEL);
        bs_quick_battle.setName(DialogsS.DLG_BATTLE_MENU_FAST_BATTLE);
		btn_ok.setName (DialogsS.DLG_END_BATTLE_ESCAPE);
	}
}
