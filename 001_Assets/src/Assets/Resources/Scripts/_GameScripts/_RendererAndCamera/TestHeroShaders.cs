/*
 * Debug panel of three IMGUI buttons in column x = id*75 that swaps shaders on character
 * renderers. For each direct child, Init takes the first CharacterAnimCoef in that child's
 * hierarchy. It then collects the SkinnedMeshRenderers and MeshRenderers beneath that component's
 * object. Children without the component are skipped. Original and CritX8 assign the matching
 * shader to both lists and do nothing until Init has filled them.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestHeroShaders : MonoBehaviour {

  public int id;
  public Shader shader_original;
  public Shader shader_critx8;
  List<SkinnedMeshRenderer> smr = new List<SkinnedMeshRenderer>();
  List<Renderer> mr = new List<Renderer>();

  void Init() {
    for (int i = 0; i < transform.childCount; i++) {
      // GetComponentInChildren also checks the child itself and returns at most one component, so
      // only one character is taken per child.
      CharacterAnimCoef cac = transform.GetChild(i).GetComponentInChildren<CharacterAnimCoef>();
      if (cac != null) {
        GameObject child = cac.gameObject;
        SkinnedMeshRenderer[] smrs = child.GetComponentsInChildren<SkinnedMeshRenderer>();
        MeshRenderer[] mrs = child.GetComponentsInChildren<MeshRenderer>();
        for (int j = 0; j < smrs.Length; j++) {
          smr.Add(smrs[j]);
        }
        for (int j = 0; j < mrs.Length; j++) {
          mr.Add(mrs[j]);
        }
      }
    }
  }

  void setOriginal() {
    foreach (Renderer r in mr) {
      r.material.shader = shader_original;
    }
    foreach (SkinnedMeshRenderer r in smr) {
      r.material.shader = shader_original;
    }
  }

  void setCritX8() {
    foreach (Renderer r in mr) {
      r.material.shader = shader_critx8;
    }
    foreach (SkinnedMeshRenderer r in smr) {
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
