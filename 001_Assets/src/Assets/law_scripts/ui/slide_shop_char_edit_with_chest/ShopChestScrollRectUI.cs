using UnityEngine;

// The scroll area of a shop tab. A finger that moves along the scroll scrolls it; one that moves across it
// takes the thing under the finger out of the shop (DragShopChestItemUI), and the scroll stops meanwhile.
[RequireComponent(typeof(tk2dUIScrollableArea))]
public class ShopChestScrollRectUI : MonoBehaviour {
  // How far the finger goes before the move counts.
  static public float SHIFT_D = 8f;

  tk2dUIScrollableArea scroll_script;

  void Awake() {
    scroll_script = GetComponent<tk2dUIScrollableArea>();
    SHIFT_D = Mathf.Max(8, Screen.dpi / 10);
  }

  // Whether the finger, down at down_pos and now at cur_pos (screen), moves across the scroll.
  public bool isMoveAcross(Vector3 down_pos, Vector3 cur_pos) {
    float d_x = Mathf.Abs(cur_pos.x - down_pos.x);
    float d_y = Mathf.Abs(cur_pos.y - down_pos.y);
    return scroll_script.scrollAxes == tk2dUIScrollableArea.Axes.YAxis ? d_x > d_y : d_y > d_x;
  }

  public void setScrollActive(bool is_active) {
    scroll_script.enabled = is_active;
  }
}
