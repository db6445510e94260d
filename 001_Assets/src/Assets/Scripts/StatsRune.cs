/*
 * Reads game catalogue records from a MyBinaryReader and answers derived questions about them:
 * rune items and their requirement slots, rune sets per level, shop items, skill items with their
 * use flags, units, per-unit battle state and server listings. Each class's fromBytes reads its
 * fields in a fixed order and reads nested records in place, so the byte layout must match the
 * writer field for field. ShopItem and BasicUnitData resolve references through GlobalCache while
 * reading, and RuneSetsIds resolves its set when asked, so those lookups depend on the cache
 * contents at that moment. ServerInfo also sends an asynchronous HTTP request per server to fetch
 * a level and time the round trip, and raises onLevelAquired from the response callback.
 */
using UnityEngine;
using System.Net;
using System.IO;

/// <summary>
/// Splits stats by the raw byte value of StatsType: values 0 through 6 belong to main_stats and 7
/// through 12 to additional_stats.
/// </summary>
public class RuneAllStats : IStats
{
    public MainStats    main_stats        = new MainStats();
    public AdditionalStats    additional_stats        = new AdditionalStats();
    /// <summary>
    /// The compact and full readers consume the same two blocks in the same order, main first. The
    /// caller must pick the variant that matches how the bytes were written; RuneItem uses the
    /// compact one.
    /// </summary>
    public void fromBytesCompact( MyBinaryReader bytes )
    {
        main_stats.fromBytesCompact( bytes );
        additional_stats.fromBytesCompact( bytes );
    }
    public void fromBytes( MyBinaryReader bytes )
    {
        main_stats.fromBytes( bytes );
        additional_stats.fromBytes( bytes );
    }
    /// <summary>
    /// firstStat and lastStat are fixed bounds reported through IStats and do not depend on the
    /// loaded data.
    /// </summary>
    public StatsType firstStat
    {
        get 
        {
            return StatsType.HEALTH;
        }
    }
    public StatsType lastStat
    {
        get 
        {
            return StatsType.MANA_REGEN;
        }
    }
    /// <summary>
    /// Routing by byte value: a stat with value 4 is served by main_stats, 9 by additional_stats,
    /// and 13 or above logs an error and returns 0.
    /// </summary>
    public int getStat( StatsType stat_type )
    {
        if((byte)stat_type <= 6) return main_stats.getStat( stat_type );
        if((byte)stat_type <= 12) return additional_stats.getStat( stat_type );
        Dbg.logErr("RuneAllStats.getStat( stat_type {0} )  incorrect stat_type", stat_type );
        return 0;
    }
    /// <summary>
    /// Uses the same split as getStat; an out-of-range type is logged and the value is dropped.
    /// </summary>
    public void setStat( StatsType stat_type , int value )
    {
        if((byte)stat_type <= 6) main_stats.setStat( stat_type , value);
        else if((byte)stat_type <= 12) additional_stats.setStat( stat_type, value);
        else Dbg.logErr("RuneAllStats.setStat( stat_type {0}, value {1} )  incorrect stat_type",  stat_type, value );
    }
    /// <summary>
    /// Delegates to each block's add, passing the matching block of ms2.
    /// </summary>
    public void add( RuneAllStats ms2)
    {
        main_stats.add(ms2.main_stats);
        additional_stats.add(ms2.additional_stats);
    }
}

public class StarStatsDelta
{
    public void fromBytes( MyBinaryReader bytes )
    {
        
    }
}
/// <summary>
/// A stat paired with a float amount; on the wire the stat is one byte followed by a single.
/// </summary>
public class StatValuePair
{
    public StatValuePair(StatsType stat, float value)
    {
        this.stat = stat;
        this.value = value;
    }

    /// <summary>
    /// Sets NO_STAT and 1 first, then fromBytes overwrites both from the reader.
    /// </summary>
    public StatValuePair(MyBinaryReader bytes)
    {
        stat = StatsType.NO_STAT;
        value = 1;
        fromBytes(bytes);
    }

    public void fromBytes(MyBinaryReader bytes)
    {
        stat = (StatsType) bytes.ReadByte();
        value = bytes.ReadSingle();
    }

    public StatsType stat;
    public float value;
}
/// <summary>
/// One requirement slot of a rune item: which rune item is needed and how many.
/// </summary>
public class ComplexRuneItemReq
{
    public RuneItemId req_item_id;
    public byte req_item_count;
    public void fromBytes( MyBinaryReader bytes )
    {
        req_item_id = (RuneItemId) bytes.ReadUInt16();
        req_item_count = bytes.ReadByte();
    }
    /// <summary>
    /// A slot whose id or count is 0 counts as empty; getReqsAsList skips it.
    /// </summary>
    public bool isValid
    {
        get { return req_item_id > 0 && req_item_count > 0; }
    }
}

