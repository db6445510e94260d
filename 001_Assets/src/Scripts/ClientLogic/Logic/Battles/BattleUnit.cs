/*
 * Per-unit battle data that the client rebuilds from the server stream: variable stats, effect
 * lists with cached simple-effect counters and orb state, carried items, and the skill records
 * behind magic items and unit skills. Each fromBytes reads fields in a fixed order that must match
 * the stream, and lists arrive as a count followed by that many records. Cooldowns change in three
 * ways: read from the stream, reset, or decreased by one per call. BattleItemsHolder and
 * BattleSkillsContainer pass each of these calls on to their BattleSkillBase entries, and static
 * shop and skill data comes from GlobalCache lookups by id.
 */
using System.Collections.Generic;


public class VariableStats
{
    public int health;
    public int mana;
    public int damage;
    public int armor;
    public int magic_armor;
    public int accuracy;
    public int hregen;
    public int mregen;
    public ushort agility;                  // возможность уклонения от удара
    public ushort vamp;                     // доля косвенного повреждения, полученного юнитом при ударе, для усиления жизни
    public ushort blade_mail;              // доля косвенногопоявреждения, полученного юнитом при ударе, нанесённая атакующему


    public VariableStats()
    {
    }


    /// <summary>
    /// Reads damage, both armors, accuracy, both regens and the three ushort stats in that order.
    /// Health and mana are not read by this method and keep their current values.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        damage = bytes.ReadInt32();

        armor = bytes.ReadInt32();
        magic_armor = bytes.ReadInt32();

        accuracy = bytes.ReadInt32();

        hregen = bytes.ReadInt32();
        mregen = bytes.ReadInt32();

        agility = bytes.ReadUInt16();
        vamp = bytes.ReadUInt16();
        blade_mail = bytes.ReadUInt16();
    }


    /// <summary>
    /// Maps a stat type to its field, with the ushort stats widened to int, and returns 0 for any
    /// type not listed. The cases match the set in hasStat, so keep the two in step when adding a
    /// stat.
    /// </summary>
    public int get(StatsType st)
    {
        switch (st)
        {
            case StatsType.HEALTH: return health;
            case StatsType.MANA: return mana;

            case StatsType.DAMAGE: return damage;

            case StatsType.ARMOR: return armor;
            case StatsType.MAGIC_ARMOR: return magic_armor;

            case StatsType.ACCURACY: return accuracy;

            case StatsType.AGILITY: return agility;
            case StatsType.VAMP: return vamp;
            case StatsType.BLADE_MAIL: return blade_mail;

            case StatsType.HEALTH_REGEN: return hregen;
            case StatsType.MANA_REGEN: return mregen;
            default:
                return 0;
        }
    }


    /// <summary>
    /// True exactly for the stat types that get has a case for; for every other type get returns 0.
    /// </summary>
    public static bool hasStat(StatsType st)
    {
        switch (st)
        {
            case StatsType.HEALTH:
            case StatsType.MANA:
            case StatsType.DAMAGE:
            case StatsType.ARMOR:
            case StatsType.ACCURACY:
            case StatsType.MAGIC_ARMOR:
            case StatsType.AGILITY:
            case StatsType.VAMP:
            case StatsType.BLADE_MAIL:
            case StatsType.HEALTH_REGEN:
            case StatsType.MANA_REGEN:
                return true;

            default:
                return false;
        }

    }
   

}


/// <summary>
/// The effect list is rebuilt on each read: it is cleared, then a count is read and that many
/// effect records follow.
/// </summary>
class OneLiveEffectsContainer
{
    public List<EffectBase> effects = new List<EffectBase>();


    public OneLiveEffectsContainer()
    {
    }


    public void fromBytes(MyBinaryReader bytes)
    {
        effects.Clear();

        byte count = bytes.ReadByte();
        for (byte i = 0; i < count; i++)
        {
            EffectBase eb = new EffectBase();
            eb.fromBytes(bytes);
            effects.Add(eb);
        }
    }
}


