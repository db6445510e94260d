using UnityEngine;

// A slot of the hero's inventory: the item the hero wears there, or nothing. In the full mode (beside the shop)
// it shows the item's level and a tap opens the dialog of improving it; otherwise only the picture.
[RequireComponent(typeof(tk2dUIItem))]
public class InventoryUI : MonoBehaviour, ITweenableUserItemUI {
  const float TWEEN_BACK_TIME = 0.2f;
  const float LOCK_ANIMATION_SCALE = 1.1f;
  const float LOCK_ANIMATION_TIME = 0.2f;

  // The collider that takes the taps of the full mode.
  public BoxCollider inventory_full;

  UserItemUI item_ui;
  bool was_awaked = false;

  UserItem user_item;
  short unit_level;
  bool show_mode_full = false;
  Vector3 save_item_pos;
  Vector3 save_item_scale = Vector3.one;

  void Awake() {
    if (was_awaked) {
      return;
    }
    item_ui = GetComponentInChildren<UserItemUI>(true);
    GetComponent<tk2dUIItem>().OnClick += onClick;
    save_item_pos = transform.position;
    save_item_scale = transform.localScale;
    was_awaked = true;
  }

  public void dress(UserItem user_item, short unit_level) {
    Awake();
    this.user_item = user_item;
    this.unit_level = unit_level;
    item_ui.gameObject.SetActive(true);
    draw();
  }

  public void empty() {
    Awake();
    user_item = null;
    item_ui.gameObject.SetActive(false);
  }

  public bool isDressed() {
    return user_item != null;
  }

  public void setShowModeFull(bool is_full) {
    Awake();
    show_mode_full = is_full;
    inventory_full.enabled = is_full;
    draw();
  }

  public void disableColliders() {
    inventory_full.enabled = false;
  }

  // The sign on the item when it can be improved; with can_start_animation the slot also bounces to show it.
  public void checkAndAnimate(bool can_start_animation) {
    if (!isDressed()) {
      return;
    }

    bool can_improve = user_item.si.isImprovable && InventoryModel.canUserItemIncLevel(user_item.level, unit_level, user_item.si.maxItemLevel);
    item_ui.showSignIcon(user_item, unit_level);

    if (can_improve && can_start_animation && gameObject.activeInHierarchy) {
      StartCoroutine(TweenUI.scaleOriginalToNewAndBack(gameObject, transform.localScale.x, transform.localScale.x * LOCK_ANIMATION_SCALE,
        LOCK_ANIMATION_TIME, LOCK_ANIMATION_TIME));
    }
  }

  void draw() {
    if (!isDressed()) {
      return;
    }
    item_ui.init(user_item.shop_item_id, user_item.si.shop_idx, user_item.si.isCollecting, user_item.level, unit_level, show_mode_full);
  }

  void onClick() {
    if (!show_mode_full) {
      return;
    }
    if (!isDressed()) {
      // a slot past the hero's open ones: it can be bought
      UnitHero unit = Managers.charEditPanel().getUnit;
      if (unit != null && System.Array.IndexOf(Managers.charEditPanel().animator.inventory_animator.inventory_obj, this) >= unit.items_holder.unlockedSlots) {
        Managers.dlgManager().AddDlgSlotBuy(unit);
      }
      return;
    }

    save_item_pos = transform.position;
    save_item_scale = transform.localScale;
    if (user_item.isInvictusArmor) {
      Managers.dlgManager().AddDlgInvictusArmor();
      return;
    }
    Managers.dlgManager().AddDlgImproveWear(user_item, this);
  }

  public GameObject getGO() {
    return gameObject;
  }

  public Vector3 getSaveItemPos() {
    return save_item_pos;
  }

  public void toDefault() {
    StopAllCoroutines();
    transform.position = save_item_pos;
    transform.localScale = save_item_scale;
  }

  public void tweenBack() {
    if (!gameObject.activeInHierarchy) {
      toDefault();
      return;
    }
    StartCoroutine(TweenUI.tweenGameObjInGlobalPos(gameObject, transform.position, save_item_pos, TWEEN_BACK_TIME));
  }
}
