/*
 * Presents a newly gained hero with a rotating 3D model and an OK button. setHero shows the model,
 * listens for reopen events and moves the camera to the buy-unit location, remembering where the
 * view was. Closing, whether by OK or by closeDlg, puts the map, upper menu and camera back for
 * that remembered location. Listeners are removed on OK and whenever the dialog is disabled.
 */
using UnityEngine;

public class DlgNewHero : DlgBase {
	private Rotate3DChar			char3D;
	private BarrackItemId			barrack_item_id;
	/// <summary>
	/// Location restored on close; if closeDlg runs before setHero, the camera goes to the buy-unit
	/// location.
	/// </summary>
	private SceneLocationId		last_location = SceneLocationId.LOC_BUY_UNIT;


//----------------------------
	protected override void Awake() {
		char3D = GetComponentInChildren<Rotate3DChar>();
		btn_ok.action_click += takeHero;
		base.Awake();
	}

//----------------------------
	public void setHero(BarrackItemId barrack_item_id) {
		this.barrack_item_id = barrack_item_id;
		char3D.set3DChar(barrack_item_id, true);
		// Added each time setHero runs and removed in removeListeners.
		SkyViewEventManager.onDlgReopened += onDlgReopened;
		setEnvironmentForNewHero();
		btn_ok.setInteractive(true);
	}

//----------------------------
	void onDlgReopened(GameObject dlg) {
		if(dlg.name == char3D.this_dlg.name) {
			char3D.set3DChar(barrack_item_id);
		}
	}

//----------------------------
	public void takeHero() {
		// The button is made inactive first, so a second press cannot close the dialog again.
		btn_ok.setInteractive(false);
		removeListeners();
		closeDlg ();
	}

//----------------------------
	public void setColliderPositionZ(float pos_z) {
		char3D.setColliderPositionZ(pos_z);
	}

//----------------------------
	void OnDisable() {
		removeListeners();
	}

//----------------------------
	void removeListeners() {
		SkyViewEventManager.onDlgReopened -= onDlgReopened;
	}

//----------------------------
	public override void closeDlg() {
		// The scene is restored before the base class closes the dialog.
		revertEnvironment();
		base.closeDlg();
	}

//----------------------------
	protected override void onChangeLanguage() {
		setTitle(DialogsS.DLG_NEW_HERO_TITLE);

		btn_ok.setName(BaseS.OK);
	}

//----------------------------
	void setEnvironmentForNewHero() {
		last_location = Managers.scnManager().view_location;
		// The missions map is hidden while the hero is shown; revertEnvironment turns it back on.
		if(last_location == SceneLocationId.LOC_MISSIONS) {
			Managers.missionRootUI().setMapActive(false);
		}
		Managers.scnManager().forciblySetUpMenuVisible(false);
		Managers.mainCameraManager().setCameraForLocation(SceneLocationId.LOC_BUY_UNIT);
		if(CommonFuncsView.isScreenQuad) {
			CameraBase camera_from_locaction = Managers.mainCameraManager().getLocationCamera(SceneLocationId.LOC_BUY_UNIT);
			camera_from_locaction.transform.position = CameraManager.quadscr_new_hero_dlg_position;
		}
	}

//----------------------------
	void revertEnvironment() {
		// During a reconnect, the scene is left as it is.
		if(NetworkErrorProcessor.isNowReconnect) {
			return;
		}
		if(last_location == SceneLocationId.LOC_MISSIONS) {
			Managers.missionRootUI().setMapActive(true);
		}
		Managers.scnManager().forciblySetUpMenuVisible(true);
		Managers.mainCameraManager().setCameraForLocation(last_location);
	}
}
