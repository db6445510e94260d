using UnityEngine;

// An item that can be crafted from the shown one: its picture; a tap opens the dialog of crafting it.
[RequireComponent(typeof(tk2dUIItem))]
public class CraftUserItemUI : MonoBehaviour
{
    UserItemUI user_item_ui;
    ShopItem shop_item;

    void Awake()
    {
        user_item_ui = GetComponentInChildren<UserItemUI>(true);
        GetComponent<tk2dUIItem>().OnClick += onClick;
    }

    public void init(ShopItem shop_item)
    {
        this.shop_item = shop_item;
        user_item_ui.init(shop_item.shop_item_id, shop_item.shop_idx, shop_item.isCollecting);
    }

    void onClick()
    {
        if (shop_item == null)
            return;

        Managers.dlgManager().AddDlgCraftItem(shop_item, false, null);
    }
}
