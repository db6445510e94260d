/*
 * Draws a 75-pixel IMGUI button in the left column at row id, so id 2 sits at y 150. Each click
 * flips active and, when go is assigned, shows or hides go to match.
 */
using UnityEngine;

public class GUISetActiveGO: MonoBehaviour {

  public int id;
  public GameObject go;
  public string btn_name = string.Empty;
  public bool active = true;

  public void setActiveGO() {
    active = !active;
    if (go != null) {
      go.SetActive(active);
    }
  }

  void OnGUI() {
    if (GUI.Button(new Rect(0f, id * 75, 75f, 75f), btn_name + ": " + active)) {
      setActiveGO();
    }
  }

}