public class RuneItem
{
    public RuneItemId rune_item_id;
    public RuneType rune_type;
    public ushort req_level;
    public int gold_cost;
    public RuneAllStats  stats = new RuneAllStats();
    public RuneReqs  reqs = new RuneReqs();
    /// <summary>
    /// Read order: id (ushort), type (byte), required level (ushort), gold cost (int32), compact
    /// stats, then the three requirement slots.
    /// </summary>
    public void fromBytes( MyBinaryReader bytes )
    {
        rune_item_id = (RuneItemId) bytes.ReadUInt16();
        rune_type = (RuneType) bytes.ReadByte();
        req_level = bytes.ReadUInt16();
        gold_cost = bytes.ReadInt32();
        stats.fromBytesCompact( bytes );
        reqs.fromBytes( bytes );

    }
    /// <summary>
    /// Complex, rare, epic and legendary runes count as assemblies; simple runes, parts and things
    /// do not.
    /// </summary>
    public bool isRuneAssembly()
    {
        switch (rune_type)
        {
            case RuneType.RUNE_COMPLEX:
            case RuneType.RUNE_RARE:
            case RuneType.RUNE_EPIC:
            case RuneType.RUNE_LEGENDARY: return true;
            default: return false;
        }
    }
    public bool isRunePart()
    {
        return rune_type == RuneType.RUNE_COMPLEX_PART;
    }
    public bool isLegendary()
    {
        return rune_type == RuneType.RUNE_LEGENDARY;
    }
    /// <summary>
    /// Linear in star only for simple runes and parts. For example, a simple rune at star 2 gives
    /// 80 - 30 = 50 and a part at star 2 gives 90 - 20 = 70. Every other known type gives 0, and an
    /// unknown type is logged and gives 0.
    /// </summary>
    public int getRuneChance(byte star)
    {
        switch (rune_type)
        {
            case RuneType.RUNE_SIMPLE: return (80 - star*15);
            case RuneType.RUNE_COMPLEX: return 0;
            case RuneType.RUNE_RARE: return 0;
            case RuneType.RUNE_EPIC: return 0;
            case RuneType.RUNE_LEGENDARY: return 0;
            case RuneType.RUNE_COMPLEX_PART: return (90 - star * 10);
            case RuneType.RUNE_THING: return 0;
            default:
                Dbg.logErr("RuneItem.getRuneChance()   rune_type is incorrect {0}", rune_type);
                return 0;
        }
    }
    /// <summary>
    /// The star argument does not change the result: simple runes give 15, parts 99, other known
    /// types 0, and an unknown type is logged and gives 0.
    /// </summary>
    public ushort getMaxRunesForStarMission(byte star)
    {
        switch (rune_type)
        {
            case RuneType.RUNE_SIMPLE: return 15;
            case RuneType.RUNE_COMPLEX_PART: return 99;
            case RuneType.RUNE_COMPLEX: return 0;
            case RuneType.RUNE_RARE: return 0;
            case RuneType.RUNE_EPIC: return 0;
            case RuneType.RUNE_LEGENDARY: return 0;
            case RuneType.RUNE_THING: return 0;
            default:
                Dbg.logErr("RuneItem.getMaxRuneCnt()   rune_type is incorrect {0}", rune_type);
                return 0;
        }
    }
    /// <summary>
    /// A constant 2, whatever the rune type.
    /// </summary>
    public ushort getMaxRunesForOneTimeMission()
    {
        return 2;
    }
}
/// <summary>
/// Three fixed requirement slots, read in the order req0, req1, req2.
/// </summary>
public class RuneReqs
{
    public ComplexRuneItemReq req0 = new ComplexRuneItemReq();
    public ComplexRuneItemReq req1 = new ComplexRuneItemReq();
    public ComplexRuneItemReq req2 = new ComplexRuneItemReq();
    public void fromBytes( MyBinaryReader bytes )
    {
        req0.fromBytes( bytes );
        req1.fromBytes( bytes );
        req2.fromBytes( bytes );
    }
    /// <summary>
    /// Indices 0 to 2 map to the slots. Any other index logs an error and returns 0; getID returns
    /// NO_RUNEITEM_ID instead.
    /// </summary>
    public int getCount(int idx)
    {
        switch (idx)
        {
            case 0: return req0.req_item_count;
            case 1: return req1.req_item_count;
            case 2: return req2.req_item_count;
        }
        Dbg.logErr("RuneReqs.getCount( idx {0} )  incorrect idx", idx);
        return 0;
    }
    public RuneItemId getID(int idx)
    {
        switch (idx)
        {
            case 0: return req0.req_item_id;
            case 1: return req1.req_item_id;
            case 2: return req2.req_item_id;
        }
        Dbg.logErr("RuneReqs.getID( idx {0} )  incorrect idx", idx);
        return RuneItemId.NO_RUNEITEM_ID;
    }
    /// <summary>
    /// Expands each valid slot into repeated ids. For example, slot 0 with id A and count 2 plus
    /// slot 2 with id B and count 1 give [A, A, B]. Each call builds a new list.
    /// </summary>
    public System.Collections.Generic.List<RuneItemId> getReqsAsList()
    {
        var lst = new System.Collections.Generic.List<RuneItemId>();
        if (req0.isValid)
            for (int i = 0; i < req0.req_item_count; i++)
                lst.Add(req0.req_item_id);
        if (req1.isValid)
            for (int i = 0; i < req1.req_item_count; i++)
                lst.Add(req1.req_item_id);
        if (req2.isValid)
            for (int i = 0; i < req2.req_item_count; i++)
                lst.Add(req2.req_item_id);
        return lst;
    }
}
/// <summary>
/// A set of six rune ids plus an item type, keyed by runes_set_id.
/// </summary>
public class NeededRunesForLevel
{
    public short runes_set_id;
    public RuneItemId rune1_id;
    public RuneItemId rune2_id;
    public RuneItemId rune3_id;
    public RuneItemId rune4_id;
    public RuneItemId rune5_id;
    public RuneItemId rune6_id;
    public byte item_type;
    public void fromBytes( MyBinaryReader bytes )
    {
        runes_set_id = bytes.ReadInt16();
        rune1_id = (RuneItemId) bytes.ReadUInt16();
        rune2_id = (RuneItemId)bytes.ReadUInt16();
        rune3_id = (RuneItemId)bytes.ReadUInt16();
        rune4_id = (RuneItemId)bytes.ReadUInt16();
        rune5_id = (RuneItemId)bytes.ReadUInt16();
        rune6_id = (RuneItemId)bytes.ReadUInt16();
        item_type = bytes.ReadByte();
    }
    /// <summary>
    /// Returns the position 0 to 5 of the first matching slot, so when an id appears twice the
    /// lower index wins. If no slot matches, it logs an error and returns 255.
    /// </summary>
    public byte findRuneIdx( RuneItemId rune_item_id )
    {
        if( rune1_id == rune_item_id ) return 0;
        if( rune2_id == rune_item_id ) return 1;
        if( rune3_id == rune_item_id ) return 2;
        if( rune4_id == rune_item_id ) return 3;
        if( rune5_id == rune_item_id ) return 4;
        if( rune6_id == rune_item_id ) return 5;

        Dbg.logErr("NeededRunesForLevel.findRuneIdx( rune_item_id {0} )   not found", rune_item_id );
        return 255;
    }
}
/// <summary>
/// Ten rune set ids, one for each level from 1 to 10, read in level order.
/// </summary>
public class RuneSetsIds
{
    public short runeset_id_for_1_lvl;
    public short runeset_id_for_2_lvl;
    public short runeset_id_for_3_lvl;
    public short runeset_id_for_4_lvl;
    public short runeset_id_for_5_lvl;
    public short runeset_id_for_6_lvl;
    public short runeset_id_for_7_lvl;
    public short runeset_id_for_8_lvl;
    public short runeset_id_for_9_lvl;
    public short runeset_id_for_10_lvl;
    public void fromBytes(MyBinaryReader bytes)
    {
        runeset_id_for_1_lvl = bytes.ReadInt16();
        runeset_id_for_2_lvl = bytes.ReadInt16();
        runeset_id_for_3_lvl = bytes.ReadInt16();
        runeset_id_for_4_lvl = bytes.ReadInt16();
        runeset_id_for_5_lvl = bytes.ReadInt16();
        runeset_id_for_6_lvl = bytes.ReadInt16();
        runeset_id_for_7_lvl = bytes.ReadInt16();
        runeset_id_for_8_lvl = bytes.ReadInt16();
        runeset_id_for_9_lvl = bytes.ReadInt16();
        runeset_id_for_10_lvl = bytes.ReadInt16();
    }
    /// <summary>
    /// A level outside 1 to 10, including 0, leaves runeset_id at 0, and that 0 is still passed to
    /// GlobalCache. The result is whatever the cache holds for the id at call time.
    /// </summary>
    public NeededRunesForLevel neededRunesForLevel( byte level )
    {
        short runeset_id = 0;
        switch (level)
        {
            case 1: runeset_id = runeset_id_for_1_lvl; break;
            case 2: runeset_id = runeset_id_for_2_lvl; break;
            case 3: runeset_id = runeset_id_for_3_lvl; break;
            case 4: runeset_id = runeset_id_for_4_lvl; break;
            case 5: runeset_id = runeset_id_for_5_lvl; break;
            case 6: runeset_id = runeset_id_for_6_lvl; break;
            case 7: runeset_id = runeset_id_for_7_lvl; break;
            case 8: runeset_id = runeset_id_for_8_lvl; break;
            case 9: runeset_id = runeset_id_for_9_lvl; break;
            case 10: runeset_id = runeset_id_for_10_lvl; break;
            
        }
        return GlobalCache.getNeededRunesForLevel(runeset_id);
    }

}
/// <summary>
/// One requirement slot of a shop item: item id, required item level and count.
/// </summary>
public class ComplexShopItemReq
{
    public ShopItemId req_shopitem_id;
    public byte req_shopitem_level;
    public byte req_shopitem_count;
    public void fromBytes(MyBinaryReader bytes)
    {
        req_shopitem_id = (ShopItemId) bytes.ReadUInt16();
        req_shopitem_level = bytes.ReadByte();
        req_shopitem_count = bytes.ReadByte();
    }
    public bool isValid
    {
        // As with rune slots, an id of 0 or a count of 0 makes the slot empty.
        get { return req_shopitem_id > 0 && req_shopitem_count > 0; }
    }
}
public class ShopItem : System.IComparable<ShopItem>
{
    /// <summary>
    /// Bit masks tested against item_type: 2 means one-time use, 8 means VIP 2 and 16 means VIP 3.
    /// </summary>
    const byte          IT_ONE_TIME_USE = 2;
    const byte          IT_VIP_2_REQUIRED = 8;
    const byte          IT_VIP_3_REQUIRED = 16;

