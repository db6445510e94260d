using UnityEngine;

// The camera of a missions map (missions, bosses, crusade): the map's MoveMapUI moves it while it is the
// camera of the shown location.
public class MissionCamera : CameraBase
{
	private MoveMapUI controller = null;

	public void AssignController(MoveMapUI move_map)
	{
		controller = move_map;
		controller.enabled = enabled;
	}

	void OnEnable()
	{
		if (controller != null)
			controller.enabled = true;
	}

	void OnDisable()
	{
		if (controller != null)
			controller.enabled = false;
	}
}
