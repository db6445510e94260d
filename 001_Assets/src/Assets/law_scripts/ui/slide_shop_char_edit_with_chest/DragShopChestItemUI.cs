using UnityEngine;

// Taking a thing out of the shop with the finger: moved across the scroll, the thing follows the finger;
// let go far enough from its place, it goes to the hero (bought for him, or moved from the chest), else back.
[RequireComponent(typeof(tk2dUIItem))]
public class DragShopChestItemUI : MonoBehaviour {
  // How far (in the UI's units) the thing must be taken to go to the hero.
  const float DROP_DISTANCE = 100f;

  public ShopChestScrollRectUI scroll_rect_script;

  ShopChestUI shop_chest;
  Vector3 down_pos;
  Vector3 start_pos;
  bool is_down = false;
  bool is_drag = false;

  void Awake() {
    shop_chest = GetComponent<ShopChestUI>();
    GetComponent<tk2dUIItem>().OnDown += onDown;
  }

  void onDown() {
    is_down = true;
    is_drag = false;
    down_pos = MyInput.getPosition();
  }

  void Update() {
    if (!is_down) {
      return;
    }

    if (!MyInput.isDown()) {
      is_down = false;
      if (is_drag) {
        drop();
      }
      return;
    }

    Vector3 cur_pos = MyInput.getPosition();
    if (!is_drag) {
      if (Vector3.Distance(cur_pos, down_pos) <= ShopChestScrollRectUI.SHIFT_D) {
        return;
      }
      if (!scroll_rect_script.isMoveAcross(down_pos, cur_pos)) {
        is_down = false;
        return;
      }
      is_drag = true;
      start_pos = transform.position;
      scroll_rect_script.setScrollActive(false);
    }

    Camera ui_camera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
    Vector3 finger_shift = ui_camera.ScreenToWorldPoint(cur_pos) - ui_camera.ScreenToWorldPoint(down_pos);
    transform.position = new Vector3(start_pos.x + finger_shift.x, start_pos.y + finger_shift.y, start_pos.z);
  }

  void drop() {
    scroll_rect_script.setScrollActive(true);

    bool to_hero = Vector2.Distance(transform.position, start_pos) >= DROP_DISTANCE;
    transform.position = start_pos;
    if (!to_hero) {
      return;
    }

    if (shop_chest.isShopItem) {
      Managers.dlgManager().AddDlgBuyItem(shop_chest.shopItem, true, shop_chest);
    } else {
      Managers.charEditPanel().chest_chop.moveToInventoryWithAnimation(
        CharEditAnimateConst.instance.animate_time_move_item_to_inventory_chest, shop_chest.userItem, shop_chest);
    }
  }
}