    public ShopItemId shop_item_id;
    public byte item_type;
    public ShopIdx shop_idx;
    public short  req_level;
    public int crystal_cost;
    public int gold_cost;

    public ItemAllStats   all_stats = new ItemAllStats();

    public SkillItemId skill_item_id;
    public CharacterClassId specially_for_class_id;

    /// <summary>
    /// Filled from GlobalCache in fromBytes; while it stays null the item is not magic and the
    /// skill-based members fall back.
    /// </summary>
    SkillItem   skill_item=null;
    public ShopItemReqs reqs = new ShopItemReqs();
    private bool is_collecting;
    /// <summary>
    /// After the raw fields it derives three things: the skill item lookup, is_collecting when both
    /// costs are 0, and the typed price. These are only computed here, so changing the costs later
    /// does not refresh them.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        shop_item_id = (ShopItemId) bytes.ReadUInt16();
        item_type = bytes.ReadByte();
        shop_idx = (ShopIdx) bytes.ReadByte();
        req_level = bytes.ReadInt16();
        crystal_cost = bytes.ReadInt32();
        gold_cost = bytes.ReadInt32();
        all_stats.fromBytesCompact(bytes);
        skill_item_id = (SkillItemId) bytes.ReadUInt16();
        specially_for_class_id = (CharacterClassId) bytes.ReadByte();
        reqs.fromBytes(bytes);
        skill_item = GlobalCache.getSkillItem(skill_item_id);
        is_collecting = gold_cost == 0 && crystal_cost == 0;
        buildTypedPrice();
    }

	/// <summary>
	/// Sorts by req_level ascending, then by totalCost ascending. Two items at level 5 costing 100
	/// and 300 give -1. Level 6 against level 5 gives 1 whatever the cost. Equal level and equal
	/// cost give 0.
	/// </summary>
	public int CompareTo (ShopItem ui)
	{
		int total_cost = this.totalCost;
		int ui_total_cost = ui.totalCost;
		int level = req_level;
		int ui_level = ui.req_level;
		if(level < ui_level) return -1;
		if(level == ui_level)
		{
			if( total_cost < ui_total_cost) return -1;
			if( total_cost == ui_total_cost) return 0;
		}
        return 1;
	}

    public bool oneTimeUse
    {
        get { return (item_type & IT_ONE_TIME_USE) != 0; }
    }
    public bool vip2Required
    {
        get { return (item_type & IT_VIP_2_REQUIRED) != 0; }
    }
    public bool vip3Required
    {
        get { return (item_type & IT_VIP_3_REQUIRED) != 0; }
    }

    public bool hasCrit
    {
        // An item counts as having a crit when its crit possibility is above 0.
        get { return all_stats.crit_info.crit_possibility > 0; }
    }

    // если true, то этот итем надо сначала собрать
    public bool isComplex
    {
        // Any single valid requirement slot is enough to make the item complex.
        get { return reqs.req0.isValid || reqs.req1.isValid || reqs.req2.isValid; }
    }
    public bool isImprovable
    {
        // The Invictus armor is never improvable. A magic item is improvable only when its skill's
        // value_step is non-zero, because with a zero step getValue stays the same at every level.
        // All other items are improvable.
        get {
            if(shop_item_id == ShopItemId.SI_INVICTUS_ARMOR) return false;
            if(isMagicItem) {
                if( skill_item.value_step == 0 ) return false;
                return true;
            }
            return true;
        }
    }
    public bool isMagicItem
    {
        get { return skill_item != null; }
    }
    public byte magicDuration
    {
        // Returns 255 when there is no skill item.
        get { return skill_item == null? (byte)255 : skill_item.duration;}
    }
    public float magicValue(short level)
    {
        // Returns -1 for a non-magic item; otherwise returns the skill's value at that level.
        if(skill_item == null) return -1;
        return skill_item.getValue(level);
    }
    public byte maxItemLevel // это максимальный уровень, до которого можно качать вещь
    {
        get
        {
            // Magic and crit items cap at 41, every other item at 61; the magic check comes first.
            if (isMagicItem) return 41;
            if (hasCrit) return 41;
            return 61;
        }
    }

    /// <summary>
    /// Each crystal weighs 10 gold, so 50 gold plus 3 crystals gives 80. CompareTo orders by this
    /// value.
    /// </summary>
    public int totalCost { get { return gold_cost + 10 * crystal_cost; } }
    public bool isCollecting { get { return is_collecting;} }

    public MoneyTypedPrice typedPrice {  get { return typed_price;} }

    MoneyTypedPrice typed_price = new MoneyTypedPrice();

    /// <summary>
    /// Gold is chosen whenever gold_cost is above 0, even if crystal_cost is also set. Otherwise
    /// crystal is chosen, which also covers the collecting case where both are 0 and the cost stays
    /// 0.
    /// </summary>
    private void buildTypedPrice()
    {
  		typed_price.money_type = gold_cost > 0? MoneyType.MONEY_GOLD : MoneyType.MONEY_CRYSTAL;
        typed_price.cost = typed_price.money_type == MoneyType.MONEY_GOLD? gold_cost : crystal_cost;
    }
}

