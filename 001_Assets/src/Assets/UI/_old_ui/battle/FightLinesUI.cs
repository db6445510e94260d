/*
 * Drives the health and mana bars and a hit bar that follows health from its current fill to the
 * new value.
 */
using UnityEngine;

public class FightLinesUI : MonoBehaviour 
{
	private BarUI hit_bar; 
	private BarUI  hp_bar; 
	private BarUI  mp_bar; 

	private bool is_init;

	void Awake() 
	{
		is_init = true;
		hit_bar = transform.Find("HitBar").GetComponent<BarUI>();
		hp_bar = transform.Find("HPBar").GetComponent<BarUI>();
		mp_bar = transform.Find("MPBar").GetComponent<BarUI>();
	}

	public void setValue(float hp_part, float mp_part)
	{
		// setValue can run before Awake, so it looks up the bars itself on first use.
		if (!is_init)
		{
			Awake();
		}
		hp_bar.setValue(hp_part);
		mp_bar.setValue(mp_part);
		hit_bar.postponedSetValue(hit_bar.partFilling, hp_part);
	}
	
}
