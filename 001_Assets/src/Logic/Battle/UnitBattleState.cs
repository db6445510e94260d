/*
 * Holds a unit's health, mana and last-hit results as read from the server. victim_flags packs
 * three bits: 1 for a miss, 2 for an immune hit and 4 for poison, so 5 means a miss that also
 * poisoned. Max values are read separately and keep their old values when an update omits them.
 */
using UnityEngine;


public class UnitBattleState
{
    private const byte   VFLAG_MISS       = 1;
    private const byte   VFLAG_IMMUNE     = 2;
    private const byte   VFLAG_POISON     = 4;


    public int     max_health;
    public int     max_mana;
    public int     cur_health;
    public int     cur_mana;
    public byte    victim_flags;
    public byte    immune_multiplier;
    public byte    poison_value;

    public bool    isAlive        { get { return cur_health > 0; } }
    public bool    wasMiss        { get { return 0 != (victim_flags & VFLAG_MISS);} }
    public bool    wasImmuneHit   { get { return 0 != (victim_flags & VFLAG_IMMUNE);} }
    public bool    wasPoison      { get { return 0 != (victim_flags & VFLAG_POISON);} }


    public UnitBattleState()  { }

    /// <summary>
    /// Reads the per-update fields in stream order. The logged max_health may be 0 or stale if
    /// readMaxHealthMana hasn't run.
    /// </summary>
    public void     fromBytes(MyBinaryReader bytes)
    {
        cur_health = bytes.ReadInt32();
        cur_mana = bytes.ReadInt32();
        victim_flags = bytes.ReadByte();
        immune_multiplier = bytes.ReadByte();
        poison_value = bytes.ReadByte();

        Dbg.logFormat("     health {0} / {1}", cur_health, max_health);
    }
    public void     readMaxHealthMana(MyBinaryReader bytes)
    {
        max_health = bytes.ReadInt32();
        max_mana = bytes.ReadInt32();

        Dbg.logFormat("UnitBattleState.readMaxHealthMana()   max_health {0}   max_mana {1}", max_health, max_mana);
    }
}
