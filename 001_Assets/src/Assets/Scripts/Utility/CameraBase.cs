using UnityEngine;

// The camera of one location: where the main camera stands in it (local position and angles).
public class CameraBase : MonoBehaviour
{
	public Vector3 start_position;
	public Vector3 start_rotation;
}