/// <summary>
/// Same layout and read as OneLiveEffectsContainer: a count, then that many effect records,
/// replacing the old list.
/// </summary>
class OneSimpleEffectsContainer
{
    public List<EffectBase> effects = new List<EffectBase>();


    public OneSimpleEffectsContainer()
    {
    }


    public void fromBytes(MyBinaryReader bytes)
    {
        effects.Clear();

        byte count = bytes.ReadByte();
        for (byte i = 0; i < count; i++)
        {
            EffectBase eb = new EffectBase();
            eb.fromBytes(bytes);
            effects.Add(eb);
        }
    }
}


/// <summary>
/// All effects on one unit: four passive lists, one simple list, cached simple-effect counters and
/// orb state. The flag properties below read the cached counters, not the effect lists.
/// </summary>
class BattleUnitEffectsContainer
{
    OneLiveEffectsContainer passive_onme_myhit = new OneLiveEffectsContainer();
    OneLiveEffectsContainer passive_onenemy_myhit = new OneLiveEffectsContainer();

    OneLiveEffectsContainer passive_onme_enemyhit = new OneLiveEffectsContainer();
    OneLiveEffectsContainer passive_onenemy_enemyhit = new OneLiveEffectsContainer();

    OneSimpleEffectsContainer simple_effects = new OneSimpleEffectsContainer();

    SimpleEffectsCached simple_effects_cached = new SimpleEffectsCached();


    public BattleUnitEffectsContainer()
    {
    }


    /// <summary>
    /// The read order is fixed: the four passive lists, the simple effects, the cached counters,
    /// then the orb effect and its duration. The current orb moves into last_orb_effect before the
    /// new one is read, so getLastOrb reports the orb from the previous read, and the enum default
    /// until a second read.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        passive_onme_myhit.fromBytes(bytes);
        passive_onenemy_myhit.fromBytes(bytes);

        passive_onme_enemyhit.fromBytes(bytes);
        passive_onenemy_enemyhit.fromBytes(bytes);

        simple_effects.fromBytes(bytes);

        simple_effects_cached.fromBytes(bytes);

		last_orb_effect = orb_effect;
		orb_effect = (ORB_EFFECTS)bytes.ReadByte();
		orb_duration = bytes.ReadByte();
    }

	
	ORB_EFFECTS orb_effect;
	ORB_EFFECTS last_orb_effect;
	byte orb_duration;
    
    public ORB_EFFECTS getOrb { get { return orb_effect; } }
    public ORB_EFFECTS getLastOrb { get { return last_orb_effect; } }
    public byte orbDuration { get { return orb_duration; } }
    
    
    
    public bool hasActiveMagicProtectionBySkill { get { return false; } }


    public bool hasTimeStopEffect { get { return false; } }


    /// <summary>
    /// Builds a new list on each call, simple effects first, then the four passive lists. The
    /// EffectBase objects are shared, but adding or removing entries does not touch the containers,
    /// and the cached counters are not included.
    /// </summary>
    public List<EffectBase> getAllEffects()
    {
        List<EffectBase> lst = new List<EffectBase>();

        lst.AddRange(simple_effects.effects);

        lst.AddRange(passive_onme_myhit.effects);
        lst.AddRange(passive_onenemy_myhit.effects);

        lst.AddRange(passive_onme_enemyhit.effects);
        lst.AddRange(passive_onenemy_enemyhit.effects);

        return lst;
    }


    // simple_effect

    public bool inStun { get { return simple_effects_cached.in_stun > 0; } }
    /// <summary>
    /// As with inStun, each of these flags is set while its cached counter is above zero;
    /// noMagicUse returns the raw counter instead.
    /// </summary>
    public bool inAstral { get { return simple_effects_cached.in_astral > 0; } }

    public bool noPhysicDamageMake { get { return simple_effects_cached.no_physic_damage_make > 0; } }
    public bool noPhysicDamageReceive { get { return simple_effects_cached.no_physic_damage_receive > 0; } }

    public short noMagicUse { get { return simple_effects_cached.no_magic_use; } }

    public bool totalMagicImmunity { get { return simple_effects_cached.total_magic_immunity > 0; } }

    public bool noIncHealth { get { return simple_effects_cached.no_inc_health > 0; } }


    public bool hasPoison { get { return getPoisonEffect != null; } }

    /// <summary>
    /// Gives 0 when no matching effect is present.
    /// </summary>
    public byte poisonTimeRemains { get { var ef = getPoisonEffect; return ef != null ? ef.duration_left : (byte)0; } }


    /// <summary>
    /// Searches only passive_onme_myhit and takes the first effect whose id is SKELETON_EFFECT_1.
    /// </summary>
    EffectBase getPoisonEffect { get { return passive_onme_myhit.effects.Find(x => x.effect_item_id == EffectId.SKELETON_EFFECT_1); } }


}


