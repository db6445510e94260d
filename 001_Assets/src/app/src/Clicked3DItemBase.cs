/*
 * Tappable 3D object in the main menu. Awake attaches an EmulationColliderUI to every child
 * BoxCollider and collects the child materials that expose _Ambient_power. A press sets that
 * property to 1 and scales the object up by 1.1, and a release restores both. Update cancels the
 * press once the pointer drifts more than MIN_LAST_TAP_DISTANCE_IN_MAINMENU pixels, so drags are
 * not taken as taps. Taps are ignored while blocked by the camera event or by hidden captions.
 */
using System.Collections.Generic;
using UnityEngine;

public class Clicked3DItemBase : MonoBehaviour {
  public static float MIN_LAST_TAP_DISTANCE_IN_MAINMENU = 50;
  private const string SHADER_PROPERTY = "_Ambient_power";
  private bool was_pressed;
  protected bool is_blocked_tap;
  List<Material> item_mat = new List<Material>();
  float ambient_power_def = 1;
  Vector3 scale_normal = Vector3.one;
  Vector3 scale_down = Vector3.one;
  Vector3 tap_position = Vector3.zero;
  public bool need_scale = true;

  protected virtual void Awake() {
    BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>();
    foreach (BoxCollider collider in colliders) {
      collider.gameObject.AddComponent<EmulationColliderUI>().initCollider(this);
    }
    scale_normal = transform.localScale;
    // The pressed scale is 10% larger; for example, a scale of 2 becomes 2.2.
    scale_down = scale_normal * 1.1f;
    findMaterials();

    SkyViewEventManager.setBlockTapCamera += setBlockTap;
  }

  private void findMaterials() {
    MeshRenderer[] emulations = GetComponentsInChildren<MeshRenderer>();
    foreach (MeshRenderer emul in emulations) {
      Material[] mats = emul.sharedMaterials;
      foreach (Material mat in mats) {
        // Each shared material is collected once. The restore value comes from the last such
        // material found, so all of them are reset to that one value.
        if (!item_mat.Contains(mat)) if (mat.HasProperty(SHADER_PROPERTY)) {
            item_mat.Add(mat);
            ambient_power_def = mat.GetFloat(SHADER_PROPERTY);
          }
      }
    }
  }

  public virtual void onColliderDown() {
    if (is_blocked_tap)
      return;
    was_pressed = true;
    tap_position = Input.mousePosition;

    for (int i = 0; i < item_mat.Count; i++) {
      item_mat[i].SetFloat(SHADER_PROPERTY, 1);
    }

    if (need_scale) {
      transform.localScale = scale_down;
    }
  }

  public virtual void onColliderUp() {
    was_pressed = false;

    for (int i = 0; i < item_mat.Count; i++) {
      item_mat[i].SetFloat(SHADER_PROPERTY, ambient_power_def);
    }

    if (need_scale) {
      transform.localScale = scale_normal;
    }
  }

  public virtual void onColliderClick() {
    onColliderUp();
    Managers.audioManager().playUI(SoundUIId.CLICK_01);
  }

  public void setBlockTap(bool blocked) {
    is_blocked_tap = blocked;
  }

  public void onCaptionsEnable(bool enable) {
    // Hiding captions blocks taps, but showing them does not lift a block already set; that stays
    // until setBlockTap clears it.
    is_blocked_tap = !enable || is_blocked_tap;
  }

  public bool wasPressed {
    get { return was_pressed; }
  }

  public Transform getColliderTransform {
    // Searches the children on every read.
    get { return GetComponentInChildren<BoxCollider>().transform; }
  }

  void Update() {
    // For example, pressing at (0,0) and moving to (40,40) is about 56.6, which is over 50, so the
    // press is released without a click.
    if (was_pressed && Vector3.Distance(Input.mousePosition, tap_position) > MIN_LAST_TAP_DISTANCE_IN_MAINMENU) {
      onColliderUp();
    }
  }
}
