/*
 * Switches the text's color and scale between active and inactive values when the tab toggles.
 * Both default scales are equal, so by default only the color changes.
 */
using UnityEngine;

public class TabUI : MonoBehaviour
{
    public tk2dTextMesh txt_value;
    
    public Vector3 font_size_act = new Vector3(2.5f, 2.5f, 1.0f);
    public Vector3 font_size_dct = new Vector3(2.5f, 2.5f, 1.0f);

    public Color font_color_act = new Color(1f, 1f, 1f);
    public Color font_color_dct = new Color(0.823f, 0.78f, 0.537f);

    public void OnToggleTab(bool is_on)
    {
        if (is_on)
        {
            txt_value.color = font_color_act;
            txt_value.scale = font_size_act;
        }
        else
        {
            txt_value.color = font_color_dct;
            txt_value.scale = font_size_dct;
        }
    }
}
