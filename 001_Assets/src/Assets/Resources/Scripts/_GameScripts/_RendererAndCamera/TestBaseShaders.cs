/*
 * Debug panel of three IMGUI buttons in column x = id*75. Init collects every MeshRenderer under
 * the direct children, and the other two buttons swap those renderers' shader between the two
 * assigned shaders. Original and CritX8 change nothing until Init has run. Each further Init adds
 * the same renderers to the list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestBaseShaders : MonoBehaviour {

  public int id;
  public Shader shader_original;
  public Shader shader_critx8;
  List<Renderer> mr = new List<Renderer>();

  void Init() {
    for (int i = 0; i < transform.childCount; i++) {
      GameObject child = transform.GetChild(i).gameObject;
      if (child != null) {
        MeshRenderer[] mrs = child.GetComponentsInChildren<MeshRenderer>();
        for (int j = 0; j < mrs.Length; j++) {
          // Each renderer is tagged Static before the StaticBatchingHelper component is added at
          // the end of Init.
          mrs[j].tag = "Static";
          mr.Add(mrs[j]);
        }
      }
    }
    this.gameObject.AddComponent<StaticBatchingHelper>();
  }

  void setOriginal() {
    foreach (Renderer r in mr) {
      // Reading .material gives each renderer its own material instance, so the shared material
      // asset is left unchanged.
      r.material.shader = shader_original;
    }
  }

  void setCritX8() {
    foreach (Renderer r in mr) {
      r.material.shader = shader_critx8;
    }
  }

  void OnGUI() {
    if (GUI.Button(new Rect(id * 75, 75, 75, 75), "Init")) {
      Init();
    }
    if (GUI.Button(new Rect(id * 75, 150, 75, 75), "Original")) {
      setOriginal();
    }
    if (GUI.Button(new Rect(id * 75, 225, 75, 75), "CritX8")) {
      setCritX8();
    }
  }

}