public class EffectBase
{
    public EffectId effect_item_id;
    public int value;
    public short chance;
    public byte duration_left;
    public byte flags;


    const byte CAN_BE_REMOVED_AS_NEGATIVE = 1 << 0;
    const byte CAN_BE_REMOVED_AS_POSITIVE = 1 << 1;


    byte MAX_EFFECT_DURATION = byte.MaxValue;


    public EffectBase()
    {
    }


    /// <summary>
    /// Reads the id, value, chance, remaining duration and flags in that order.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        effect_item_id = (EffectId)bytes.ReadUInt16();
        value = bytes.ReadInt32();
        chance = bytes.ReadInt16();
        duration_left = bytes.ReadByte();

        flags = bytes.ReadByte();
    }


    public bool canBeRemovedAsNegative { get { return 0 != (flags & CAN_BE_REMOVED_AS_NEGATIVE); } }
    public bool canBeRemovedAsPositive { get { return 0 != (flags & CAN_BE_REMOVED_AS_POSITIVE); } }


    /// <summary>
    /// True when duration_left equals 255, the byte maximum.
    /// </summary>
    public bool isDurationMax { get { return duration_left == MAX_EFFECT_DURATION; } }
}



/// <summary>
/// Ten short counters, read in declaration order; BattleUnitEffectsContainer treats each one above
/// zero as active.
/// </summary>
public class SimpleEffectsCached
{
    public short in_stun;
    public short no_agility;
    public short no_hregen;
    public short no_mregen;
    public short no_inc_health;
    public short in_astral;
    public short no_physic_damage_make;
    public short no_physic_damage_receive;
    public short no_magic_use;
    public short total_magic_immunity;


    public SimpleEffectsCached()
    {
    }


    public void fromBytes(MyBinaryReader bytes)
    {
        in_stun = bytes.ReadInt16();

        no_agility = bytes.ReadInt16();
        no_hregen = bytes.ReadInt16();
        no_mregen = bytes.ReadInt16();
        no_inc_health = bytes.ReadInt16();

        in_astral = bytes.ReadInt16();

        no_physic_damage_make = bytes.ReadInt16();
        no_physic_damage_receive = bytes.ReadInt16();

        no_magic_use = bytes.ReadInt16();
        total_magic_immunity = bytes.ReadInt16();
    }

}


/// <summary>
/// Items carried into battle, split into simple items and magic items; only magic items take part
/// in the cooldown and deletion calls below.
/// </summary>
public class BattleItemsHolder
{
    public ItemAllStats stats;

    List<UserItemForBattle> items = new List<UserItemForBattle>();
    List<UserItemForBattle> magic_items = new List<UserItemForBattle>();


    public BattleItemsHolder()
    {
    }


