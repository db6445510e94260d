/*
 * Shows a fill fraction by setting a tk2d sliced sprite's width to that fraction of 294 pixels,
 * keeping its height.
 */
using UnityEngine;

public class BarUI : MonoBehaviour {
    tk2dSlicedSprite  spr;
    const int  SIZE_MAX_PIXEL = 294;
    float  part_filling = 1f;
    bool  is_init;

    #region Monobehaviour
    private void Awake() {
        spr = GetComponent<tk2dSlicedSprite>();
        is_init = true;
    }
    #endregion Monobehaviour

    public float partFilling {
        get { return part_filling; }
    }

    public void setValue(int persent) {
        // Converts percent to a fraction, so 50 gives 0.5 and a width of 147 pixels.
        float part = (float)persent /100f;
        setValue(part);
    }

    public void setValue(float part) {
        if( !is_init ) {
            // Runs the init itself if Awake has not yet run.
            Awake();
        }

        part = float.IsNaN(part) ? 0f : part;
        part_filling = part;
        int size = Mathf.RoundToInt(SIZE_MAX_PIXEL * part);
        spr.dimensions = new Vector2(size, spr.dimensions.y);
    }

    public void postponedSetValue(float start_part, float finish_part) {
        if(gameObject.activeSelf) {
            setValue(finish_part);
        }
    }

}//end BarUI
