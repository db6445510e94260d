/*
 * Debug panel that prepares LocalSave and ChangeViewerId on Start, shows the combined viewer id,
 * and forwards step and apply buttons to ChangeViewerId.
 */
using UnityEngine;

public class ChangeViewerIdUI : MonoBehaviour
{
    public tk2dTextMesh id_label;

	// Use this for initialization
	void Start ()
	{
        LocalSave.checkSave();

	    ChangeViewerId.init();

        if (id_label)
        {
            id_label.text = ChangeViewerId.viewerId.ToString();
        }
	}

    public void plusPlusViewerId()
    {
        ChangeViewerId.plusPlusViewerId();
        // The label is refreshed after each step, so it shows the value before it is applied.
        id_label.text = ChangeViewerId.viewerId.ToString();
    }

    public void minusMinusViewerId()
    {
        ChangeViewerId.minusMinusViewerId();
        id_label.text = ChangeViewerId.viewerId.ToString();
    }

    public void applyNow()
    {
        ChangeViewerId.applyNow();
    }
}
