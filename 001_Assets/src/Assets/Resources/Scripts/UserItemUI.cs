/*
 * Extends the shop item view with a level label and a sign icon that marks whether the item can be
 * leveled up for a unit. The overriding init hides both. The overload taking unit_level shows the
 * level for improvable items when show_level allows, and sets the sign through InventoryModel. The
 * overload taking only a level shows the level for improvable items and hides the sign.
 */
using UnityEngine;

public class UserItemUI : ShopItemUI {
    protected LevelInfoUI info_level;
    protected SignIconUI sign_icon;
    /// <summary>
    /// Set from the ShopItem by the overriding init and the unit_level overload, and used as the
    /// cap when deciding the sign. The level-only overload leaves it unchanged.
    /// </summary>
    private byte max_item_level = 0;

    protected override void Awake() {
        base.Awake();
        sign_icon = GetComponentInChildren<SignIconUI>();
        info_level = GetComponentInChildren<LevelInfoUI>();
    }

    public override void init(ShopItemId shop_item_id, ShopIdx shop_idx, 
        bool is_collecting) {
            
        base.init(shop_item_id, shop_idx, is_collecting);

        ShopItem si = GlobalCache.getShopItem(shop_item_id);
        // When the ShopItem is missing, the base visuals are already set, but the level label and
        // sign are left as they were.
        if(si == null) {
            Dbg.logErr("UserItemUI.init( shop_item_id {0}, shop_idx {1} )   ShopItem not found!", shop_item_id, shop_idx);
            return;
        }

        max_item_level = si.maxItemLevel;
        info_level.gameObject.SetActive(false);
        sign_icon.initSignIcon(false);
    }

    public virtual void init(ShopItemId shop_item_id, ShopIdx shop_idx, 
        bool is_collecting, byte level, short unit_level, bool show_level = true) {
            
        base.init(shop_item_id, shop_idx, is_collecting);
        ShopItem si = GlobalCache.getShopItem(shop_item_id);
        info_level.setLevel(level); // устанавливаем уровень
        info_level.gameObject.SetActive( si.isImprovable ? show_level : false );

        max_item_level = si.maxItemLevel;
        updateSignIcon(si.isImprovable, level, unit_level);
    }

    public virtual void init(ShopItemId shop_item_id, ShopIdx shop_idx, 
        bool is_collecting, byte level) {
            
        base.init(shop_item_id, shop_idx, is_collecting);
        ShopItem si = GlobalCache.getShopItem(shop_item_id);
        info_level.setLevel(level); // устанавливаем уровень
        info_level.gameObject.SetActive(si.isImprovable);

        sign_icon.initSignIcon(false);
    }

    public void showSignIcon(byte level, short unit_level) {
        // Treats the item as improvable without checking, unlike the UserItem overload.
        updateSignIcon(true, level, unit_level);
    }

    public void showSignIcon(UserItem ui, short unit_level) {
        updateSignIcon(ui.si.isImprovable, ui.level, unit_level);
    }

    private void updateSignIcon(bool is_improvable, byte level, short unit_level) { 
        if (is_improvable) {
            if (InventoryModel.canUserItemIncLevel(level, unit_level, max_item_level)) {
                sign_icon.initSignIcon(true);
            } else {
                sign_icon.initSignIcon(false);
            }
        }
        else {
            sign_icon.initSignIcon(false);
        }
    }
}
