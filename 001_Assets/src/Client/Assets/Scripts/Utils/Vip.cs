/*
 * Stores a player's VIP level and points read from the stream, and maps between points and levels
 * using the thresholds also listed in VipConsts. Static tables give each per-level limit or bonus,
 * and each instance method of the same name passes the stored vip_level to its static version.
 * Levels outside 0..15 fall to each table's default, and the defaults differ between tables.
 * savePrevLevelAndPoints stores a snapshot in static properties shared by every instance.
 */
using UnityEngine;
using System;



public class Vip
{
    public Vip()
    {
    }

    public byte vip_level;
    public Int32 vip_points;

    /// <summary>
    /// Reads one byte level, then an Int32 point total. The level is taken as sent, not derived
    /// from the points.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        vip_level = bytes.ReadByte();
        vip_points = bytes.ReadInt32();
    }

    /// <summary>
    /// Returns the points needed to reach a level, e.g. 7 gives 1200. Any level above 15 gives
    /// 1000000, well past the top threshold of 25000.
    /// </summary>
    static public Int32 pointsToLevel(byte level)
    {
        switch (level)
        {
            case 0:
                return 0;

            case 1:
                return 10;

            case 2:
                return 30;

            case 3:
                return 100;

            case 4:
                return 200;

            case 5:
                return 400;

            case 6:
                return 700;

            case 7:
                return 1200;

            case 8:
                return 1800;

            case 9:
                return 2500;

            case 10:
                return 3500;

            case 11:
                return 5000;

            case 12:
                return 7000;

            case 13:
                return 10000;

            case 14:
                return 15000;

            case 15:
                return 25000;

            default:
                return 1000000;
        }
    }
    /// <summary>
    /// Checks thresholds from highest down, so the first match is the highest level reached. For
    /// example, 1500 points pass 1200 but not 1800, giving 7, and negative points give 0. For
    /// results 0..15, pointsToLevel of the result never exceeds the points passed in.
    /// </summary>
    static public byte levelFromPoints(Int32 points)
    {
        if (points >= 25000)
            return 15;

        if (points >= 15000)
            return 14;

        if (points >= 10000)
            return 13;

        if (points >= 7000)
            return 12;

        if (points >= 5000)
            return 11;

        if (points >= 3500)
            return 10;

        if (points >= 2500)
            return 9;

        if (points >= 1800)
            return 8;

        if (points >= 1200)
            return 7;

        if (points >= 700)
            return 6;

        if (points >= 400)
            return 5;

        if (points >= 200)
            return 4;

        if (points >= 100)
            return 3;

        if (points >= 30)
            return 2;

        if (points >= 10)
            return 1;

        return 0;
    }

    public byte maxCrystalChestsPerDay()
    {
        return maxCrystalChestsPerDay(vip_level);
    }
    /// <summary>
    /// Level 0 allows none. Levels sharing a value are grouped, e.g. 6 to 8 all give 10, and
    /// unknown levels give 0.
    /// </summary>
    static public byte maxCrystalChestsPerDay(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:  return 0;
            case 1:  return 1;
            case 2:
            case 3:  return 2;
            case 4:
            case 5:  return 5;
            case 6:
            case 7:
            case 8:  return 10;
            case 9:
            case 10: return 15;
            case 11: return 20;
            case 12: return 25;
            case 13: return 30;
            case 14: return 35;
            case 15: return 40;
            default: return 0;
        }   
    }

    public byte maxGemChestsPerDay()
    {
        return maxGemChestsPerDay(vip_level);
    }
    /// <summary>
    /// Uses the same level groups as the crystal chest table with larger values: level 0 gives 1
    /// and level 15 gives 80. Unknown levels give 0.
    /// </summary>
    static public byte maxGemChestsPerDay(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:  return 1;
            case 1:  return 3;
            case 2:
            case 3:  return 5;
            case 4:
            case 5:  return 10;
            case 6:
            case 7:
            case 8:  return 20;
            case 9:
            case 10: return 30;
            case 11: return 40;
            case 12: return 50;
            case 13: return 60;
            case 14: return 70;
            case 15: return 80;
            default: return 0;
        }
    }

    public byte maxSkillPoints()
    {
        return maxSkillPoints(vip_level);
    }
    /// <summary>
    /// The cap steps from 10 at level 0 to 18 from level 10 up. Unknown levels fall back to 10, the
    /// level 0 value, not to 0.
    /// </summary>
    static public byte maxSkillPoints(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:                      
                return 10;

            case 1:
            case 2:
            case 3:
            case 4:
                return 12;
        
            case 5:
            case 6:
                return 14;

            case 7:
            case 8:
            case 9:
                return 16;

            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                return 18;

            default:
                return 10;
        }
    }

    public byte maxSkillPointsPurchasesPerDay()
    {
        return maxSkillPointsPurchasesPerDay(vip_level);
    }
    /// <summary>
    /// No purchases below level 3; the limit rises to 5 from level 10 up.
    /// </summary>
    static public byte maxSkillPointsPurchasesPerDay(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:         
            case 1:
            case 2:
                return 0;

            case 3:
            case 4:
                return 2;

            case 5:
            case 6:
            case 7:
                return 3;

            case 8:
            case 9:
                return 4;

            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                return 5;

            default:
                return 0;
        }
    }

    public byte maxEnergyPurchasesPerDay()
    {
        return maxEnergyPurchasesPerDay(vip_level);
    }
    /// <summary>
    /// Rises from 2 at level 0 to 10 at level 15. Unknown levels give 0, which is below the level 0
    /// value.
    /// </summary>
    static public byte maxEnergyPurchasesPerDay(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:       return 2;

            case 1:
            case 2:       return 3;

            case 3:       return 4;

            case 4:
            case 5:       return 5;

            case 6:
            case 7:       return 6;

            case 8:
            case 9:
            case 10:      return 7;

            case 11:
            case 12:      return 8;

            case 13:
            case 14:      return 9;

            case 15:      return 10;

            default:      return 0;
        }
    }

    public byte additionalEnergy()
    {
        return additionalEnergy(vip_level);
    }
    /// <summary>
    /// Not a table: returns 20 for level 8 and above, including any higher level, and 0 otherwise.
    /// </summary>
    static public byte additionalEnergy(byte vip_level)
    {
        if (vip_level >= 8)
            return 20;

        return 0;
    }

    public byte maxAlchemiesPerDay()
    {
        return maxAlchemiesPerDay(vip_level);
    }
    /// <summary>
    /// Level 0 gives 2. From level 7 (30) to level 15 (110) the limit climbs in steps of 10, and
    /// unknown levels give 0.
    /// </summary>
    static public byte maxAlchemiesPerDay(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:         // при 0/false 2 склейки в день
                return 2;

            case 1:
                return 3;

            case 2:
                return 5;

            case 3:
                return 10;

            case 4:
                return 15;

            case 5:
                return 20;

            case 6:
                return 25;

            case 7:
                return 30;

            case 8:
                return 40;

            case 9:
                return 50;

            case 10:
                return 60;

            case 11:
                return 70;

            case 12:
                return 80;

            case 13:
                return 90;

            case 14:
                return 100;

            case 15:
                return 110;

            default:
                return 0;
        }
    }

    public byte maxStonesPerSlot()
    {
        return maxStonesPerSlot(vip_level);
    }
    /// <summary>
    /// Unknown levels give 1, so every input allows at least one stone.
    /// </summary>
    static public byte maxStonesPerSlot(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:
            case 1:
                return 2;

            case 2:
                return 3;

            case 3:
            case 4:
            case 5:
                return 4;

            case 6:
            case 7:
                return 5;

            case 8:
            case 9:
            case 10:
            case 11:
                return 7;

            case 12:
            case 13:
                return 10;

            case 14:
                return 12;

            case 15:
                return 15;

            default:
                return 1;
        }
    }

    /// <summary>
    /// Has no instance wrapper. It returns a percentage, e.g. level 12 gives 100 and level 15 gives
    /// 160.
    /// </summary>
    static public byte additionalCrystallsPercentage(byte vip_level)
    {
        switch(vip_level)
        {
            case 0: return 0;
            case 1: return 5;
            case 2: return 10;
            case 3: return 15;
            case 4: return 20;
            case 5: return 25;
            case 6: return 30;
            case 7: return 40;
            case 8: return 50;
            case 9: return 60;
            case 10: return 70;
            case 11: return 80;
            case 12: return 100;
            case 13: return 120;
            case 14: return 140;
            case 15: return 160;
            default: return 0;
        }
    }

    public byte maxPaidArenaOfflineBattlesPerDay()
    {
        return maxPaidArenaOfflineBattlesPerDay(vip_level);
    }
    /// <summary>
    /// Zero up to level 3 and 3 for levels 4 to 6, then rising to 30 at level 15.
    /// </summary>
    static public byte maxPaidArenaOfflineBattlesPerDay(byte vip_level)
    {
        switch (vip_level)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                return 0;

            case 4:
            case 5:
            case 6:
                return 3;

            case 7:
            case 8:
                return 6;

            case 9:
                return 9;

            case 10:
                return 12;

            case 11:
                return 15;

            case 12:
                return 18;

            case 13:
                return 21;

            case 14:
                return 25;

            case 15:
                return 30;

            default:
                return 0;
        }
    }

    public byte maxCrusadesPerDay()
    {
        return maxCrusadesPerDay(vip_level);
    }
    /// <summary>
    /// Every level, including any unknown one, allows at least 1, growing to 5 at level 15.
    /// </summary>
    static public byte maxCrusadesPerDay(byte vip_level)
    {
        switch(vip_level)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
                return 1;
            case 9:
            case 10:
                return 2;
            case 11:
            case 12:
                return 3;
            case 13:
            case 14:
                return 4;
            case 15:
                return 5;

            default:
                return 1;
        }
    }

    /// <summary>
    /// True only at level 0.
    /// </summary>
    public bool hasMinVipLevel()
    {
        return vip_level < 1;
    }
    /// <summary>
    /// The parameter hides the field, so this checks the argument and ignores the instance's own
    /// level.
    /// </summary>
    public bool isMinVipLevel(int vip_level)
    {
        return vip_level < 1; 
    }
    /// <summary>
    /// Compares with VipConsts.MAX_VIP_LEVEL, 15, so a stored level above 15 also counts as max.
    /// </summary>
    public bool hasMaxVipLevel()
    {
        return vip_level >= VipConsts.MAX_VIP_LEVEL;
    }
    /// <summary>
    /// True when the stored level is at least the given one, e.g. a stored 5 passes for 3 and 5 and
    /// fails for 6.
    /// </summary>
    public bool hasVipLevel(byte vip_level)
    {
        return this.vip_level >= vip_level;
    }

    /// <summary>
    /// Static, so one snapshot serves every Vip instance and each call to savePrevLevelAndPoints
    /// overwrites it. Only that method can set these.
    /// </summary>
    public static byte prevVipLevel { get; private set; }
    public static Int32 prevVipPoints { get; private set; }

    public void savePrevLevelAndPoints()
    {
        prevVipLevel   = this.vip_level;
        prevVipPoints  = this.vip_points;
    }
}