    /// <summary>
    /// Simple items come first in the stream, then magic items. Each list is cleared, then a count
    /// and that many item records are read.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        readSimpleItems(bytes);
        readMagicItems(bytes);
    }


    void readSimpleItems(MyBinaryReader bytes)
    {
        items.Clear();

        byte count = bytes.ReadByte();
        for (byte i = 0; i < count; i++)
        {
            UserItemForBattle ub = new UserItemForBattle();
            ub.fromBytes(bytes);
            items.Add(ub);
        }
    }


    void readMagicItems(MyBinaryReader bytes)
    {
        magic_items.Clear();

        byte count = bytes.ReadByte();
        for (byte i = 0; i < count; i++)
        {
            UserItemForBattle ub = new UserItemForBattle();
            ub.fromBytes(bytes);
            magic_items.Add(ub);
        }
    }


    /// <summary>
    /// Reads one cooldown pair for every magic item in list order, deleted ones included, so the
    /// stream must hold one entry per item.
    /// </summary>
    public void readCooldowns(MyBinaryReader bytes)
    {
        foreach (var uifb in magic_items)
        {
            uifb.readCooldownFromBytes(bytes);
        }

    }


    public void resetCooldowns(bool set_initial)
    {
        foreach (var uifb in magic_items)
        {
            uifb.resetCooldown(set_initial);
        }

    }


    public void decCooldowns()
    {
        foreach (var uifb in magic_items)
        {
            uifb.decCooldown();
        }
    }

    public List<UserItemForBattle> getItems() { return items; }


    /// <summary>
    /// Returns a new list of the magic items not marked deleted.
    /// </summary>
    public List<UserItemForBattle> getActiveMagicItems()
    {
        List<UserItemForBattle> lst = new List<UserItemForBattle>();
        foreach (var item in magic_items)
        {
            if (!item.isDeleted)
                lst.Add(item);
        }
        return lst;
    }


    /// <summary>
    /// Finds the first one-time-use magic item with this skill id, marks it deleted and returns
    /// true, so the call also changes state. It does not skip items already deleted, so a repeat
    /// call for the same id hits the same item again.
    /// </summary>
    public bool isConsumableItem(SkillItemId skill_item_id)
    {
        foreach (var uifb in magic_items)
        {
            if (uifb.shopItem.oneTimeUse && uifb.battleSkillBase.skill_item_id == skill_item_id)
            {
                uifb.setDeleted();
                return true;
            }
        }

        return false;
    }
}


public class UserItemForBattle
{
    public int user_item_id;
    public ShopItemId shop_item_id;
    public byte level;

    BattleSkillBase skill = null;

    ShopItem si;


    public UserItemForBattle()
    {
    }


    /// <summary>
    /// After the id, shop id and level, the shop item is looked up in GlobalCache. A skill record
    /// follows in the stream only when that item is a magic item, so how many bytes are read
    /// depends on the cache.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        user_item_id = bytes.ReadInt32();
        shop_item_id = (ShopItemId)bytes.ReadUInt16();
        level = bytes.ReadByte();

        si = GlobalCache.getShopItem(shop_item_id);

        if(si == null)
        {
            Dbg.logErr("fromBytes()  si is NULL   (shop_item_id {0})", shop_item_id);
        }

        if(si.isMagicItem)
        {
            skill = new BattleSkillBase();
            skill.fromBytes(bytes);
        }
    }


    public ShopItem shopItem { get { return si; } }

    public void readCooldownFromBytes(MyBinaryReader bytes)
    {
        if(skill == null)
        {
            Dbg.logErr("readCooldownFromBytes()  skill is NULL");
        }

        skill.readCurCooldown(bytes);
    }


    public void resetCooldown(bool set_initial)
    {
        if(skill != null)
            skill.resetCooldown(set_initial);
    }


    public void decCooldown()
    {
        if(skill != null)
            skill.decCooldown();
    }


    /// <summary>
    /// Returns the skill only for magic items and null otherwise.
    /// </summary>
    public BattleSkillBase battleSkillBase
    {
        get
        {
            if (si.isMagicItem)
                return skill;

            return null;
        }
    }


    /// <summary>
    /// Items without a skill are never deleted: setDeleted does nothing for them and isDeleted
    /// returns false.
    /// </summary>
    public void setDeleted()
    {
        if(skill != null)
            skill.setDeleted();
    }


    public bool isDeleted
    {
        get
        {
            if (skill != null)
                return skill.isDeleted;

            return false;
        }
    }
}


/// <summary>
/// Per-unit skill state read from the stream; static data such as costs and cooldown lengths comes
/// from the SkillItem looked up by id.
/// </summary>
public class BattleSkillBase
{
    public SkillItemId skill_item_id;
    public short level;
    public int value;
    public short chance;

