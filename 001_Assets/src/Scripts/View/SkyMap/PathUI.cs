using UnityEngine;

// The path drawn from the active mission on the map: shown only for the active mission.
public class PathUI : MonoBehaviour
{
	public void setOpened(bool is_active)
	{
		gameObject.SetActive(is_active);
	}
}
