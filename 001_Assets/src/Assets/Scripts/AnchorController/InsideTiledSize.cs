/*
 * At Start, fits a tiled sprite to its parent sliced sprite's size minus offsets. Width subtracts
 * size_offset.x and .w, and height subtracts .y and .z.
 */
using UnityEngine;

public class InsideTiledSize : MonoBehaviour 
{
    public tk2dSlicedSprite spr_parent;

    public tk2dTiledSprite tspr;

    public bool hor_size_parent;
    public bool ver_size_parent;

    public Vector4 size_offset;

	// Use this for initialization
	void Start () 
    {
        if (!tspr)
            tspr = gameObject.GetComponent<tk2dTiledSprite>();

        if (!spr_parent)
            spr_parent = gameObject.GetComponentInParent<tk2dSlicedSprite>();

        if (hor_size_parent)
        {
            // Parent width 200 with offsets x = 10 and w = 5 gives a width of 185.
            tspr.dimensions = new Vector2(spr_parent.dimensions.x - (size_offset.x + size_offset.w), tspr.dimensions.y);
        }

        if (ver_size_parent)
        {
            tspr.dimensions = new Vector2(tspr.dimensions.x, spr_parent.dimensions.y - (size_offset.y + size_offset.z));
        }
        
        // When both flags are set, this gives the same result the two steps above already
        // produced.
        if (hor_size_parent && ver_size_parent)
        {
            tspr.dimensions = new Vector2(
                spr_parent.dimensions.x - (size_offset.x + size_offset.w), 
                spr_parent.dimensions.y - (size_offset.y + size_offset.z));
        }
	}
}