	public byte cur_cooldown;
    public CooldownType cooldown_type;

    public byte flags;
    

    const byte F_DELETED = 1 << 0;

    public enum CooldownType : byte
    {
        COOLDOWN_TYPE_DEFAULT,
        COOLDOWN_TYPE_INITIAL,
    };

    SkillItem skill_item;


    public BattleSkillBase()
    {
    }


    /// <summary>
    /// Reads the id, level, value, chance, current cooldown, cooldown type and flags. It then looks
    /// up skill_item, which every forwarding property below depends on.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        skill_item_id = (SkillItemId)bytes.ReadUInt16();
        level = bytes.ReadInt16();
        value = bytes.ReadInt32();
        chance = bytes.ReadInt16();

        cur_cooldown = bytes.ReadByte();
        cooldown_type = (CooldownType)bytes.ReadByte();

        flags = bytes.ReadByte();

        skill_item = GlobalCache.getSkillItem(skill_item_id);
    }


    /// <summary>
    /// Reads only the current cooldown and its type, the short form used by the readCooldowns
    /// methods.
    /// </summary>
    public void readCurCooldown(MyBinaryReader bytes)
    {
        cur_cooldown = bytes.ReadByte();
        cooldown_type = (CooldownType)bytes.ReadByte();
    }


    /// <summary>
    /// With set_initial, the cooldown starts at the skill's initial value and is marked INITIAL;
    /// otherwise it is cleared to 0 and marked DEFAULT.
    /// </summary>
    public void resetCooldown(bool set_initial)
    {
        if (set_initial)
        {
            cur_cooldown = skill_item.initial_cooldown;
            cooldown_type = CooldownType.COOLDOWN_TYPE_INITIAL;
        }
        else
        {
            cur_cooldown = 0;
            cooldown_type = CooldownType.COOLDOWN_TYPE_DEFAULT;
        }
    }


    /// <summary>
    /// Counts down by one per call and stops at zero: 2, 1, 0, 0.
    /// </summary>
    public void decCooldown()
    {
        if (cur_cooldown > 0)
        {
            cur_cooldown--;
        }
    }


    /// <summary>
    /// Picks the full cooldown length that matches how the current one was set: initial_cooldown
    /// after an INITIAL reset or read, otherwise the regular cooldown.
    /// </summary>
    public byte getMaxCooldown()
    {
        if (cooldown_type == CooldownType.COOLDOWN_TYPE_INITIAL)
            return getInitialCooldown;

        return getCooldown;
    }


    public bool noCooldown { get { return cur_cooldown == 0; } }


    /// <summary>
    /// Sets the deleted bit and keeps the other flag bits.
    /// </summary>
    public void setDeleted() { flags = (byte)(flags | F_DELETED); }
    public bool isDeleted { get { return 0 != (flags & F_DELETED); } }


    public bool hasEnoughManaToUse(int unit_mana)
    {
        return getSIManaToUse <= unit_mana;
    }


    /// <summary>
    /// Mana still missing: a cost of 30 with 20 mana gives 10, while 50 mana gives -20, so a
    /// negative result means there is enough.
    /// </summary>
    public int needAnotherManaToUSe(int unit_mana)
    {
        return getSIManaToUse - unit_mana;
    }

    public bool canBeUsedOnEnemy { get { return skill_item.canBeUsedOnEnemy; } }
    public bool canBeUsedOnAlly { get { return skill_item.canBeUsedOnAlly; } }
    public bool canBeUsedBoth { get { return skill_item.canBeUsedBoth; } }

    public byte getCooldown { get { return skill_item.cooldown; } }
    public byte getInitialCooldown { get { return skill_item.initial_cooldown; } } 
    
    public bool isMultiple { get { return skill_item.isMultiple; } }

    public bool canBeUsedOnImmune { get { return skill_item.canBeUsedOnImmune; } }
    public bool makeOnlyPhysicDamage { get { return skill_item.makeOnlyPhysicDamage; } }

    

    /// <summary>
    /// True for a fixed list of skill ids; every other id gives false.
    /// </summary>
    public bool isRestoringHealthOnTarget
    {
        get
        {
            switch (skill_item_id)
            {
                case SkillItemId.SKI_KENTAVR3_SKILL_1:
                case SkillItemId.SKI_PROPHET_SKILL_1:
                case SkillItemId.SKI_TROLLBOSS_SKILL_3:
                case SkillItemId.SKI_TROLL_SKILL_1:
                case SkillItemId.SKI_RING_OF_LUCK:
                case SkillItemId.SKI_RING_OF_HEALTH:
                case SkillItemId.SKI_RUBY_RING:
                case SkillItemId.SKI_RING_OF_FATE:

                case SkillItemId.SKI_LINA_SKILL_1:
                case SkillItemId.SKI_NAIXBOSS_SKILL_1:
                case SkillItemId.SKI_PALADIN_SKILL_2:
                    return true;

                default:
                    return false;
            }
        }
    }


    /// <summary>
    /// The mana cost comes from the skill item, for this skill's level.
    /// </summary>
    public short getSIManaToUse
    {
        get
        {
            return skill_item.manaToUse(level);
        }
    }


    public byte getDuration { get { return skill_item.duration; } }

    
    public MAGIC_USING_TYPE usingType { get { return skill_item.usingType; } }
    

}


