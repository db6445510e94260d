/*
 * Describes one owned item: ids, owning unit, flag byte and level read from the stream, compact
 * stats, and the ShopItem looked up from GlobalCache after reading. Items sort by the shop item's
 * required level, then total cost. An item can copy itself with a new level, and bit 0 of flags
 * tracks whether it is worn.
 */
using UnityEngine;
using System;

public class UserItem: IComparable<UserItem>
{
    const byte FLAG_ON_UNIT = 1;

    public Int32 user_item_id;
    public ShopItemId shop_item_id;

    public Int32 unit_id;
    public byte flags;
    public byte level;
    
    public ShopItem si = null;
    public ItemAllStats stats = new ItemAllStats();
    public int power = 1;


	public UserItem()
	{
	}

    /// <summary>
    /// Stream order: Int32 id, UInt16 shop item id, Int32 unit id, flag byte, level byte, compact
    /// stats. si is looked up afterwards from the read id.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        user_item_id = bytes.ReadInt32();
        shop_item_id = (ShopItemId)(bytes.ReadUInt16());

        unit_id = bytes.ReadInt32();
        flags = bytes.ReadByte();
        level = bytes.ReadByte();

        stats.fromBytesCompact(bytes);

        si = GlobalCache.getShopItem(shop_item_id);
    }

    public UserItem deepCopy()
    {
        return deepCopyWithLevelChange( level );
    }
    /// <summary>
    /// MemberwiseClone copies the fields, then level and stats are replaced for the requested
    /// level. si still refers to the same ShopItem as the source.
    /// </summary>
    public UserItem deepCopyWithLevelChange( byte item_level )
    {
        UserItem res = (UserItem)this.MemberwiseClone();
        res.level = item_level;
        res.stats = InventoryModel.statsForUserItemLevel(si.all_stats, item_level);
        return res;
    }


    public ItemAllStats statsForUserItemLevel(Int16 next_level)
    {
        return InventoryModel.statsForUserItemLevel( si.all_stats, next_level );
    }


    /// <summary>
    /// Lower req_level sorts first. On equal req_level, lower totalCost sorts first and equal cost
    /// gives 0, e.g. two level-5 items costing 100 and 200 return -1.
    /// </summary>
    public int CompareTo(UserItem ui)
    {
        int my_level = si.req_level;
        int ui_level = ui.si.req_level;

        if (my_level < ui_level)
        {
            return -1;
        }

        int my_cost = si.totalCost;
        int ui_cost = ui.si.totalCost;

        if (my_level == ui_level)
        {
            if (my_cost < ui_cost)
            {
                return -1;
            }

            if (my_cost == ui_cost)
            {
                return 0;
            }
        }

        return 1;
    }


    public byte itemLevel
    {
        get { return level; }
        set { level = value; }
    }
    public ShopItemId shopItemId
    {
        get { return shop_item_id; }
    }

    public bool hasUnitOwner
    {
        get { return unit_id > 0; }
    }
    public Int32 unitOwner
    {
        get { return unit_id; }
    }

    public bool isWeared
    {
        get { return 0 != (flags & FLAG_ON_UNIT); }
    }
    public void putOn()
    {
        flags |= FLAG_ON_UNIT;
    }
    public void pullOff()
    {
        // unchecked is needed because ~ turns the byte into the int -2, which a constant cast to
        // byte otherwise rejects. Only bit 0 is cleared.
        flags &= unchecked((byte)~FLAG_ON_UNIT);        
    }

    /// <summary>
    /// Compares the five stream fields only; stats, power and si are not compared.
    /// </summary>
    public bool equals(UserItem ui)
    {
        bool res = true;
        if (this.user_item_id != ui.user_item_id)
            res = false;

        if (this.shop_item_id != ui.shop_item_id)
            res = false;

        if (this.unit_id != ui.unit_id)
            res = false;

        if (this.flags != ui.flags)
            res = false;

        if (this.level != ui.level)
            res = false;

        return res;
    }

    public bool isInvictusArmor
    {
        get { return shop_item_id == ShopItemId.SI_INVICTUS_ARMOR; }
    }
}
