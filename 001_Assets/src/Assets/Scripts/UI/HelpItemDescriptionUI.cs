/*
 * Lays out one help entry, a name and a description, and returns the height it takes so a caller
 * can stack entries. The static descrPosY gives the description offset from the instance that woke
 * last.
 */
using UnityEngine;

public class HelpItemDescriptionUI : MonoBehaviour {
    const float BORDER_SIZE_Y = 20;
    tk2dTextMesh tm_name = null;
    tk2dTextMesh tm_descr = null;
    float descr_pos_y = 0;

    void Awake() {
        tm_name = transform.Find("Name").GetComponent<tk2dTextMesh>();
        tm_descr = transform.Find("Description").GetComponent<tk2dTextMesh>();
        descr_pos_y = Mathf.Abs(tm_descr.transform.localPosition.y);
        offset = descr_pos_y;
    }

    public float init(string str_name, string str_descr, bool is_last) {
        tm_name.text = str_name;
        tm_descr.text = str_descr;
        Bounds bnds = tm_descr.GetEstimatedMeshBoundsForString(str_descr);
        // Height is the description offset plus the estimated text height, plus a 20 unit gap
        // unless this is the last entry. For example, offset 40 and text 100 give 160, or 140 when
        // last.
        return descr_pos_y + bnds.size.y + (is_last ? 0 : BORDER_SIZE_Y);
    }

    private static float offset = 0;
    public static float descrPosY {
        get {
            return offset;
        }
    }
}
