/*
 * Notice that the opponent surrendered: init looks up the person by uid and puts their name,
 * wrapped in ^7 and ^0 tags, into the subtitle format.
 */
using UnityEngine;

public class DlgEnemySurrendered : DlgBase {


	void OnEnable () {
		SkyViewEventManager.viewSceneSet += viewSceneSet;
	}

	void OnDisable () {
		SkyViewEventManager.viewSceneSet -= viewSceneSet;
	}

	private void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
		closeDlg();
	}

	public void init(BigUid uid) {
		PersonBase person = GlobalCache.getPerson(uid);
		setSubtitle(string.Format(DialogsS.DLG_ENEMY_SURRUNDED, string.Format("^7{0}^0", person.personName())));
	}

	protected override void onChangeLanguage () {
		setTitle(BaseS.CONGRATULATION);
		btn_close.setName(BaseS.OK);
	}
}
