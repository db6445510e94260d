/*
 * Extends a unit with skills, equipped items, soul bonuses, total power and precomputed total
 * stats. fromBytesFull reads all of these after the base unit section.
 */
using UnityEngine;

public class UnitHero : UnitBase
{
    public SkillsContainer skills = new SkillsContainer();
    public UnitsItemsHolder items_holder = new UnitsItemsHolder();
    public SoulsInStats souls_in_stats = new SoulsInStats();

    private ulong total_power = 0;
    private ItemAllStats calculated_stats = new ItemAllStats();

    public UnitHero(PersonBase p, int unit_user_id) : base(p, unit_user_id)
    {
    }
    public UnitHero(BarrackItem bi) : base(bi)
    {
    }

    public ItemAllStats totalStats
    {
        get { return calculated_stats; }
    }

    /// <summary>
    /// Stream order: base unit section, skills, souls, items holder (its slot byte first), UInt64
    /// total power, then the full stats.
    /// </summary>
    public void fromBytesFull(MyBinaryReader bytes)
    {
        base.fromBytes(bytes);

        skills.fromBytes(bytes);
        souls_in_stats.fromBytes(bytes);

        parseItemsHolder(bytes);
        total_power = bytes.ReadUInt64();

        calculated_stats.fromBytes(bytes);
    }
    public void parseItemsHolder(MyBinaryReader bytes)
    {
        items_holder.fromBytes(bytes);
    }
    
    public ulong totalPower
    {
        get { return total_power; }
        set { total_power = value; }
    }
    
    /// <summary>
    /// A mission battle needs at least 10 current energy, so 9 gives false.
    /// </summary>
    public bool hasEnergyForMissionBattle
    {
        get { return curEnergy >= 10; }
    }
}
