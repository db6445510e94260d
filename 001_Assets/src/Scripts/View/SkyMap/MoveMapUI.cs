using System.Collections;
using UnityEngine;

// Moves the camera over a map (missions, bosses, crusade, the castle): dragged by the finger on the map's
// plane, kept inside the map's borders, centered on a mission (at once or with a tween), zoomed.
public class MoveMapUI : MonoBehaviour
{
	private const float ZOOM_MIN_FOV = 25f;
	private const float ZOOM_MAX_FOV = 40f;

	public float            y               = 0f;     // height of the map's plane
	public bool             is_move_camera  = true;
	public bool             use_paralax     = false;
	public bool             use_zoom        = true;
	public bool             is_swap_border  = false;
	public bool             can_move_in_z   = false;
	public CameraBorderUI   border_controller;

	private bool            is_drag         = false;
	private Vector3         drag_point      = Vector3.zero;
	private float           zoom            = 1f;
	private Coroutine       tween_coroutine = null;

	private Transform cameraTransform
	{
		get { return Managers.mainCamera().transform; }
	}

	void OnEnable()
	{
		SkyViewEventManager.onSetCameraPosition += onSetCameraPosition;
	}

	void OnDisable()
	{
		SkyViewEventManager.onSetCameraPosition -= onSetCameraPosition;
		is_drag = false;
	}

	void Update()
	{
		if (!is_move_camera || Managers.mainCameraManager().isBlockedMove || !MyInput.isDown())
		{
			is_drag = false;
			return;
		}

		Vector3 plane_point;
		if (!getPlanePoint(MyInput.getPosition(), out plane_point))
			return;

		if (!is_drag)
		{
			is_drag = true;
			drag_point = plane_point;
			stopTween();
			return;
		}

		// the point taken stays under the finger
		Vector3 shift = drag_point - plane_point;
		shift.y = 0f;
		if (!can_move_in_z)
			shift.z = 0f;

		cameraTransform.position += shift;
		keepInBorder();
	}

	private bool getPlanePoint(Vector3 screen_pos, out Vector3 point)
	{
		Ray ray = Managers.mainCamera().ScreenPointToRay(screen_pos);
		Plane plane = new Plane(Vector3.up, new Vector3(0f, y, 0f));
		float enter;
		point = Vector3.zero;
		if (!plane.Raycast(ray, out enter))
			return false;

		point = ray.GetPoint(enter);
		return true;
	}

	private void keepInBorder()
	{
		if (border_controller == null)
			return;

		foreach (DirectionForMissionBorder direction in border_controller.getOutHardLimit())
		{
			cameraTransform.position -= border_controller.getShiftToMoveInLimit(direction, true);
		}
	}

	// the camera's x between its left and right border
	public Vector2 getXCorBorder()
	{
		float x = cameraTransform.position.x;
		return new Vector2(x - border_controller.getShiftToMoveInLimit(DirectionForMissionBorder.left, true).x,
		                   x - border_controller.getShiftToMoveInLimit(DirectionForMissionBorder.right, true).x);
	}

	public void centeredOnMission(Vector3 mission_pos)
	{
		stopTween();
		cameraTransform.position -= border_controller.centeredOn(mission_pos);
		keepInBorder();
	}

	public void centeredOnMissionWithTween(Vector3 mission_pos, float time)
	{
		tweenCamera(cameraTransform.position - border_controller.centeredOn(mission_pos), time);
	}

	// zoom from 0 (closest) to 1 (farthest)
	public void onChangeZoom(float new_zoom)
	{
		if (!use_zoom)
			return;

		float delta = new_zoom - zoom;
		zoom = Mathf.Clamp01(new_zoom);
		Managers.mainCamera().fieldOfView = Mathf.Lerp(ZOOM_MIN_FOV, ZOOM_MAX_FOV, zoom);

		CameraEventManager.onChangeZoom(delta, new Vector2(Screen.width / 2f, Screen.height / 2f));
	}

	private void onSetCameraPosition(Vector3 pos, float time)
	{
		tweenCamera(pos, time);
	}

	private void tweenCamera(Vector3 to_pos, float time)
	{
		stopTween();
		if (time <= 0f || !gameObject.activeInHierarchy)
		{
			cameraTransform.position = to_pos;
			return;
		}
		tween_coroutine = StartCoroutine(tweenCameraCoroutine(cameraTransform.position, to_pos, time));
	}

	IEnumerator tweenCameraCoroutine(Vector3 from_pos, Vector3 to_pos, float time)
	{
		float passed = 0f;
		while (passed < time)
		{
			cameraTransform.position = Vector3.Lerp(from_pos, to_pos, passed / time);
			yield return null;
			passed += Time.deltaTime;
		}
		cameraTransform.position = to_pos;
		tween_coroutine = null;
	}

	private void stopTween()
	{
		if (tween_coroutine == null)
			return;

		StopCoroutine(tween_coroutine);
		tween_coroutine = null;
	}
}
