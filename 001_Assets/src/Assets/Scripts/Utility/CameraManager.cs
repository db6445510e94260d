using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The main camera's manager: the camera of each location (set when the location is shown), the blocking of
// taps and moves on the scene, the battle blur and the shake of the camera.
public class CameraManager : MonoBehaviour
{
	// where the camera of the hero buy dialogs stands on a square screen
	public static Vector3 quadscr_buy_dlg_position      = new Vector3(0f, 1.2f, -8.5f);
	public static Vector3 quadscr_new_hero_dlg_position = new Vector3(0f, 1.2f, -8.5f);

	private const float SHAKE_TIME            = 0.3f;
	private const float SHAKE_AMPLITUDE       = 0.05f;
	private const float SHAKE_AMPLITUDE_MAGIC = 0.1f;

	private Dictionary<SceneLocationId, CameraBase> location_cameras = new Dictionary<SceneLocationId, CameraBase>();

	private bool is_blocked_tap = false;
	private bool is_blocked_move = false;
	private bool is_blocked_move_by_tutorial = false;
	private bool is_blur_active = false;

	private Coroutine shake_coroutine = null;
	private Vector3 shake_start_position;

	public bool isBlockedTap
	{
		get { return is_blocked_tap; }
	}

	public bool isBlockedMove
	{
		get { return is_blocked_move || is_blocked_move_by_tutorial; }
	}

	public CameraBase getLocationCamera(SceneLocationId location)
	{
		CameraBase camera;
		if (location_cameras.TryGetValue(location, out camera) && camera != null)
			return camera;

		Transform main_camera = Managers.mainCamera().transform;
		switch (location)
		{
			case SceneLocationId.LOC_MISSIONS:
			case SceneLocationId.LOC_BOSS:
			case SceneLocationId.LOC_CRUSADE:
				camera = main_camera.gameObject.AddComponent<MissionCamera>();
				break;
			case SceneLocationId.LOC_MAINMENU:
				camera = main_camera.gameObject.AddComponent<MainMenuCamera>();
				break;
			default:
				camera = main_camera.gameObject.AddComponent<CameraBase>();
				break;
		}

		camera.start_position = main_camera.localPosition;
		camera.start_rotation = main_camera.localEulerAngles;
		camera.enabled = false;
		location_cameras[location] = camera;
		return camera;
	}

	public void setCameraForLocation(SceneLocationId location)
	{
		Dbg.logFormat("CameraManager.setCameraForLocation( {0} )", location);

		CameraBase location_camera = getLocationCamera(location);
		foreach (CameraBase camera in location_cameras.Values)
		{
			if (camera != null && camera != location_camera)
				camera.enabled = false;
		}

		stopShake();

		Transform main_camera = Managers.mainCamera().transform;
		main_camera.localPosition = location_camera.start_position;
		main_camera.localEulerAngles = location_camera.start_rotation;
		location_camera.enabled = true;
	}

	public void setBlockTap(bool blocked)
	{
		is_blocked_tap = blocked;
		SkyViewEventManager.setBlockTapCamera(blocked);
	}

	// by_tutorial: a block of the tutorial stays until the tutorial lifts it
	public void setBlockMove(bool blocked, bool by_tutorial = false)
	{
		if (by_tutorial)
			is_blocked_move_by_tutorial = blocked;
		else
			is_blocked_move = blocked;
	}

	public void setActiveBlur(bool is_active)
	{
		if (is_blur_active == is_active)
			return;

		Dbg.logFormat("CameraManager.setActiveBlur( {0} )", is_active);
		is_blur_active = is_active;
	}

	public void initShake(bool is_magic = false)
	{
		if (LocalSave.shake_battle_camera == 0)
			return;

		stopShake();
		shake_start_position = Managers.mainCamera().transform.localPosition;
		shake_coroutine = StartCoroutine(shake(is_magic ? SHAKE_AMPLITUDE_MAGIC : SHAKE_AMPLITUDE));
	}

	IEnumerator shake(float amplitude)
	{
		Transform main_camera = Managers.mainCamera().transform;
		float time = 0f;
		while (time < SHAKE_TIME)
		{
			float fade = 1f - time / SHAKE_TIME;
			main_camera.localPosition = shake_start_position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * (amplitude * fade);
			yield return null;
			time += Time.deltaTime;
		}
		main_camera.localPosition = shake_start_position;
		shake_coroutine = null;
	}

	private void stopShake()
	{
		if (shake_coroutine == null)
			return;

		StopCoroutine(shake_coroutine);
		shake_coroutine = null;
		Managers.mainCamera().transform.localPosition = shake_start_position;
	}

	public void onReconnect()
	{
		Dbg.log("CameraManager.onReconnect()", true);

		stopShake();
		setActiveBlur(false);
		setBlockTap(false);
		is_blocked_move = false;
		is_blocked_move_by_tutorial = false;
	}
}
