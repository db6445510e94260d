using UnityEngine;

// The road to a mission on the map: bright when the mission is open, grey when it is closed.
public class RoadUI : MonoBehaviour
{
	private const float CONTRAST_OPENED = 0f;
	private const float CONTRAST_CLOSED = 0.8f;

	public void setOpened(bool is_todo, bool is_active)
	{
		float contrast = is_todo ? CONTRAST_OPENED : CONTRAST_CLOSED;
		foreach (MeshRenderer r in GetComponentsInChildren<MeshRenderer>(true))
		{
			r.material.SetFloat("_Contrast", contrast);
		}
	}
}
