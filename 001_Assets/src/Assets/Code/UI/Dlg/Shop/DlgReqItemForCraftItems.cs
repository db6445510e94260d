/*
 * Shows a shop item as a requirement together with the craft items GlobalCache lists for it, laid
 * out in two fixed grids. The first grid fills before the second; when the second is not needed it
 * is hidden and the first moves down to sit alone. Every init pushes the item onto a stack, and
 * cancel steps back to the previous item or, at the bottom, empties the stack and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgReqItemForCraftItems : DlgBase
{
    UserItemUI user_item_ui;
    CraftUserItemUI[] craft_item_uis1;
    CraftUserItemUI[] craft_item_uis2;

    GridLayout grid_layout1;
    GridLayout grid_layout2;

    /// <summary>
    /// History of the items shown; the top entry is the one on screen.
    /// </summary>
    Stack<ShopItem> craft_items_stack = new Stack<ShopItem>();

    protected override void Awake()
    {
        user_item_ui = transform.Find("ContentDlg/UserItemUI").GetComponent<UserItemUI>();
        grid_layout1 = transform.Find("ContentDlg/CraftItemsContent1").GetComponent<GridLayout>();
        grid_layout2 = transform.Find("ContentDlg/CraftItemsContent2").GetComponent<GridLayout>();

        craft_item_uis1 = grid_layout1.GetComponentsInChildren<CraftUserItemUI>();
        craft_item_uis2 = grid_layout2.GetComponentsInChildren<CraftUserItemUI>();

        btn_cancel.action_click += onClickBtnCancel;
        base.Awake();
    }

    /// <summary>
    /// Pushing rather than replacing lets cancel return to the item shown before this call.
    /// </summary>
    public void init(ShopItem si)
    {
        craft_items_stack.Push(si);
        setUserItem(si);
    }

    /// <summary>
    /// Closes any open tip, then refreshes the title, the item view and the craft list for si.
    /// </summary>
    private void setUserItem(ShopItem si) {
        Managers.tipManager().closeTip();

        setTitle(ShopRuneInfoStrings.getShopItemInfo(si.shop_item_id).name);

        setReqItem(si);
        setCraftItems(si.shop_item_id);
    }

    private void setReqItem(ShopItem si) {
        user_item_ui.init(si.shop_item_id,si.shop_idx, si.isCollecting);
    }

	/// <summary>
	/// Entries beyond both grids' capacity are skipped. Suppose each grid has 4 slots: 6 entries
	/// fill grid 1 and slots 0 and 1 of grid 2, so i is 6, grid 2 shows, grid 1 moves to y 20, i
	/// becomes 2 and grid 2 slots 2 and 3 are hidden. With 3 entries grid 2 is hidden, grid 1 sits
	/// at y -60 and slot 3 is hidden.
	/// </summary>
	private void setCraftItems(ShopItemId shop_item_id)
	{
		Dictionary<ShopItemId, byte> craft_item_pairs = GlobalCache.getCraftitems(shop_item_id);
		
        int i = 0;
		foreach(KeyValuePair<ShopItemId, byte> craft_item_pair in craft_item_pairs)
		{
            if (craft_item_uis1.Length > i)
            {
                ShopItem craft_shop_item = GlobalCache.getShopItem(craft_item_pair.Key);
                craft_item_uis1[i].gameObject.SetActive(true);
                craft_item_uis1[i].init(craft_shop_item);
                i++;
            }
            else if (craft_item_uis1.Length + craft_item_uis2.Length > i)
            {
                ShopItem craft_shop_item = GlobalCache.getShopItem(craft_item_pair.Key);
                craft_item_uis2[i - craft_item_uis1.Length].gameObject.SetActive(true);
                craft_item_uis2[i - craft_item_uis1.Length].init(craft_shop_item);
                i++;
            }
		}

        if (craft_item_uis1.Length >= i)
        {
            grid_layout2.gameObject.SetActive(false);
            grid_layout1.transform.localPosition = new Vector3(0, -60, 0);

            // updatePos receives the index of the last filled slot.
            grid_layout1.updatePos(i - 1, false);
            for (; i < craft_item_uis1.Length; i++)
            {
                craft_item_uis1[i].gameObject.SetActive(false);
            }
        }
        else
        {
            grid_layout2.gameObject.SetActive(true);
            grid_layout1.transform.localPosition = new Vector3(0, 20, 0);

            grid_layout1.updatePos(craft_item_uis1.Length - 1, false);
            i = i - craft_item_uis1.Length;
            grid_layout2.updatePos(i - 1, false);
            for (; i < craft_item_uis2.Length; i++)
            {
                craft_item_uis2[i].gameObject.SetActive(false);
            }
        }
        
	}

    /// <summary>
    /// More than one entry means an earlier item exists to return to.
    /// </summary>
    private void onClickBtnCancel() {
        if (craft_items_stack.Count > 1)
        {
            craft_items_stack.Pop();
            setUserItem(craft_items_stack.Peek());
        }
        else {
            craft_items_stack.Clear();
            closeDlg();
        }
    }

    protected override void onChangeLanguage()
    {
        setSubtitle(DialogsS.DLG_REQITEM_FOR_CRAFTITEMS_SUBTITLE);
    }
}
