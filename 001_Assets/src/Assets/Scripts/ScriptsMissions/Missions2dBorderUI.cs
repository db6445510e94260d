/*
 * Sets each side of an InsideAnchor camera border to either a wide or a narrow offset.
 */
using UnityEngine;


public class Missions2dBorderUI : MonoBehaviour 
{
	private const int BORDER_MIN = 1;
	private const int BORDER_MAX = 30;


	private InsideAnchor ia_border = null;


	public void setVisible(bool border_left, bool border_right, bool border_up, bool border_down) {
		if( ia_border == null )
			ia_border = GetComponent<InsideAnchor>();

		// Order is left, right, up, down; for example, only border_left true gives (30, 1, 1, 1).
		ia_border.size_offset_camera = new Vector4( border_left ? BORDER_MAX : BORDER_MIN, 
											        border_right? BORDER_MAX : BORDER_MIN, 
											        border_up   ? BORDER_MAX : BORDER_MIN, 
											        border_down ? BORDER_MAX : BORDER_MIN);
		// Forces the anchors to update so the new offsets apply immediately.
		ia_border.forceUpdateAnchors();
	}
}
