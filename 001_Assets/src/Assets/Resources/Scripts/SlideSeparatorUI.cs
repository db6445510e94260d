/*
 * Places one slider separator on a part boundary and tweens it there, pushing separators after the
 * selected sector one part right to make room for the widened slot.
 */
using UnityEngine; 

public class SlideSeparatorUI : MonoBehaviour {
    public float part_size = 0f;
    public int slide_idx = 0;
    public int sector_idx = 0;
    public InsideAnchor inside_anchor; 

    public void setSeparatorPosition(int sector_idx, float time) {
        int sector_match = 0;
        // With part_size 100 and slide_idx 3, sector 2 gives x = 400 and sector 3 gives x = 300.
        if(sector_idx + 1 <= slide_idx)
            sector_match = 1;
        
        float x_pos = (slide_idx + sector_match) * part_size;
        tweenSeparator(x_pos, time);
    }

    private void tweenSeparator(float x_pos, float time) {
        // Stops any running tween so the new one, which starts from the current offset, takes
        // over.
        StopAllCoroutines();
        var pos_b = inside_anchor.xyz_offset;
        pos_b.x = x_pos;
        StartCoroutine(TweenUI.tweenInsideAnchorSlowButTrue(inside_anchor, inside_anchor.xyz_offset, pos_b, time)); 
    }
}