/// <summary>
/// A value type, so typedPrice hands out a copy, and changing that copy does not affect the item.
/// </summary>
public struct MoneyTypedPrice
{
    public MoneyType money_type ;
    public int cost ;
    public MoneyTypedPrice(MoneyType money_type, int cost)
    {
        this.money_type = money_type;
        this.cost = cost;
    }
}

public class ShopItemReqs
{
    public ComplexShopItemReq req0 = new ComplexShopItemReq();
    public ComplexShopItemReq req1 = new ComplexShopItemReq();
    public ComplexShopItemReq req2 = new ComplexShopItemReq();
    /// <summary>
    /// Reads the same three-slot layout as RuneReqs, but each slot also carries a required level.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        req0.fromBytes(bytes);
        req1.fromBytes(bytes);
        req2.fromBytes(bytes);
    }
    public int getCount(int idx)
    {
        switch (idx)
        {
            case 0: return req0.req_shopitem_count;
            case 1: return req1.req_shopitem_count;
            case 2: return req2.req_shopitem_count;
        }
        Dbg.logErr("ShopItemReqs.getCount( idx {0} )  incorrect idx", idx);
        return 0;
    }
    /// <summary>
    /// Indices 0 to 2 map to the slots; any other index logs an error and returns 0.
    /// </summary>
    public int getLevel(int idx)
    {
        switch (idx)
        {
            case 0: return req0.req_shopitem_level;
            case 1: return req1.req_shopitem_level;
            case 2: return req2.req_shopitem_level;
        }
        Dbg.logErr("ShopItemReqs.getLevel( idx {0} )  incorrect idx", idx);
        return 0;
    }
    public ShopItemId getID(int idx)
    {
        switch (idx)
        {
            case 0: return req0.req_shopitem_id;
            case 1: return req1.req_shopitem_id;
            case 2: return req2.req_shopitem_id;
        }
        Dbg.logErr("ShopItemReqs.getID( idx {0} )  incorrect idx", idx);
        return ShopItemId.NO_SHOPITEM_ID;
    }

    /// <summary>
    /// Filled on the first getReqsAsList call with all three slots, valid or not. The same list
    /// instance is returned every time, so a caller that changes it changes what later callers see.
    /// It holds the slot objects themselves, so a later fromBytes into them shows through the list.
    /// </summary>
    System.Collections.Generic.List<ComplexShopItemReq> reqs = new System.Collections.Generic.List<ComplexShopItemReq>();
    public System.Collections.Generic.List<ComplexShopItemReq> getReqsAsList()
    {
        if (reqs.Count == 0)
        {
            reqs.Add(req0);
            reqs.Add(req1);
            reqs.Add(req2);
        }
        return reqs;
    }
}

