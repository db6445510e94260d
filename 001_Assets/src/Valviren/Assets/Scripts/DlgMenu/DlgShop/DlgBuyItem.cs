/*
 * Shows one shop item with its description, VIP limit and buy button, and lets the player step
 * through the current shop tab. init stores the item, takes the target hero from the character
 * panel and rebuilds the tab's item list. Next and previous wrap around that list. They either
 * re-init this dialog or, when the neighbouring item differs in being complex, close it and open
 * the other dialog kind. Buying plays the chest animation and closes the dialog, and money and VIP
 * events rerun init with the stored arguments.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgBuyItem : DlgBase
{
    /// <summary>
    /// Protected so the crafting dialog can adjust the chest and pass the hero to its requirement
    /// widgets.
    /// </summary>
    protected ShopChestUI buy_shop_chest;
    protected UnitHero unit_hero;

    private ShopItem shop_item = null;
    /// <summary>
    /// Chest cell the dialog was opened from. It is null after navigation, which skips every later
    /// chest reset and tween-back.
    /// </summary>
    private ShopChestUI shop_chest = null;
    private List<ShopItem> shop_item_list;
    private tk2dTextMesh tm_vip_limit;
    private GameObject go_vip_sign;
    /// <summary>
    /// Whether the purchase goes onto the hero. When false, the source chest is reset on navigation
    /// and purchase and tweened back on close.
    /// </summary>
    private bool buy_to_unit;

    protected override void Awake() 
    {
        buy_shop_chest = GetComponentInChildren<ShopChestUI>();

        tm_vip_limit = transform.Find("ContentDlg/TextVip").
            GetComponent<tk2dTextMesh>();

        go_vip_sign = transform.Find("ContentDlg/HaveVipSignFon").
            gameObject;

        transform.Find("ContentDlg/CharacterClassIdUIItem").
            GetComponent<tk2dUIItem>().
            OnDownUIItem += onCharacterClassIdDown;

        btn_ok.action_click += onBuy;
        // Pressing OK while it is disabled explains the blocking reason through showBuyItemError.
        btn_ok.action_down += onDownBuy;
        btn_cancel.action_click += onBtnCancelClick;

        base.Awake();
    }

    public virtual void init(ShopItem shop_item, bool buy_to_unit, ShopChestUI shop_chest)
    {
        this.shop_item = shop_item;
        this.buy_to_unit = buy_to_unit;
        this.shop_chest = shop_chest;

        unit_hero = Managers.charEditPanel().getUnit;

        byte vip_has_limit = ShopModel.needVip(shop_item);
        // The VIP text shows only when the hero meets the level requirement but lacks the VIP
        // level the item needs. A level shortfall hides it.
        if (unit_hero.level.level >= shop_item.req_level &&
            !GlobalCache.p_viewer.vip_info.hasVipLevel(vip_has_limit))
        {
            tm_vip_limit.gameObject.SetActive(true);
            tm_vip_limit.scaledOneLineText(string.Format(DialogsS.DLG_BUY_ITEM_VIP_LIMIT,
                CommonUIFuncs.vipLevel(vip_has_limit)));

            go_vip_sign.SetActive(GlobalCache.p_viewer.vip_info.hasVipLevel(vip_has_limit) ? true : false);
        }
        else
        {
            tm_vip_limit.gameObject.SetActive(false);
            go_vip_sign.SetActive(false);
        }

        // The tab list is rebuilt on every init, including money and VIP refreshes, so navigation
        // always uses the latest list.
        createShopListForCurShopTab();

        buy_shop_chest.setShopItem(shop_item);

        // Title and description come from the skill strings, using the item's first magic value
        // and its duration.
        InfoStrings info = SkillStrings.getBattleSkillInfo(shop_item.shop_item_id,
                                                           shop_item.magicValue(1),
                                                           shop_item.magicDuration);
        setTitle(info.name);
        txt_subtitle.scaledManyLineText(info.descr, getDescrHeight());

        // The button shows only whether buying is possible; the reason is given on press.
        btn_ok.setInteractive(ShopModel.canBuyItem(shop_item, unit_hero, false));

        // Cancel is shown only when another item requires this one, and it opens the list of those
        // items.
        btn_cancel.gameObject.SetActive(ShopModel.isShopItemReqForOtherOne(shop_item.shop_item_id));

        ui_color_group.setGroupAlpha(0.28f, 0.7f, 0f);
    }

    protected virtual float getDescrHeight()
    {
        return 140f;
    }

    private List<ShopItem> createShopListForCurShopTab()
    {
        ShopIdx shop_idx = Managers.charEditPanel().animator.curActiveShopIdx;
        shop_item_list = GlobalCache.getItemsListForShop(shop_idx, unit_hero);
        return shop_item_list;
    }

    public void showNextShopItem()
    {
        // Resets the source chest before leaving, because the next item is opened without a chest.
        if (shop_chest && !buy_to_unit)
        {
            shop_chest.toDefault();
        }

        int temp_index =
        shop_item_list.FindIndex(x => x.shop_item_id == shop_item.shop_item_id);

        // Wraps forward: in a list of 5 at index 4 the next index is 0. An item missing from the
        // list gives -1, so next opens index 0.
        ++temp_index;
        if (temp_index >= shop_item_list.Count)
        {
            temp_index = 0;
        }

        openNewShopItem(temp_index);
    }

    public void showPrevShopItem()
    {
        if (shop_chest && !buy_to_unit)
        {
            shop_chest.toDefault();
        }

        int temp_index =
        shop_item_list.FindIndex(x => x.shop_item_id == shop_item.shop_item_id);

        // Wraps backward: index 0 becomes -1 and then Count - 1. A missing item (-1) becomes -2
        // and also wraps to the last item.
        --temp_index;

        if (temp_index < 0)
        {
            temp_index = shop_item_list.Count - 1;
        }

        openNewShopItem(temp_index);
    }

    private void openNewShopItem(int idx)
    {
        ShopItem temp_shop_item = shop_item_list[idx];

        // An item of the same kind reuses this instance. Otherwise this dialog closes and the
        // manager opens the craft dialog for complex items or the buy dialog for the rest.
        if (shop_item.isComplex == temp_shop_item.isComplex)             {
            init(shop_item_list[idx], buy_to_unit, null);
        }
        else             {
            closeDlg();
            if (temp_shop_item.isComplex)
            {
                Managers.dlgManager().
                          AddDlgCraftItem(temp_shop_item, buy_to_unit, null);
            }
            else
            {
                Managers.dlgManager().
                          AddDlgBuyItem(temp_shop_item, buy_to_unit, null);
            }
        }
    }

    private void onDownBuy()
    {
        showBuyItemError(shop_item, unit_hero, btn_ok.uiItem);
    }

    private void onBuy()
    {
        // A hero that already holds a consumable cannot take another, so the tooltip is shown and
        // the purchase is sent off the hero instead.
        if (shop_item.oneTimeUse && unit_hero.items_holder.hasConsumableItem)
        {
            Managers.tipManager().AddTooltipMessage(CharEditS.SINGLE_CONSUMABLE_ITEM);
            buy_to_unit = false;
        }

        if (!buy_to_unit && shop_chest)
        {
            shop_chest.toDefault();
        }

        Managers.charEditPanel().chest_chop.buyWithAnimation(CharEditAnimateConst.instance.animate_time_buy_item, shop_item, buy_to_unit);

        // Calls the base close directly, so the override's tweenBack is skipped; the chest was
        // already reset above when needed.
        base.closeDlg();
    }

    private void onBtnCancelClick()
    {
        Managers.dlgManager().addDlgReqItemForCraftItems(shop_item);
    }

    public override void closeDlg()
    {
        if (!buy_to_unit && shop_chest)
        {
            shop_chest.tweenBack();
        }

        base.closeDlg();
    }

    /// <summary>
    /// Only the first failing check is reported, in this order: level, gold, crystal, required
    /// items, VIP level, then class. The VIP dialog uses the level returned through the out
    /// argument.
    /// </summary>
    protected void showBuyItemError(ShopItem shop_item, UnitHero unit_hero, tk2dUIItem uiItem)
    {
        byte vip_level = 0;
        ShopOperationStatus status = 
            ShopModel.getBuyItemStatus(shop_item, unit_hero, out vip_level, false);

        if (ShopModel.hasStatus(status, ShopOperationStatus.NOT_LEVEL))
        {
            Managers.dlgManager().
                      AddDlgNeedLevel(shop_item.req_level, unit_hero.level.level, true);
        }
        else if (ShopModel.hasStatus(status, ShopOperationStatus.NOT_GOLD))
        {
            Managers.dlgManager().AddDlgNeedMoney(shop_item.gold_cost, 0, true);
        }
        else if (ShopModel.hasStatus(status, ShopOperationStatus.NOT_CRYSTAL))
        {
            Managers.dlgManager().AddDlgNeedMoney(0, shop_item.crystal_cost, true);
        }
        else if (ShopModel.hasStatus(status, ShopOperationStatus.NOT_REQ_ITEMS))
        {
            Managers.tipManager().AddTooltipInfo(DialogsS.DLG_CRAFT_NOT_REQ_ITEMS, uiItem);
        }
        else if (ShopModel.hasStatus(status, ShopOperationStatus.NOT_VIP_LEVEL))
        {
            Managers.dlgManager().AddDlgNeedVip(vip_level,
                string.Format(CharEditS.TOOLTIP_LACKS_VIP_LEVEL2, vip_level),
                DlgNeedMoney.VipDlgId.DEFAULT);
        }
        else if (!ShopModel.canHasShopItemByClass(shop_item,
                                                  Managers.charEditPanel().getUnit.barrackItem))
        {
            Managers.tipManager().
                AddTooltipInfo(string.Format(DialogsS.DLG_CRAFT_NOT_REQ_CLASS,
                                            HeroStrings.
                                                   getCharacterClassName(shop_item.
                                                                             specially_for_class_id)),
                                            uiItem);
        }
    }

    private void onCharacterClassIdDown(tk2dUIItem uiitem)
    {
        // The tooltip appears only for items restricted to a character class.
        if (CharacterClassIdExpander.hasClass(shop_item.specially_for_class_id))
        {
            string text = 
                string.Format(DialogsS.DLG_BUY_ITEM_NEED_CC,
                HeroStrings.getCharacterClassName(shop_item.specially_for_class_id));

            Managers.tipManager().AddTooltipInfo(text, uiitem);
        }
    }

    private void OnEnable()
    {
        ClientEventManagerMain.onViewerMoney += onMoney;
        ClientEventManagerMain.onVip += onVip;
    }

    private void OnDisable()
    {
        // Clears the color group alpha that init raises.
        ui_color_group.setGroupAlpha(0f, 0f, 0f);

        ClientEventManagerMain.onViewerMoney -= onMoney;
        ClientEventManagerMain.onVip -= onVip;
    }

    private void onVip()
    {
        // Both refreshes rerun init with the stored arguments, so init must have run before these
        // events fire.
        init(shop_item, buy_to_unit, shop_chest);
    }

    private void onMoney(MoneyInfo money)
    {
        init(shop_item, buy_to_unit, shop_chest);
    }

    protected override void onChangeLanguage()
    {
        btn_ok.setName(BaseS.BUY);
    }
}
