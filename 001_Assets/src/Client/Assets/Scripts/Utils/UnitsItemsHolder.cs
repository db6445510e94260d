/*
 * Adds an unlocked-slot count, read as one byte before the base item list, and checks it against
 * the number of worn items.
 */
using UnityEngine;

public class UnitsItemsHolder : ItemsHolder
{
    /// <summary>
    /// Stays 2 until a byte is read or the setter is used.
    /// </summary>
    byte unlocked_slots = 2;         // по умолчанию 2 слота

    public UnitsItemsHolder() : base()
    {
    }

    override public void fromBytes(MyBinaryReader bytes)
    {
        unlocked_slots = bytes.ReadByte();
        base.fromBytes(bytes);
    }
    public void readUnlockedSlots(MyBinaryReader bytes)
    {
        unlocked_slots = bytes.ReadByte();
    }

    public byte unlockedSlots
    {
        get { return unlocked_slots;  }
        set { unlocked_slots = value;  }
    }

    public bool hasFreeSlots
    {
        // Counts worn items, so with 2 slots and 2 worn items this is false.
        get { return CountInventory < unlockedSlots; }
    }

    public bool hasConsumableItem
    {
        get { return getConsumableItems().Count != 0;  }
    }
}