/// <summary>
/// A list of skills; fromBytes appends the counted records without clearing the list first.
/// </summary>
class OneSkillsContainer
{
    public List<BattleSkillBase> skills = new List<BattleSkillBase>();


    public OneSkillsContainer()
    {
    }


    public void fromBytes(MyBinaryReader bytes)
    {
        byte count = bytes.ReadByte();
        for (byte i = 0; i < count; i++)
        {
            BattleSkillBase sb = new BattleSkillBase();
            sb.fromBytes(bytes);
            skills.Add(sb);
        }
    }


    /// <summary>
    /// Reads one cooldown pair for each skill, in list order.
    /// </summary>
    public void readCooldowns(MyBinaryReader bytes)
    {
        for (byte i = 0; i < skills.Count; i++)
        {
            skills[i].readCurCooldown(bytes);
        }

    }


    public void resetCooldowns(bool set_initial)
    {
        for (int i = 0; i < skills.Count; i++)
        {
            BattleSkillBase sb = skills[i];
            sb.resetCooldown(set_initial);
        }
    }


    public void decCooldowns()
    {
        for (int i = 0; i < skills.Count; i++)
        {
            BattleSkillBase sb = skills[i];
            sb.decCooldown();
        }
    }

}


/// <summary>
/// A unit's active, aura and passive skills, read from the stream in that order.
/// </summary>
public class BattleSkillsContainer
{
    OneSkillsContainer active_skills = new OneSkillsContainer();
    OneSkillsContainer aura_skills = new OneSkillsContainer();
    OneSkillsContainer passive_skills = new OneSkillsContainer();


    public BattleSkillsContainer()
    {
    }


    public void fromBytes(MyBinaryReader bytes)
    {
        active_skills.fromBytes(bytes);
        aura_skills.fromBytes(bytes);
        passive_skills.fromBytes(bytes);
    }


    /// <summary>
    /// Only active skills take cooldown data from the stream. The reset and decrement calls below
    /// cover active and passive skills but never aura skills.
    /// </summary>
    public void readCooldowns(MyBinaryReader bytes)
    {
        active_skills.readCooldowns(bytes);
    }


    public void resetCooldowns(bool set_initial)
    {
        active_skills.resetCooldowns(set_initial);
        passive_skills.resetCooldowns(set_initial);
    }


    public void decCooldowns()
    {
        active_skills.decCooldowns();
        passive_skills.decCooldowns();
    }


    public List<BattleSkillBase> activeSkills { get { return active_skills.skills; } }
    public List<BattleSkillBase> passiveSkills { get { return passive_skills.skills; } }
    public List<BattleSkillBase> auraSkills { get { return aura_skills.skills; } }

}