public class MagicUseParams
{
    /// <summary>
    /// Bit masks tested against flags: 1 means multiple, 2 means usable on immune and 4 means
    /// physical damage only.
    /// </summary>
    const byte FLAG_MULTIPLE = (byte)1;
    const byte FLAG_MAY_BE_USED_ON_IMMUNE = (byte)2;
    const byte FLAG_ONLY_PHYSIC_DAMAGE = (byte)4;
    
    public MAGIC_USING_TYPE using_type;
    public PASSIVE_SUBTYPE  passive_subtype;
    public ACTIVE_SUBTYPE  active_subtype;
    public byte flags;
    /// <summary>
    /// Reads four bytes in order: using type, passive subtype, active subtype, flags.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        using_type = (MAGIC_USING_TYPE)bytes.ReadByte();
        passive_subtype = (PASSIVE_SUBTYPE)bytes.ReadByte();
        active_subtype = (ACTIVE_SUBTYPE) bytes.ReadByte();
        flags = bytes.ReadByte();
    }
    public bool isMultiple
    {
        get { return (flags & FLAG_MULTIPLE) != 0; }
    }
    public bool isOnEnemy
    {
        // These three checks are exact matches on active_subtype, so AST_BOTH leaves isOnEnemy and
        // isOnAlly false. Code that checks targeting must test isOnBoth as well.
        get { return active_subtype == ACTIVE_SUBTYPE.AST_ON_ENEMY; }
    }
    public bool isOnAlly
    {
        get { return active_subtype == ACTIVE_SUBTYPE.AST_ON_ALLY; }
    }
    public bool isOnBoth
    {
        get { return active_subtype == ACTIVE_SUBTYPE.AST_BOTH; }
    }
    public bool canBeUsedOnImmune
    {
        get { return (flags & FLAG_MAY_BE_USED_ON_IMMUNE) != 0; }
    }
    public bool makeOnlyPhysicDamage
    {
        get { return (flags & FLAG_ONLY_PHYSIC_DAMAGE) != 0; }
    }
    
}
public class SkillItem
{
    // basic parameters
    public SkillItemId skill_item_id;
    public short initial_value;
    public short initial_chance;
    public byte value_step;
    public byte chance_step;
    public byte duration;
    // battle logic parameters
    public byte cooldown;
    public byte initial_cooldown;
    public short mana_to_use;
    public MagicUseParams use_params = new MagicUseParams();

