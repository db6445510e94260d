/*
 * Shows either a skill widget or a shop item widget in one slot, activating this object and
 * exactly one of the two children. The battle overload uses the skill widget for magic items and
 * the shop widget otherwise; the UserItem overload always uses the shop widget, passing the item's
 * level through.
 */
using UnityEngine;

public class ShopItemBattleUI : MonoBehaviour {
  SkillItemBattleUI skill_item;
  UserItemUI shop_item;

  void Awake() {
    skill_item = GetComponentInChildren<SkillItemBattleUI>();
    shop_item = GetComponentInChildren<UserItemUI>();
  }

  void setShopItemId(ShopItemId shop_item_id, ShopIdx shop_idx, bool is_collecting, byte level = 0) {
    setActiveItems(false, true);
    shop_item.init(shop_item_id, shop_idx, is_collecting, level);
  }

  void initSkillItem(UserItemForBattle usfb, BattleUnit battle_unit) {
    setActiveItems(true, false);
    skill_item.initSkillItem(usfb, battle_unit, true);
  }

  void setActiveItems(bool show_skill, bool show_shop) {
    gameObject.SetActive(true);
    skill_item.gameObject.SetActive(show_skill);
    shop_item.gameObject.SetActive(show_shop);
  }

  public void init(UserItemForBattle uifb, BattleUnit battle_unit) {
    // Only the skill widget receives the battle unit; for non-magic items it is not used.
    if (uifb.shopItem.isMagicItem) {
      initSkillItem(uifb, battle_unit);
    } else {
      setShopItemId(uifb.shopItem.shop_item_id,uifb.shopItem.shop_idx, uifb.shopItem.isCollecting, uifb.level);
    }
  }

  public void init(UserItem user_item) {
    setShopItemId(user_item.shop_item_id, user_item.si.shop_idx, user_item.si.isCollecting, user_item.level);
  }
}
