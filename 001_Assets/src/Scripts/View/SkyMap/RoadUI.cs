using UnityEngine;

// The road on from a mission on the map: bright once the mission is passed, grey while it is the active one or closed.
public class RoadUI : MonoBehaviour
{
	private const float CONTRAST_OPENED = 0f;
	private const float CONTRAST_CLOSED = 0.8f;

	public void setOpened(bool is_todo, bool is_active)
	{
		float contrast = is_todo && !is_active ? CONTRAST_OPENED : CONTRAST_CLOSED;
		foreach (MeshRenderer r in GetComponentsInChildren<MeshRenderer>(true))
		{
			r.material.SetFloat("_Contrast", contrast);
		}
	}
}
