/*
 * Turns the buy dialog into a crafting dialog for items made from other items. After the base
 * setup it turns off the chest price and fills up to three recipe requirement widgets from the
 * item's requirement list. It shows the typed price in a separate cost widget. Navigation, VIP and
 * money handling stay with the base dialog; only the description height and the labels change.
 */
using System.Collections.Generic;

public class DLGCraftItem : DlgBuyItem
{
    private ComplexShopItemReqUI[] complex_item_reqs;
    private CostItemUI cost_item;
    private tk2dTextMesh conditions_text;

    protected override void Awake() {
        // The true argument also collects inactive children, so hidden recipe and cost widgets are
        // found.
        cost_item = GetComponentInChildren<CostItemUI>(true);
        complex_item_reqs = GetComponentsInChildren<ComplexShopItemReqUI>(true);
        conditions_text = transform.Find("ContentDlg/Content/NeedItemContent/Title05/TextTitle").GetComponent<tk2dTextMesh>();
        
        base.Awake();

        // Runs after base.Awake, because base.Awake is where buy_shop_chest is assigned.
        buy_shop_chest.showLevelAlways(true);
    }

    public override void init(ShopItem shop_item, bool buy_to_unit, ShopChestUI shop_chest)
    {
        base.init(shop_item, buy_to_unit, shop_chest);

        // The price is turned off after the base init has put the item on the chest; the cost
        // widget shows the price instead.
        buy_shop_chest.turnOffPrice();
        updateConditions(shop_item);
    }

    /// <summary>
    /// Leaves more room for the description than the buy dialog's 140.
    /// </summary>
    protected override float getDescrHeight()
    {
        return 160f;
    }

    /// <summary>
    /// Fills requirement slots 0, 1 and 2 in turn. Both the item's requirement list and
    /// complex_item_reqs need at least three entries, or the indexing throws.
    /// </summary>
    private void updateConditions(ShopItem shop_item)
    {
        int complex_item_reqs_i = -1; // кол-во шмоток в рецепте
        
        if(updateItemConditions(0, shop_item, unit_hero))
            complex_item_reqs_i++;
        
        if(updateItemConditions(1, shop_item, unit_hero))
            complex_item_reqs_i++;
        
        if(updateItemConditions(2, shop_item, unit_hero))
            complex_item_reqs_i++;
        
        complex_item_reqs_i++;
        cost_item.init(shop_item.typedPrice);
    }

    private bool updateItemConditions(int item_idx, ShopItem shop_item, UnitHero unit_hero)
    {
        ComplexShopItemReq complex_shop_item_req = shop_item.reqs.getReqsAsList()[item_idx];
        ComplexShopItemReqUI complex_item_req_ui = complex_item_reqs[item_idx];
        return complex_item_req_ui.init(complex_shop_item_req, unit_hero);
    }

    private List<ShopItem> getComplexShopListForCurShopTab()
    {
        ShopIdx shop_idx = Managers.charEditPanel().animator.curActiveShopIdx;
        List<ShopItem> list = GlobalCache.getItemsListForShop(shop_idx, unit_hero);
        list.RemoveAll(x => !x.isComplex); 
        return list;
    }

    protected override void onChangeLanguage()
    {
        conditions_text.text = DialogsS.DLG_CRAFT_CONDITIONS;
        btn_ok.setName(CharEditS.COLLECT);
    }
}
