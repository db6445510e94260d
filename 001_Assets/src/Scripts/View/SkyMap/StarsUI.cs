using System.Collections.Generic;
using UnityEngine;

// The stars of a mission on the map: shown while the mission is open, lit as many as the mission got.
public class StarsUI : MonoBehaviour
{
	private const float CONTRAST_LIT   = 0f;
	private const float CONTRAST_UNLIT = 0.8f;

	private List<GameObject> stars = new List<GameObject>();

	// the stars are the children of the plane, in the order of their names
	public void fillStarsForEditor()
	{
		stars.Clear();
		foreach (Transform child in transform)
		{
			stars.Add(child.gameObject);
		}
		stars.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}

	public void setOnOffAllStars(bool is_on)
	{
		foreach (GameObject star in stars)
		{
			star.SetActive(is_on);
		}
	}

	public void setStars(byte count)
	{
		for (int i = 0; i < stars.Count; i++)
		{
			float contrast = i < count ? CONTRAST_LIT : CONTRAST_UNLIT;
			foreach (MeshRenderer r in stars[i].GetComponentsInChildren<MeshRenderer>(true))
			{
				r.material.SetFloat("_Contrast", contrast);
			}
		}
	}
}
