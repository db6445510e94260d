using UnityEngine;

// The camera of the main menu (the castle): its default position, from which it moves along the buildings.
public class MainMenuCamera : CameraBase
{
	private static MainMenuCamera instance = null;

	public static Vector3 default_position
	{
		get { return instance != null ? instance.start_position : Vector3.zero; }
	}

	void Awake()
	{
		instance = this;
	}
}
