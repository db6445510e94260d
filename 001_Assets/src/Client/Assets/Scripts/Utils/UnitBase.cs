/*
 * Holds one unit's shared data: basic data, level, color level, added stats, a runes flag and
 * energy. fromBytes reads these sections back to back in a fixed order, and energyFromBytes reads
 * only the energy section. Most properties forward to the held parts. The energy timing methods
 * pass the unit's current level to Energy, so level must be read before they give meaningful
 * results.
 */
using UnityEngine;
using System;


public class UnitBase
{
    PersonBase p_owner;

    public BasicUnitData basic_data = new BasicUnitData();
    public HeroLevel level = new HeroLevel();
    public ColorLevel color_level = new ColorLevel();
    public MainStats added_stats = new MainStats();
    public Int32 runes_flag;

    public Energy energy = new Energy();

    /// <summary>
    /// A unit built from a person gets an owner and an id. One built from a BarrackItem has no
    /// owner, so hasOwner is false.
    /// </summary>
    public UnitBase(PersonBase p, int unit_user_id)
    {
        p_owner = p;
        basic_data.unit_user_id = unit_user_id;
    }
    public UnitBase(BarrackItem bi)
    {
        basic_data.init(bi);
    }

    /// <summary>
    /// The read order must match the stream: basic data, level, color level, added stats, energy.
    /// runes_flag is not read here.
    /// </summary>
    virtual public void fromBytes(MyBinaryReader bytes)
    {
        basic_data.fromBytes(bytes);

        level.fromBytes(bytes);
        color_level.fromBytes(bytes);

        added_stats.fromBytes(bytes);
        energy.fromBytes(bytes);
    }

    /// <summary>
    /// Lets a later message refresh only energy without rereading the rest of the unit.
    /// </summary>
    public void energyFromBytes(MyBinaryReader bytes)
    {
        energy.fromBytes(bytes);
    }

    public bool hasOwner
    {
        get { return p_owner != null; }
    }
    public short getLevel
    {
        get { return level.level; }
    }
    public bool inBrigade
    {
        get { return basic_data.inBrigade; }
    }
    public int unitId
    {
        get { return basic_data.unit_user_id; }
    }
    public BarrackItemId barrackItemId
    {
        get { return basic_data.barrackItemId; }
    }
    public BarrackItem barrackItem
    {
        get { return basic_data.barrack_item; }
    }
    public bool isHealer
    {
        get { return basic_data.isHealer; }
    }
    public bool isMelee
    {
        get { return basic_data.isMelee; }
    }
    public bool isMultiple
    {
        get { return basic_data.isMultiple; }
    }
    public AttackType attackType
    {
        get { return basic_data.attackType; }
    }
    public System.Collections.Generic.List<AttackType> unitImmunities
    {
        get { return basic_data.unitImmunities; }
    }
    public byte colorLevel
    {
        get { return color_level.the_level; }
    }
    public byte nextColorLevel
    {
        get { return (byte)(color_level.the_level + 1); }
    }
    public void colorLevelUp()
    {
        color_level.incLevel();
    }
    public bool isRuneInserted(byte runeset_idx)
    {
        return color_level.isRuneInserted(runeset_idx);
    }
    public void insertRune(byte runeset_idx)
    {
        color_level.insertRune(runeset_idx);
    }
    public NeededRunesForLevel neededRunesForlvl()
    {
        // Clamps the next color level to 1..10: level 0 gives 1, level 4 gives 5, level 12 gives
        // 10.
        byte lvl = (byte)Math.Min(Math.Max(color_level.the_level + 1, 1), 10);        
        return basic_data.neededRunesForLevel( lvl );
    }

    public Int16 curEnergy
    {
        get { return energy.cur_energy; }
    }
    public Int16 maxEnergy
    {
        get { return energy.max_energy; }
    }
    public float secondsToMaxEnergy()
    {
        return energy.secondsToMaxEnergy(level.level);
    }
    public float secondsToMissionBattleEnergy()
    {
        return energy.secondsToMissionBattleEnergy(level.level);
    }
    public float secondsToIncrementEnergy()
    {
        return energy.secondsToIncrementEnergy(level.level);
    }
}
