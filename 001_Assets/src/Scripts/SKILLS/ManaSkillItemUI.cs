/*
 * Writes one integer into the first child text mesh, scaled to fit on one line. The text mesh is
 * looked up on first use and cached.
 */
using UnityEngine;

public class ManaSkillItemUI : MonoBehaviour {
    private tk2dTextMesh tk_mana_value;

    public void init(int cur_value) {
        tk2dTextMeshExpands.scaledOneLineText(tkManaValue, cur_value.ToString());
    }

    private tk2dTextMesh tkManaValue {
        get {
            if (tk_mana_value == null) {
                tk_mana_value = GetComponentInChildren<tk2dTextMesh>();
            }
            return tk_mana_value;
        }
    }
}
