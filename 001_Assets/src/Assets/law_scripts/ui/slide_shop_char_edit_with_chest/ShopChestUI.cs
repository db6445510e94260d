using UnityEngine;

// A thing in the shop of the hero screen: a shop item for sale (with its price) or a user item in the chest.
// A tap opens the dialog of buying (crafting) it or of improving it; the dialog puts it back when it closes.
[RequireComponent(typeof(tk2dUIItem))]
public class ShopChestUI : MonoBehaviour, ITweenableUserItemUI {
  const float TWEEN_BACK_TIME = 0.2f;

  public bool is_can_open_dlg = true;

  UserItemUI item_ui;
  MoneyPriceUI price_ui;
  BoxCollider box_collider;
  bool was_awaked = false;

  ShopItem shop_item;
  UserItem user_item;
  bool show_level_always = false;
  bool show_price = true;
  Vector3 save_item_pos;
  Vector3 save_item_scale = Vector3.one;

  void Awake() {
    if (was_awaked) {
      return;
    }
    item_ui = GetComponentInChildren<UserItemUI>(true);
    price_ui = GetComponentInChildren<MoneyPriceUI>(true);
    box_collider = GetComponent<BoxCollider>();
    GetComponent<tk2dUIItem>().OnClick += onClick;
    save_item_pos = transform.position;
    save_item_scale = transform.localScale;
    was_awaked = true;
  }

  public bool isShopItem {
    get { return shop_item != null; }
  }

  public ShopItem shopItem {
    get { return shop_item; }
  }

  public UserItem userItem {
    get { return user_item; }
  }

  public void setShopItem(ShopItem si) {
    shop_item = si;
    user_item = null;
    refreshChest();
  }

  public void setUserItem(UserItem ui) {
    user_item = ui;
    shop_item = null;
    refreshChest();
  }

  public void showLevelAlways(bool show_level_always) {
    this.show_level_always = show_level_always;
  }

  public void turnOffPrice() {
    Awake();
    show_price = false;
    price_ui.gameObject.SetActive(false);
  }

  public void setColliderActive(bool is_active) {
    Awake();
    box_collider.enabled = is_active;
  }

  // Draws the thing again: the price shows whether the hero can buy it now.
  public void refreshChest() {
    Awake();
    UnitHero unit = Managers.charEditPanel().getUnit;
    short unit_level = unit != null ? unit.level.level : (short)0;

    if (isShopItem) {
      item_ui.init(shop_item.shop_item_id, shop_item.shop_idx, shop_item.isCollecting, 1, unit_level, show_level_always);
      price_ui.gameObject.SetActive(show_price);
      if (show_price) {
        bool can_buy = ShopModel.canBuyItem(shop_item, unit);
        if (shop_item.typedPrice.money_type == MoneyType.CRYSTAL) {
          price_ui.initCrystal(shop_item.typedPrice.cost, can_buy);
        } else {
          price_ui.initGold(shop_item.typedPrice.cost, can_buy);
        }
      }
    } else if (user_item != null) {
      item_ui.init(user_item.shop_item_id, user_item.si.shop_idx, user_item.si.isCollecting, user_item.level, unit_level);
      price_ui.gameObject.SetActive(false);
    }
  }

  void onClick() {
    if (!is_can_open_dlg) {
      return;
    }

    save_item_pos = transform.position;
    save_item_scale = transform.localScale;

    if (isShopItem) {
      if (shop_item.isComplex) {
        Managers.dlgManager().AddDlgCraftItem(shop_item, false, this);
      } else {
        Managers.dlgManager().AddDlgBuyItem(shop_item, false, this);
      }
    } else if (user_item != null && user_item.isInvictusArmor) {
      Managers.dlgManager().AddDlgInvictusArmor();
    } else if (user_item != null) {
      Managers.dlgManager().AddDlgImproveWear(user_item, this);
    }
  }

  public GameObject getGO() {
    return gameObject;
  }

  public Vector3 getSaveItemPos() {
    return save_item_pos;
  }

  // Back at its place at once.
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