    /// <summary>
    /// The read order must match the writer; use_params comes last.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        skill_item_id = (SkillItemId) bytes.ReadUInt16();
        initial_value = bytes.ReadInt16();
        initial_chance = bytes.ReadInt16();
        value_step = bytes.ReadByte();
        chance_step = bytes.ReadByte();
        duration = bytes.ReadByte();
        cooldown = bytes.ReadByte();
        initial_cooldown = bytes.ReadByte();
        mana_to_use = bytes.ReadInt16();
        use_params.fromBytes(bytes);
    }
    /// <summary>
    /// These properties pass use_params through so callers do not reach into it.
    /// </summary>
    public MAGIC_USING_TYPE usingType
    {
        get { return use_params.using_type;}
    }
    public bool isMultiple
    {
        get { return use_params.isMultiple; }
    }
    public bool canBeUsedOnEnemy
    {
        get { return use_params.isOnEnemy; }
    }
    public bool canBeUsedOnAlly
    {
        get { return use_params.isOnAlly; }
    }
    public bool canBeUsedBoth
    {
        get { return use_params.isOnBoth; }
    }
    public bool canBeUsedOnImmune
    {
        get { return use_params.canBeUsedOnImmune; }
    }
    public bool makeOnlyPhysicDamage
    {
        get { return use_params.makeOnlyPhysicDamage; }
    }
    /// <summary>
    /// A piecewise cost. Level 3 costs 25 + 15 = 40, level 7 costs 70, level 15 costs 100 + 100 =
    /// 200 and level 45 costs 700 + 250 = 950. At the seams, level 4 costs 45 and level 5 costs 50;
    /// level 9 costs 90 and level 10 costs 100; level 39 costs 680 and level 40 costs 700.
    /// </summary>
    public int improveCost(short level)
    {
        if (level >= 40) return 700 + (level - 40) * 50;
        if (level >= 10) return 100 + (level - 10) * 20;
        if (level >= 5) return level * 10;
        return 25 + level * 5;
    }
    /// <summary>
    /// The multiplier grows by 0.05 per level above 1. For example, a base of 40 at level 21 has k
    /// = 2 and gives 80. The cast to short drops any fraction.
    /// </summary>
    public short manaToUse(short level)
    {
        double k = 1 + (double) (level - 1) / 20;
        return (short)(mana_to_use * k);
    }
    /// <summary>
    /// value_step is in tenths, so a step of 15 adds 1.5 per level. Shop item skills and steps up
    /// to 24 grow linearly; larger steps follow (level - 1)^1.15. For example, with an initial
    /// value of 10, a step of 30 and level 11, the result is 10 + 14.13 × 3 ≈ 52.4 instead of the
    /// linear 40. Level 1 returns initial_value either way.
    /// </summary>
    public float getValue(short level)
    {
        float value_step_k = (float) value_step * 0.1f;
        if (isShopItemSkill || value_step <= 24)
            return initial_value + (float) (level - 1) * value_step_k;
        return initial_value + Mathf.Pow((float) (level - 1), 1.15f) * value_step_k;
    }
    /// <summary>
    /// Skill ids above 1000 count as shop item skills, which keep the linear curve in getValue.
    /// </summary>
    private bool isShopItemSkill
    {
        get { return (int)skill_item_id > 1000; }
    }
    
}
public class BasicUnitData
{
    public int unit_user_id;
    public BarrackItemId barrack_item_id;
    public UnitPos pos;
    public BigUid owner_uid;
    public BarrackItem barrack_item { get; private set; }

