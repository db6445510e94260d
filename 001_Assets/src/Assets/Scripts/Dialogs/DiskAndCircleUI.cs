/*
 * Sets its sliced sprite to 20 by 20 when big and 10 by 10 otherwise, fetching the component on
 * each call.
 */
using UnityEngine;

public class DiskAndCircleUI : MonoBehaviour {
    
    Vector2 little_size = new Vector2(10, 10);
    Vector2 big_size = new Vector2(20, 20);

    public void setSize(bool is_big) {
        GetComponent<tk2dSlicedSprite>().dimensions = (is_big) ? big_size : little_size;
    }
}
