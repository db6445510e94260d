using UnityEngine;

// The sign over a brigade hero that can be improved, as on the avas, sized for the near or the far row.
public class BrigadeSignIconUI : SignIconUI
{
	private static Vector3 SIZE_MELEE = Vector3.one;
	private static Vector3 SIZE_FAR   = new Vector3(1.25f, 1.25f, 1.25f);

	public void setSignSize(bool is_melee)
	{
		transform.localScale = is_melee ? SIZE_MELEE : SIZE_FAR;
	}
}