/// <summary>
/// Point thresholds per VIP level, the same numbers pointsToLevel and levelFromPoints hard-code,
/// plus the top level.
/// </summary>
public class VipConsts
{
    public const Int32 VIP_POINTS_FOR_LEVEL_1 = 10;
    public const Int32 VIP_POINTS_FOR_LEVEL_2 = 30;
    public const Int32 VIP_POINTS_FOR_LEVEL_3 = 100;
    public const Int32 VIP_POINTS_FOR_LEVEL_4 = 200;
    public const Int32 VIP_POINTS_FOR_LEVEL_5 = 400;
    public const Int32 VIP_POINTS_FOR_LEVEL_6 = 700;
    public const Int32 VIP_POINTS_FOR_LEVEL_7 = 1200;
    public const Int32 VIP_POINTS_FOR_LEVEL_8 = 1800;
    public const Int32 VIP_POINTS_FOR_LEVEL_9 = 2500;
    public const Int32 VIP_POINTS_FOR_LEVEL_10 = 3500;
    public const Int32 VIP_POINTS_FOR_LEVEL_11 = 5000;
    public const Int32 VIP_POINTS_FOR_LEVEL_12 = 7000;
    public const Int32 VIP_POINTS_FOR_LEVEL_13 = 10000;
    public const Int32 VIP_POINTS_FOR_LEVEL_14 = 15000;
    public const Int32 VIP_POINTS_FOR_LEVEL_15 = 25000;

    public const byte MAX_VIP_LEVEL = 15;
}