    /// <summary>
    /// The barrack item is resolved from GlobalCache right after the ids are read. If none is
    /// found, the error is logged and barrack_item stays null. The properties below all read
    /// through barrack_item, so they need it to be non-null.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        unit_user_id = bytes.ReadInt32();
        barrack_item_id = (BarrackItemId) bytes.ReadUInt16();
        pos = (UnitPos) bytes.ReadSByte();
        owner_uid = bytes.ReadBigUid();
        barrack_item = GlobalCache.getBarrackItem(barrack_item_id);
        if( barrack_item == null) Dbg.logErr("BasicUnitData.fromBytes( barrack_item_id {0} )  barrack_item == null", barrack_item_id);
    }
    /// <summary>
    /// Sets up the unit from an existing BarrackItem instead of from bytes. unit_user_id becomes -1
    /// and the barrack_item_id field is left as it was; barrackItemId reads its value from
    /// barrack_item instead.
    /// </summary>
    public void init(BarrackItem bi)
    {
        barrack_item = bi;
        if( barrack_item == null) 
            Dbg.logErr("BasicUnitData.init()  barrack_item == null", barrack_item_id);
        unit_user_id = -1;
    }
    // setters / Properties
    public BarrackItemId barrackItemId
    {
        get { return barrack_item.barrack_item_id; }
    }
    public bool inBrigade
    {
        // pos is read as a signed byte; a negative value means the unit is not in a brigade.
        get { return (int)pos >= 0;}
    }
    public UnitPos posInBrigade
    {
        get { return pos; }
        set { pos = value; }       
    }
    public bool canBeBoughtInBarrack
    {
        get { return barrack_item.canBeBoughtInBarrack; }
    }
    public bool isHealer
    {
        get { return barrack_item.isHealer; }
    }
    public bool isMelee
    {
        get { return barrack_item.isMelee; }
    }
    public bool isMultiple
    {
        get { return barrack_item.isMultiple; }
    }
    public AttackType attackType
    {
        get { return barrack_item.attackType; }
    }
    public System.Collections.Generic.List<AttackType> unitImmunities
    {
        get { return barrack_item.unitImmunities; }
    }
    public int goldCost
    {
        get { return barrack_item.gold_cost; }
    }
    /// <summary>
    /// Delegates to the barrack item, so the rune sets follow the unit's type rather than its
    /// instance.
    /// </summary>
    public NeededRunesForLevel neededRunesForLevel( byte level )
    {
        return barrack_item.neededRunesForLevel(level);
    }

}

/// <summary>
/// Both fractions are 1 until fromBytes overwrites them; cooldowns are read last.
/// </summary>
public class OneUnitState
{
    public float cur_health_percents;
    public float cur_mana_percents;
    public DORDAVIOString cooldowns = new DORDAVIOString();
    public OneUnitState()
    {
        cur_health_percents = 1;
        cur_mana_percents = 1;
    }
    public void fromBytes(MyBinaryReader bytes)
    {
        cur_health_percents = bytes.ReadSingle();
        cur_mana_percents = bytes.ReadSingle();
        cooldowns.fromBytes(bytes);
    }
}

public class ServerInfo
{
    /// <summary>
    /// Ping times are capped at 999 ms, and a failed request also records 999.
    /// </summary>
    const int MAX_PING_TIME = 999;
    public enum ServerStatus { NORMAL , HIGH, OVERPOPULATED, CLOSED }

    public ushort        server_id;
    public string        server_name = string.Empty;
    public string        server_ip = string.Empty;
    public int           server_port;
    public sbyte         time_zone;
    public string        supported_regions = string.Empty;
    public string        client_version = string.Empty;
    public int           max_total_count;
    public int           max_online_count;
    public int           ping_time;
    public bool          is_connected;
    int                 online_clients;
    int                 total_clients;

    /// <summary>
    /// Initialised with an empty delegate, so the callback can invoke it without a null check.
    /// </summary>
    public event System.Action  onLevelAquired = delegate { };
    static System.Action        bda;

    public int                  level { get; private set;} 

