/*
 * Shows details of one magic item the viewer owns, opened either from the shop chest view or from
 * a hero's inventory view, and lets the player send it to the other place, open the improve
 * dialog, reassign its owner or list items that need it. Each public init overload records the
 * source view in i_tweenable_user_item_ui, switches on the matching panel and move button, then
 * calls the shared private init. Every exit path first returns that view's item to its default
 * state with toDefault or tweenBack, and the change-owner flag keeps closeDlg from tweening it
 * back a second time.
 */
using UnityEngine;

public class DlgImproveWear : DlgBase
{
    public ButtonScript btn_to_chest;
    public ButtonScript btn_to_hero;
    private ButtonScript btn_change_owner;
    
    private ShopChestUI dlg_shop_chest = null;
    private InventoryUI dlg_inventory_ui = null;

    private ITweenableUserItemUI i_tweenable_user_item_ui = null;
    private UserItem user_item = null;
    private bool was_dlg_change_owner_opened = false;

    /// <summary>
    /// Finds the child panels and wires every button handler once; the OK button shows a tooltip
    /// when pressed down and opens the improve dialog when clicked.
    /// </summary>
    protected override void Awake()
    {
        dlg_shop_chest = GetComponentInChildren<ShopChestUI>(true);
        dlg_inventory_ui = GetComponentInChildren<InventoryUI>(true);

        btn_change_owner =
            transform.Find("ContentDlg/ButtonShowChangeOwner").GetComponent<ButtonScript>();

        dlg_inventory_ui.setShowModeFull(true);
        dlg_inventory_ui.inventory_full.enabled = false;

        btn_change_owner.action_click += onClickChangeOwnerBtn;
        btn_cancel.action_click += onShowCraftItems;
        btn_ok.onDownUIItem += onShowMagicItemTooltip;
        btn_ok.action_click += onMoveToDlgImprove;

        btn_to_chest.action_click += onClickChest;
        btn_to_hero.action_click += onClickHero;

        base.Awake();
    }

    /// <summary>
    /// Opened from the shop chest: shows the chest panel holding the item and offers only the
    /// move-to-hero button.
    /// </summary>
    public void init(UserItem user_item, ShopChestUI shop_chest)
    {
        i_tweenable_user_item_ui = shop_chest;

        ui_color_group.setGroupAlpha(0, 0, 0);

        dlg_inventory_ui.gameObject.SetActive(false);
        dlg_shop_chest.gameObject.SetActive(true);
        dlg_shop_chest.setUserItem(user_item);
        

        btn_to_chest.gameObject.SetActive(false);
        btn_to_hero.gameObject.SetActive(true);

        init(user_item);
    }

    /// <summary>
    /// Opened from a hero's inventory: dresses the inventory panel with the item at the current
    /// hero's level, or at level 0 when the edit panel has no hero, and offers only the
    /// move-to-chest button.
    /// </summary>
    public void init(UserItem user_item, InventoryUI inventory_ui)
    {
        i_tweenable_user_item_ui = inventory_ui;

        ui_color_group.setGroupAlpha(-1,0.5f,0);


        dlg_inventory_ui.gameObject.SetActive(true);
        dlg_shop_chest.gameObject.SetActive(false);

        UnitHero current_unit_hero = Managers.charEditPanel().getUnit;
        if (current_unit_hero != null) {
            dlg_inventory_ui.dress(user_item, current_unit_hero.level.level);
        }
        else
        {
            dlg_inventory_ui.dress(user_item, 0);
        }

        btn_to_chest.gameObject.SetActive(true);
        btn_to_hero.gameObject.SetActive(false);

        init(user_item);
    }

    /// <summary>
    /// Shared setup run last by both overloads, so the visible move button has already been chosen
    /// when showButtons positions it.
    /// </summary>
    private void init(UserItem user_item)
    {
        this.user_item = user_item;

        // Viewers below level 10 get no improve button and the single move button sits at x 0;
        // from level 10 the improve button shows, enabled only for improvable items, and the move
        // button shifts to x -150.
        if (GlobalCache.p_viewer.level.level < 10)        
        {
            showButtons(false,0);
        }
        else
        {
            showButtons(true, -150);
            btn_ok.setInteractive(user_item.si.isImprovable);
        }   
        
        // The cancel button opens the list of items that need this one, so it is shown only when
        // the shop model reports such items.
        btn_cancel.gameObject.SetActive(ShopModel.isShopItemReqForOtherOne(user_item.shop_item_id));

        InfoStrings magic_item_info =
            SkillStrings.getBattleSkillInfo(user_item.shop_item_id, user_item.si.magicValue(user_item.level),user_item.si.magicDuration);

        setTitle(magic_item_info.name);
        txt_subtitle.scaledManyLineText(magic_item_info.descr, 110);


        // The dialog instance is reused, so the flag is cleared on every opening.
        was_dlg_change_owner_opened = false;
    }

    /// <summary>
    /// After an init overload exactly one of the two move buttons is active, so only that one is
    /// moved; activeInHierarchy also requires its parents to be active.
    /// </summary>
    private void showButtons(bool is_active_btn_ok, float chest_hero_btns_pos)
    {
        btn_ok.gameObject.SetActive(is_active_btn_ok);
        btn_ok.setInteractive(user_item.si.isImprovable);
        if(btn_to_chest.gameObject.activeInHierarchy)
            btn_to_chest.moveInsideAnchorX(chest_hero_btns_pos);
        else if(btn_to_hero.gameObject.activeInHierarchy)
            btn_to_hero.moveInsideAnchorX(chest_hero_btns_pos);
    }

