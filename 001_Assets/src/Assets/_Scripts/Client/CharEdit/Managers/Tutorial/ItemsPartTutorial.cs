using UnityEngine;

// The tutorial of the inventory tab: buy an item, or improve one, with the finger on it.
public class ItemsPartTutorial : TutorialBase
{
    bool                                 is_show_helper_items = false;
    ShopItemId                           shop_item_id;

    protected override void OnDisable()
    {
        base.OnDisable();

        showHelperItems = false;
    }

    public void taskBuyItems(ShopItemId shop_item_id)
    {
        this.shop_item_id = shop_item_id;
        ClientEventManagerShop.onShopItemBought += shopItemBought;
    }

    void shopItemBought(ShopItemId shop_item_id, BarrackItemId barrack_item_id)
    {
        if (shop_item_id != this.shop_item_id)
            return;

        ClientEventManagerShop.onShopItemBought -= shopItemBought;

        Managers.tutorialManager().blockTutorialPanel();
    }

    public void taskImproveItems(ShopItemId shop_item_id)
    {
        this.shop_item_id = shop_item_id;
        ClientEventManagerInventory.onUserItemLevel += userItemLevel;
    }

    void userItemLevel(byte level)
    {
        ClientEventManagerInventory.onUserItemLevel -= userItemLevel;

        Managers.tutorialManager().blockTutorialPanel();
    }

    // The finger on the item of the task: in the chest, else in the shop.
    public void tutorialItems()
    {
        if (!showHelperItems)
            showHelperItems = true;

        if (!initializeDelay(tutorialItems))
            return;

        ShopChestCharEdit chest_chop = Managers.charEditPanel().chest_chop;
        ShopChestUI shop_chest = chest_chop.getShopChestFromChest(shop_item_id) ?? chest_chop.getShopChestFromShop(shop_item_id);
        if (shop_chest == null)
            return;

        addHelperFinger(string.Empty, shop_chest.transform, null, TutorialPanel.SIZE_SQUARE_100, false);
    }

    public bool showHelperItems
    {
        get
        {
            return is_show_helper_items;
        }

        set
        {
            is_show_helper_items = value;

            if (is_show_helper_items)
            {
                finger_id = FingerId.HELP_HERO_INFO;
                return;
            }

            completeTask();
        }
    }

    protected override void dlgOpen(DlgBase dlg_base)
    {
        base.dlgOpen(dlg_base);

        addHelperCloseDlg(dlg_base);
    }

    protected override void dlgClose(DlgBase dlg_base)
    {
        base.dlgClose(dlg_base);

        if (showHelperItems)
            tutorialItems();
    }
}
