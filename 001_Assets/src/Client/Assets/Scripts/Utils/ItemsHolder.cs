/*
 * Keeps a flat list of UserItem records read from a binary stream and answers lookups over it.
 * Items are split by their own worn flag: getChestItems returns the ones not worn and
 * getInventoryItems returns the worn ones. fromBytes rebuilds the list from scratch. The count and
 * filter helpers scan the whole list on every call, so nothing is cached.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ItemsHolder
{
    List<UserItem> items = new List<UserItem>();

    public ItemsHolder() { }

    /// <summary>
    /// Reads an Int32 count, then that many UserItem records. It is virtual so a subclass can read
    /// its own prefix before calling this.
    /// </summary>
    virtual public void fromBytes(MyBinaryReader bytes)
    {
        clearItems();

        int items_cnt = bytes.ReadInt32();
        Dbg.log("ItemHolder.fromBytes()  cnt " + items_cnt, true);

        for (int i = 0; i < items_cnt; ++i)
        {
            UserItem ui = new UserItem();
            ui.fromBytes(bytes);
            addItem(ui);
        }
    }
    public void clearItems()
    {
        // Swaps in a new list instead of clearing the old one, so a list obtained earlier from
        // getAllItems keeps the old contents.
        items = new List<UserItem>();
    }

    public Int32 CountAll
    {
        get { return items.Count; }
    }

    public Int32 CountInventory
    {
        get { return getInventoryItems().Count; }
    }

    public UserItem findUserItem(Int32 id_user)
    {
        return items.Find(x => x.user_item_id == id_user);        
    }
    public bool containsItem(ShopItemId shop_item_id)
    {
        UserItem ui = items.Find(x => x.shop_item_id == shop_item_id);
        return ui != null;
    }
    public UserItem findShopItem(ShopItemId shop_item_id)
    {
        return items.Find(x => x.shop_item_id == shop_item_id);
    }
    /// <summary>
    /// Counts every match, while findShopItem and containsItem stop at the first one.
    /// </summary>
    public Int32 getNumberOfItems(ShopItemId shop_item_id)
    {
        return items.FindAll(x => x.shop_item_id == shop_item_id).Count;
    }

    public void addItem(UserItem item)
    {
        items.Add(item);
    }
    public bool removeItem(UserItem item)
    {
        return items.Remove(item);
    }

    /// <summary>
    /// Returns the internal list itself, so adding or removing through it changes this holder.
    /// </summary>
    public List<UserItem> getAllItems()
    {
        return items;
    }

    public List<UserItem> getChestItems()
    {
        return items.FindAll(x => x.isWeared == false);
    }
    public List<UserItem> getInventoryItems()
    {
        return items.FindAll(x => x.isWeared == true);
    }

    public List<UserItem> getConsumableItems()
    {
        return getInventoryItems().FindAll(x => x.si.oneTimeUse);
    }
}
