using UnityEngine;

// Moves its camera round a target: dragging the screen turns the camera round the target, at radius from it.
public class CameraMoveJoistick : MonoBehaviour
{
	public float     radius = 160f;
	public float     height = 0f;
	public float     degrees_per_pixel = 0.2f;
	public Transform target;

	private float angle = 0f;
	private bool  is_drag = false;
	private float last_x = 0f;

	void LateUpdate()
	{
		if (Input.GetMouseButton(0))
		{
			if (is_drag)
			{
				angle += (Input.mousePosition.x - last_x) * degrees_per_pixel;
			}
			is_drag = true;
			last_x = Input.mousePosition.x;
		}
		else
		{
			is_drag = false;
		}

		Vector3 center = target != null ? target.position : Vector3.zero;
		Quaternion rotation = Quaternion.Euler(0f, angle, 0f);
		transform.position = center + rotation * new Vector3(0f, height, -radius);
		transform.rotation = rotation;
	}
}
