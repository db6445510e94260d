/*
 * Builds the tooltip text for a shop chest slot when it is clicked, and passes it to the tip
 * manager along with this object's tk2dUIItem. A user item shows only its name. A shop item shows
 * its name alone if the current unit can buy it. Otherwise it shows a formatted message that adds
 * the first reason the purchase fails. Both sibling components are fetched lazily and cached.
 */
using UnityEngine;

public class ShopChestTooltipUI : MonoBehaviour {

    private ShopChestUI _shop_chest = null;
    private tk2dUIItem _ui_item = null;

    /// <summary>
    /// Unity's overloaded bool test treats a destroyed component as missing, so the getter fetches
    /// it again instead of returning a stale reference.
    /// </summary>
    private ShopChestUI shop_chest {
        get {
            if (!_shop_chest)
                _shop_chest = GetComponent<ShopChestUI>();
            return _shop_chest;
        }
    }

    private tk2dUIItem ui_item {
        get {
            if (!_ui_item)
                _ui_item = GetComponent<tk2dUIItem>();
            return _ui_item;
        }
    }

    void OnMouseDown() {
        Managers.tipManager().AddTooltipInfoScrollable(getDescrShopChest(), ui_item);
    }

    //--------------------------------------
    private string getDescrShopChest() {
        if (shop_chest.isShopItem)
            return getDescrShopItem();
        return getDescrUserItem();
    }

    //--------------------------------------
    private string getDescrShopItem() {
        var shop_item = shop_chest.shopItem;
        var item_id = shop_item.shop_item_id;
        var item_info = ShopRuneInfoStrings.getShopItemInfo(item_id);
        var name = item_info.name; // Название шмоты

        var unit = Managers.charEditPanel().getUnit;
		if (ShopModel.canBuyItem(shop_item, unit))
            return name;

        string reason = getReasonCannotBuy( shop_item );

        return string.Format(CharEditS.TOOLTIP_SHOP_ITEM, name, reason);
    }

    // код из ShopChestInfoUI.setConditionsList()
    private string getReasonCannotBuy( ShopItem si) {
        // Filled by getBuyItemStatus and read only for the VIP message, where it supplies the
        // required VIP level.
        byte dbg_req_vip = 0;
        var got_i = ShopModel.getBuyItemStatus(si, Managers.charEditPanel().getUnit, out dbg_req_vip);
        var viewer_user = GlobalCache.p_viewer;

        if (ShopModel.hasStatus(got_i, ShopOperationStatus.NOT_LEVEL))
            return string.Format(CharEditS.TOOLTIP_LACKS_LVL, Managers.charEditPanel().getUnit.level.level, si.req_level);

        if (ShopModel.hasStatus(got_i, ShopOperationStatus.NOT_GOLD))
            return string.Format(CharEditS.TOOLTIP_LACKS_GOLD, viewer_user.money.gold_money, si.totalCost);

        if (ShopModel.hasStatus(got_i, ShopOperationStatus.NOT_CRYSTAL))
            return string.Format(CharEditS.TOOLTIP_LACKS_CRYSTAL, viewer_user.money.crystal_money, si.crystal_cost);

        if (ShopModel.hasStatus(got_i, ShopOperationStatus.NOT_REQ_ITEMS))
            return CharEditS.TOOLTIP_LACKS_REQ_ITEMS;
            
        if (ShopModel.hasStatus(got_i, ShopOperationStatus.NOT_VIP_LEVEL))
            return string.Format(CharEditS.TOOLTIP_LACKS_VIP_LEVEL1 + CharEditS.TOOLTIP_LACKS_VIP_LEVEL2, dbg_req_vip);

        return string.Empty;
    }

    //------------------------------------
    private string getDescrUserItem() {
        var user_item = shop_chest.userItem;
        var si = user_item.si;
        var item_id = si.shop_item_id;
        var item_info = ShopRuneInfoStrings.getShopItemInfo(item_id);
        var name = item_info.name; //   Название шмоты

        return name;
    }
}
