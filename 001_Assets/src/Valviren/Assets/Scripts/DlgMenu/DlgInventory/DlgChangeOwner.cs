/*
 * Lets the player move an inventory item to another hero. init fills the item card, the ticket
 * cost and an optional class requirement. It then splits the candidate heroes from InventoryModel
 * into two scrollable grids, brigade and reserve, spawning one selectable cell for each candidate
 * found in each group. The picked cell is stored in selected_usui, which together with the ticket
 * check enables both buttons, and both buttons commit the move. closeDlg unhooks and despawns the
 * cells so a later init starts from empty grids.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgChangeOwner : DlgBase {

    private UserItemUI uiui;
    private TicketAvaCountUI tacui;
    private CharacterClassUI ccui;
    private tk2dTextMesh tm_need;
    private tk2dTextMesh tm_tickets_need;
    private tk2dTextMesh tm_ccid_need;
    private GameObject go_ccid_cont;

    private tk2dUIScrollableArea scroll_brigade;
    private tk2dUIScrollableArea scroll_zapas;
    private GridLayout gl_brigade;
    private GridLayout gl_zapas;
    private tk2dTextMesh tm_brigade;
    private tk2dTextMesh tm_zapas;
    private tk2dTextMesh tm_no_units_brigade;
    private tk2dTextMesh tm_no_units_zapas;
    /// <summary>
    /// The cell the player last picked. It is null until a selection is made and is reset in
    /// closeDlg, and checkChangesBtns keeps both buttons disabled while it is null.
    /// </summary>
    private UnitSelectUI selected_usui;
    /// <summary>
    /// Item being moved. It is kept so the VIP refresh in draw can rebuild the dialog for the same
    /// item.
    /// </summary>
    private UserItem user_item;

    protected override void Awake() {
        uiui = GetComponentInChildren<UserItemUI>();
        tacui = GetComponentInChildren<TicketAvaCountUI>();
        ccui = GetComponentInChildren<CharacterClassUI>();

        scroll_brigade = transform.Find("ContentDlg/UnitsConts/BrigadeScrollContent").
                                   GetComponent<tk2dUIScrollableArea>();
        scroll_zapas = transform.Find("ContentDlg/UnitsConts/ZapasScrollContent").
                                 GetComponent<tk2dUIScrollableArea>();
        gl_brigade = scroll_brigade.contentContainer.GetComponent<GridLayout>();
        gl_zapas = scroll_zapas.contentContainer.GetComponent<GridLayout>();

        tm_need = transform.Find("ContentDlg/NeedText").
                            GetComponent<tk2dTextMesh>();
        
        go_ccid_cont = transform.Find("ContentDlg/NeedCharacterClassIdCont").
                                gameObject;
        tm_ccid_need = go_ccid_cont.GetComponentInChildren<tk2dTextMesh>();

        tm_tickets_need = transform.Find("ContentDlg/NeedTicketsCont").
                                    GetComponentInChildren<tk2dTextMesh>();

        tm_brigade = scroll_brigade.transform.
                       Find("Background/BrigadeText").GetComponent<tk2dTextMesh>();
        tm_zapas = scroll_zapas.transform.
                       Find("Background/ZapasText").GetComponent<tk2dTextMesh>();
        tm_no_units_brigade = scroll_brigade.transform.
                                  Find("Background/NoHeroes").GetComponent<tk2dTextMesh>();
        tm_no_units_zapas = scroll_zapas.transform.
                                 Find("Background/NoHeroes").GetComponent<tk2dTextMesh>();

        // Both buttons share onBtnOkDownUIItem, so pressing either one while it is disabled
        // explains the reason in a tooltip.
        btn_ok.action_click += onBtnOkClick;
        btn_ok.onDownUIItem += onBtnOkDownUIItem;
        btn_cancel.action_click += onBtnCancelClick;
        btn_cancel.onDownUIItem += onBtnOkDownUIItem;
        
        base.Awake();
    }

    private void OnEnable()
    {
        // While the dialog is enabled, a VIP change rebuilds it through draw. The handler is
        // removed in OnDisable, so a hidden dialog does not rebuild.
        ClientEventManagerMain.onVip += draw;
    }

    private void OnDisable()
    {
        ClientEventManagerMain.onVip -= draw;
    }

    private void draw()
    {
        // Reruns init with the stored item, so init must have run at least once before a VIP event
        // arrives.
        init(user_item);
    }

    public void init (UserItem user_item)
    {
        this.user_item = user_item;

        // The level argument after the item level comes from the hero open in the character panel,
        // not from the item's owner.
        uiui.init(user_item.shopItemId,
                  user_item.si.shop_idx,
                  user_item.si.isCollecting,
                  user_item.level,
                  Managers.charEditPanel().getUnit.level.level,
                  true);
        setTitle(ShopRuneInfoStrings.getShopItemInfo(user_item.shopItemId).name);

        tacui.setChangeOwner(user_item);

        // The class requirement block is shown only when the item is tied to a character class.
        // Otherwise the block is hidden and ccui is not updated.
        bool has_class = CharacterClassIdExpander.hasClass(user_item.si.specially_for_class_id);
        go_ccid_cont.gameObject.SetActive(has_class);
        if (has_class)
        {
            ccui.setCharacterClass(user_item.si.specially_for_class_id);
        }

        // One candidate list serves both grids. initUnitSelectUI filters it per group, so a
        // candidate in neither group gets no cell.
        List<UnitHero> candidates = InventoryModel.getChangeItemOwnerCandidates(user_item);

        initUnitSelectUI(gl_brigade,
                         GlobalCache.p_viewer.allBrigadeUnits(),
                         candidates,
                         scroll_brigade,
                         tm_no_units_brigade);
        initUnitSelectUI(gl_zapas,
                         GlobalCache.p_viewer.allReservedUnits(),
                         candidates,
                         scroll_zapas,
                         tm_no_units_zapas);    
        // Runs after both grids are rebuilt, so the buttons reflect the current selection and
        // ticket count.
        checkChangesBtns();
    }

    /// <summary>
    /// Spawns a cell under gl for each candidate that is also in group, in candidate order. Each
    /// cell is told whether that hero may take the item, and its selection is routed to onSelect.
    /// After layout, the 'no heroes' text is shown only if the grid has no children. For example,
    /// three candidates that are all in reserve leave the brigade grid empty, so its message shows.
    /// </summary>
    private void initUnitSelectUI(GridLayout gl, List<UnitHero> group, List<UnitHero> candidates, tk2dUIScrollableArea scroll, tk2dTextMesh tm)
    {
        foreach(UnitHero nh in candidates)
        {
            if (group.Contains(nh))
            {
                UnitSelectUI item = 
                    spawnItem(ItemsUIIds.UNIT_SELECT,
                              gl.transform).
                        GetComponent<UnitSelectUI>();
                
                item.setBarrackItemId(nh, user_item, InventoryModel.canChangeItemOwner(user_item, nh));                
                item.GetComponent<tk2dUIItem>().UpdateParent();
                item.onSelect += onSelect;
            }
        }

        // Positions the cells and sets the scroll content length once every cell exists, so the
        // length covers all of them.
        gl.updatePosAndContentLength(scroll);

        tm.gameObject.SetActive(gl.childCount <= 0);
    }

    private void onSelect(UnitSelectUI usui)
    {
        // Picking the same cell again does nothing. Otherwise the previous cell is unselected, so
        // at most one cell across both grids looks selected.
        if (selected_usui == usui) return;
        if (selected_usui != null)
        {
            selected_usui.unselect();
        }
        selected_usui = usui;
        checkChangesBtns();
    }

    private void onBtnOkClick()
    {
        // Commits the move to the chosen hero and closes every dialog. checkChangesBtns enables
        // this button only once a hero is chosen, so selected_usui is set here.
        InventoryModel.changeItemOwner(user_item.user_item_id, selected_usui.unitId);
        Managers.dlgManager().CloseAllDlg();
    }

    private void onBtnCancelClick()
    {
        // Makes the same move as the OK button, then switches the character panel to the new owner
        // before closing all dialogs.
        InventoryModel.changeItemOwner(user_item.user_item_id, selected_usui.unitId);
        Managers.charEditPanel().toHero(GlobalCache.p_viewer.findUnit(selected_usui.unitId));
        Managers.dlgManager().CloseAllDlg();
    }

    private void onBtnOkDownUIItem(tk2dUIItem uiitem)
    {
        // A ticket shortage is reported before a missing hero, so at most one tooltip appears per
        // press. When both checks pass, no tooltip is added.
        if (!InventoryModel.hasTicketsForChangeOwner(user_item))
        {
            Managers.tipManager().AddTooltipInfo(DialogsS.DLG_CHANGE_OWNER_NO_TICKET, uiitem);
        }
        else if (selected_usui == null)
        {
            Managers.tipManager().AddTooltipInfo(DialogsS.DLG_CHANGE_OWNER_NO_HERO, uiitem);
        }
    }

    /// <summary>
    /// Sets the fixed labels of the dialog. The item-specific title and the requirements are filled
    /// by init instead.
    /// </summary>
    protected override void onChangeLanguage()
    {
        setSubtitle(DialogsS.DLG_CHANGE_OWNER_SUB);

        tm_tickets_need.scaledOneLineText(DialogsS.DLG_CHANGE_OWNER_TICKET_COST);
        tm_ccid_need.scaledOneLineText(DialogsS.DLG_CHANGE_OWNER_CLASS);
        tm_need.scaledOneLineText(BaseS.NEED);

        tm_brigade.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_TAB_1;
        tm_zapas.text = DialogsS.DLG_VIEW_ANOTHER_PERSON_INFO_TAB_2;

        tm_no_units_brigade.text = DialogsS.DLG_CHANGE_OWNER_NO_BRIGADE;
        tm_no_units_zapas.text = DialogsS.DLG_CHANGE_OWNER_NO_ZAPAS;

        btn_ok.setName(DialogsS.DLG_CHANGE_OWNER_BTN1);
        btn_cancel.setName(DialogsS.DLG_CHANGE_OWNER_BTN2);
    }

    public override void closeDlg()
    {
        // Selection and cells are cleared before the base close, so a reopened dialog has no stale
        // selection or leftover cells.
        selected_usui = null;

        resetUnitSelectUI(gl_brigade);
        resetUnitSelectUI(gl_zapas);

        base.closeDlg();
    }

    private void checkChangesBtns()
    {
        // Both buttons need a chosen hero and enough tickets, so losing either one disables both.
        bool check = selected_usui != null && InventoryModel.hasTicketsForChangeOwner(user_item);
        btn_ok.setInteractive(check);
        btn_cancel.setInteractive(check);
    }

    private void resetUnitSelectUI(GridLayout gl)
    {
        // Removes onSelect from each cell before despawning, so a despawned cell that is spawned
        // again does not still call this dialog.
        gl.child_list.ForEach(tr =>
        {
            tr.GetComponent<UnitSelectUI>().onSelect -= onSelect;
        });

        despawnItems(gl);
    }
}