    /// <summary>
    /// The change-owner dialog takes over, so the item view is reset here and the flag stops
    /// closeDlg from tweening it back.
    /// </summary>
    private void onClickChangeOwnerBtn()
    {
        Managers.dlgManager().addDlgChangeOwner(user_item);
        i_tweenable_user_item_ui.toDefault();
        was_dlg_change_owner_opened = true;
    }

    private void onShowCraftItems()
    {
        Managers.dlgManager().addDlgReqItemForCraftItems(user_item.si);
    }

    private void onShowMagicItemTooltip(tk2dUIItem uiitem)
    {
        Managers.tipManager().AddTooltipInfo(DialogsS.DLG_IMPROVE_WEAR_BTN_IMPROVE_TOOLTIP, uiitem);
    }

    /// <summary>
    /// Hands the item's object to the level-up dialog at its saved position shifted by (-250, -35),
    /// after resetting and hiding it; base.closeDlg bypasses the override so the item is not
    /// tweened back.
    /// </summary>
    private void onMoveToDlgImprove()
    {
        GameObject item_go = i_tweenable_user_item_ui.getGO();
        Vector3 save_item_go_pos = i_tweenable_user_item_ui.getSaveItemPos();
        save_item_go_pos.x -= 250;
        save_item_go_pos.y -= 35;

        i_tweenable_user_item_ui.toDefault();
        item_go.SetActive(false);

        Managers.dlgManager().AddDlgIncItemLevel(user_item, item_go, save_item_go_pos);
        base.closeDlg();
    }

    /// <summary>
    /// Each failed check closes the dialog and shows one tooltip: no free slot, wrong hero class,
    /// or the item is single-use while the hero already carries a consumable. The cast gives null
    /// when the dialog was opened from the inventory view. With no hero selected the dialog just
    /// closes.
    /// </summary>
    private void onClickHero()
    {
        i_tweenable_user_item_ui.toDefault();
        UnitHero current_unit_hero = Managers.charEditPanel().getUnit;

        if (current_unit_hero != null)
        {
            if (!current_unit_hero.items_holder.hasFreeSlots) {  // no free slots.
                base.closeDlg();
                Managers.tipManager().AddTooltipMessage(CharEditS.NO_OPEN_SLOTS);
                return;
            }

            if (!ShopModel.canHasShopItemByClass(user_item.si, current_unit_hero.barrackItem))
            {
                base.closeDlg();
                Managers.tipManager().AddTooltipMessage(CharEditS.NEED_ANOTHER_CHARACTER_CLASS);
                return;
            }

            if (user_item.si.oneTimeUse && current_unit_hero.items_holder.hasConsumableItem)
            {
                base.closeDlg();
                Managers.tipManager().AddTooltipMessage(CharEditS.SINGLE_CONSUMABLE_ITEM);
                return;
            }

            ShopChestUI temp_shop_chest = i_tweenable_user_item_ui as ShopChestUI;
            Managers.charEditPanel()
                .chest_chop.moveToInventoryWithAnimation(CharEditAnimateConst.instance.animate_time_move_item_to_inventory_chest, user_item, temp_shop_chest);
        }
        base.closeDlg();
    }

    /// <summary>
    /// When moveToChestWithAnimation returns true, the inventory removal animation gets twice the
    /// move time, so a move time t becomes 2t; otherwise both use t.
    /// </summary>
    private void onClickChest()
    {
        i_tweenable_user_item_ui.toDefault();
        float anim_time = CharEditAnimateConst.instance.animate_time_move_item_to_inventory_chest;

        bool is_free_chest = Managers.charEditPanel().chest_chop.moveToChestWithAnimation(anim_time, user_item);
        if (is_free_chest) anim_time *= 2;
        Managers.charEditPanel().animator.inventory_animator.animateRemoveItem(getIdInInventory(), anim_time);

        base.closeDlg();
    }

    /// <summary>
    /// Returns this item's position in the current hero's inventory list, matched by user_item_id,
    /// or -1 when it is not there.
    /// </summary>
    int getIdInInventory() {
        UnitsItemsHolder items_holder = Managers.charEditPanel().getUnit.items_holder;
        System.Collections.Generic.List<UserItem> user_items = items_holder.getInventoryItems();
        for (int i = 0; i < user_items.Count; i++)
        {
            if(user_items[i].user_item_id == user_item.user_item_id) return i;
        }
        return -1;
    }

    /// <summary>
    /// Returns the item view to its place unless the change-owner dialog already reset it.
    /// </summary>
    public override void closeDlg()
    {
        if (!was_dlg_change_owner_opened)
        {
            i_tweenable_user_item_ui.tweenBack();
        }
        
        base.closeDlg();
    }

    protected override void onChangeLanguage()
    {
        btn_ok.setName(DialogsS.DLG_IMPROVE_WEAR_BTN_IMPROVE);
        btn_to_chest.setName(DialogsS.DLG_IMPROVE_WEAR_BTN_TO_CHEST);
        btn_to_hero.setName(DialogsS.DLG_IMPROVE_WEAR_BTN_TO_UNIT);
    }
}
