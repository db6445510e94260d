/*
 * Calls Build on this object's sliced sprite every frame, in edit mode too. It does nothing if the
 * object has no sliced sprite.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dEditFromAnimation : MonoBehaviour
{
    tk2dSlicedSprite spr_finger;

	void Awake ()
    {
        spr_finger = GetComponent<tk2dSlicedSprite>();
	}
	
	private void Update ()
    {
        if (spr_finger != null)
            spr_finger.Build();
	}
}