    /// <summary>
    /// The server_id argument is ignored; every server gets MyData.hashedViewerId.
    /// </summary>
    static ulong getUidForLvlRequest(ushort server_id)
    {
        return MyData.hashedViewerId;
    }
    /// <summary>
    /// Sends an asynchronous GET to a fixed port on server_ip, with server_id and the uid in the
    /// query, and returns at once. Results arrive later in the callback, which updates ping_time
    /// and level and raises onLevelAquired.
    /// </summary>
    public void requestLevel()
    {
        string request_uri_string =
            string.Format("http://{0}:82/?serv={1}&id={2}", server_ip, server_id, getUidForLvlRequest(server_id));
        Dbg.logFormat("ServerInfo.requestLevel()  request_uri_string {0}", request_uri_string);

        HttpWebRequest   request = (HttpWebRequest)WebRequest.Create(request_uri_string);

        request.Credentials = CredentialCache.DefaultCredentials;

        // The send time is taken before BeginGetResponse, so the measured ping includes setting up
        // the request.
        System.DateTime time_send = System.DateTime.Now;

        System.AsyncCallback cb = (ar) =>
            {
                try
                {
                    HttpWebRequest weq = (HttpWebRequest)ar.AsyncState;
                    HttpWebResponse response = (HttpWebResponse)weq.EndGetResponse(ar);
                    // A non-OK status only logs a warning; level, ping_time and the event are left
                    // untouched.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        Dbg.logWarning("ServerInfo.requestLevel()  server_id {0}  response.StatusCode {1}", server_id, response.StatusCode);
                    else
                    {
                        using (Stream receiveStream = response.GetResponseStream())
                        {
                            System.TimeSpan ts = System.DateTime.Now.Subtract(time_send);
                            // A 1500 ms round trip is stored as 999.
                            ping_time = System.Math.Min((int)ts.TotalMilliseconds, MAX_PING_TIME);
                            using (StreamReader readStream = new StreamReader(receiveStream, System.Text.Encoding.UTF8))
                            {
                                string str = readStream.ReadLine();
                                // The first response line must be an integer. Only WebException is
                                // caught below, so a line that Convert.ToInt32 cannot parse throws
                                // outside that handler.
                                level = System.Convert.ToInt32(str);
                                onLevelAquired();
                                Dbg.logFormat("ServerInfo.requestLevel()  server_id {0}  level {1}  level_str {2}", server_id, level, str);
                            }
                        }
                    }
                }
                catch (System.Net.WebException e)
                {
					// On a network failure the ping is set to the cap and level to -1, and the
					// event is still raised, so listeners also hear about failures.
					ping_time = MAX_PING_TIME;
                    level = -1 ;
                    onLevelAquired();
                    Dbg.logWarning("ServerInfo.requestLevel()  server_id {0}  WebException e {1}", server_id, e);
                }
            };
        request.BeginGetResponse(cb, request);
    }

    /// <summary>
    /// The port is read before the ip. This reads only the static part; connection state and client
    /// counts stay at their old values unless fromBytesFull is used.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        server_id = bytes.ReadUInt16();
        server_name = bytes.ReadString();
        server_port = bytes.ReadInt32();
        server_ip = bytes.ReadString();
        time_zone = bytes.ReadSByte();
        supported_regions = bytes.ReadString();
        client_version = bytes.ReadString();
        max_total_count = bytes.ReadInt32();
        max_online_count = bytes.ReadInt32();
    }
    public void fromBytesFull(MyBinaryReader bytes)
    {
        fromBytes(bytes);
        // Only the byte value 1 counts as connected.
        is_connected = bytes.ReadByte() == (byte)1;
        online_clients = bytes.ReadInt32();
        total_clients = bytes.ReadInt32();
    }

    // не отображать пока не пинговали
    public bool unpinged { get { return ping_time == 0;} }

    /// <summary>
    /// The order of the checks matters. With max_total_count 1000 and max_online_count 200: 1000
    /// total clients gives CLOSED, 600 total with 200 online gives OVERPOPULATED, 600 total with 50
    /// online gives HIGH, and 400 total gives NORMAL.
    /// </summary>
    public ServerStatus serverStatus
    {
        get
        {
            if (total_clients >= max_total_count) return ServerStatus.CLOSED;
            if (online_clients >= max_online_count) return ServerStatus.OVERPOPULATED;
            if (total_clients >= (float)max_total_count * 0.5f) return ServerStatus.HIGH;
            return ServerStatus.NORMAL;
        }
    }
	/// <summary>
	/// Both 0 (not fetched yet) and -1 (request failed) count as having no level.
	/// </summary>
	public bool hasLevel() {return level > 0;}
    /// <summary>
    /// A disconnected server is never recommended. A server where the player has a level is always
    /// recommended, even when closed or full. Any other server is recommended unless it is closed
    /// or overpopulated.
    /// </summary>
    public bool canRecommend ()
    {
        if (!is_connected)
            return false;
        if (hasLevel())
            return true;
        if (serverStatus == ServerStatus.CLOSED)
            return false;
        if (serverStatus == ServerStatus.OVERPOPULATED)
            return false;
        return true;
    }
    public string firstSupportedRegion
    {
        get {
            // These are substring checks and UA is tested before US. Anything else, including an
            // empty string, gives Asia.
            if (supported_regions.Contains("UA"))
                return "Europe";
            if (supported_regions.Contains("US"))
                return "USA";
            return "Asia";
        }
    }

    public override string ToString()
    {
        // Covers only the identifying fields; client counts, limits and regions are left out.
        return string.Format("server_id {0}, server_name {1}, server_ip {2}, server_port {3}, time_zone {4}",
            server_id, server_name, server_ip, server_port, time_zone);
    }
}
