/*
 * While the control is held, dragging sideways sets the camera joystick's radius relative to its
 * value at press time. Every 12 pixels to the right lowers it by 1, so 120 pixels turns 160 into
 * 150.
 */
using UnityEngine;

public class radiuschangescroller : MonoBehaviour
{

	CameraMoveJoistick joistick;
	bool is_move;
	float xx;
	float cur_radius = 160;

	// Use this for initialization
	void Start()
	{
		joistick = FindObjectOfType<CameraMoveJoistick>();
	}

	public void OnDown()
	{
		is_move = true;
		xx = Input.mousePosition.x;
		cur_radius = joistick.radius;
	}

	public void OnUp()
	{
		is_move = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (is_move)
		{
			float rad =  -(Input.mousePosition.x - xx) / 12 + cur_radius;
            joistick.radius = rad;
		}
	}
}
