/*
 * Slides a shadow element sideways by tweening its InsideAnchor's x offset to a whole multiple of
 * part_size.
 */
using UnityEngine; 

public class MoveShadowUI : MonoBehaviour { 
	public InsideAnchor inside_anchor; 

 	public float part_size; 
  	public int slide_idx;
  	public int sector_idx;
 
  	public void setShadowPosition(int sector_idx, float time) {
    	slide_idx = sector_idx;
    	int sign = 0;
    	if (sector_idx + 1 <= slide_idx) { 
    		sign = 1; 
    	}
    
    	float x_offset = (slide_idx + sign) * part_size; 
    	tweenShadow(x_offset, time); 
  	} 

	void tweenShadow(float x_pos, float time) { 
  		// Stopping this component's coroutines first keeps an earlier tween from overriding the
  		// new target.
  		StopAllCoroutines(); 
			
  		Vector3 _to = inside_anchor.xyz_offset; 
		_to.x = x_pos; 
		StartCoroutine(TweenUI.tweenInsideAnchorSlowButTrue(inside_anchor, inside_anchor.xyz_offset, _to, time, 0, null)); 
  	} 
} 
