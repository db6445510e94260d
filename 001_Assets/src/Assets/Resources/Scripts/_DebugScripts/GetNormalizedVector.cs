/*
 * Draws a 75-pixel IMGUI button at row id. Each click flips active and logs go's local rotation,
 * its world rotation and its Euler angles scaled to unit length.
 */
using UnityEngine;

public class GetNormalizedVector: MonoBehaviour {

  public int id;
  public GameObject go;
  public GameObject go_light;
  public string btn_name = string.Empty;
  public bool active = true;

  public void setActiveGO() {
    active = !active;
    // Euler angles are in degrees, so (90, 0, 0) scales to (1, 0, 0). go must be assigned before
    // the button is clicked.
    var rotation = go.transform.eulerAngles.normalized;
    Dbg.log("localPosition.localRotation: " + go.transform.localRotation, true);
    Dbg.log("localPosition.rotation: " + go.transform.rotation, true);
    Dbg.log("localPosition.Normalize: " + rotation, true);
  }

  void OnGUI() {
    if (GUI.Button(new Rect(0f, id * 75, 75f, 75f), btn_name + ": " + active)) {
      setActiveGO();
    }
  }

}
