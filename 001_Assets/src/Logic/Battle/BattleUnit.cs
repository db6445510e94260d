/*
 * Holds one combatant's battle data, read from a server byte stream in two stages. fromBytes reads
 * the fixed description once; readState later refreshes health, mana, hit flags, stat values,
 * effects and cooldowns. Most public properties are read-only views over the parsed parts
 * basic_data, unit_info, state and effects. canBeTarget and canBeMagicTarget combine those views
 * to decide whether the acting unit may choose this unit as an ordinary or a skill target.
 */
using System.Collections.Generic;
using System.Linq;


public class BattleUnit
{
    public BarrackItemId barrackItemId                  { get { return basic_data.barrack_item_id; } }
    public int           unitUserId                     { get { return basic_data.unit_user_id;    } }
    public BigUid        ownerUid                       { get { return basic_data.owner_uid;       } }
    public UnitPos       posInBrigade                   { get { return basic_data.posInBrigade;    } }
    public bool          isHealer                       { get { return basic_data.isHealer;        } }
    public bool          isMelee                        { get { return basic_data.isMelee;         } }
    public bool          isMultiple                     { get { return basic_data.isMultiple;      } }
    public AttackType    attackType                     { get { return basic_data.attackType;      } }
    public List<AttackType>     unitImmunities          { get { return basic_data.unitImmunities;  } }

    public byte       personIdx                  { get { return unit_info.battle_person_idx; } }
    public TeamIdx    teamIdx                    { get { return unit_info.team_idx;          } }
    public byte       idxInUnitsOrder            { get { return unit_info.unit_idx;          } }
    /// <summary>
    /// Assumes team indices 1 and 2, so subtracting from 3 swaps them: 1 gives 2 and 2 gives 1. A
    /// team_idx of 0 would give 3.
    /// </summary>
    public TeamIdx    enemyTeamIdx               { get { return (TeamIdx)(3 - (byte)unit_info.team_idx); } }

    /// <summary>
    /// Alive means strictly positive health, so exactly 0 counts as dead.
    /// </summary>
    public bool       isAlive                    { get { return state.cur_health > 0; } }
    public int        curHealth                  { get { return state.cur_health;     } }
    public int        maxHealth                  { get { return state.max_health;     } }
    public int        curMana                    { get { return state.cur_mana;       } }
    public int        maxMana                    { get { return state.max_mana;       } }

    public bool       wasMiss                    { get { return state.wasMiss;       } }
    public bool       wasImmuneHit               { get { return state.wasImmuneHit;  } }
    public bool       wasPoison                  { get { return state.wasPoison;     } }
    public byte       immuneMultiplier           { get { return state.immune_multiplier;    } }
    public byte       poisonValue                { get { return state.poison_value;         } }
    /// <summary>
    /// When max_health is 0 the ratio is 0 rather than a division by zero. For example, 50 of 200
    /// gives 0.25. max_health is filled only when readState is called with with_max_health_mana
    /// set.
    /// </summary>
    public float      curHealthRatio             { get { return state.max_health > 0 ? (float)state.cur_health / state.max_health : 0f; } }
    public float      curManaRatio               { get { return state.max_mana > 0 ? (float)state.cur_mana / state.max_mana : 0f; } }

    public bool       inAstral                   { get { return effects.inAstral;         } }
    public byte       poisonTimeRemains          { get { return effects.poisonTimeRemains;        } }
    public bool       hasTotalMagicImmunity      { get { return effects.totalMagicImmunity;       } }
    private bool      noPhysicDamageMake         { get { return effects.noPhysicDamageMake;       } }
    private bool      noPhysicDamageReceive      { get { return effects.noPhysicDamageReceive;    } }
    public short      noMagicUse                 { get { return effects.noMagicUse;         } }
    public bool       noIncHealth                { get { return effects.noIncHealth;        } }
    public ORB_EFFECTS getOrb                    { get { return effects.getOrb;             } }
    public ORB_EFFECTS getLastOrb                { get { return effects.getLastOrb;         } }
    public byte        orbDuration               { get { return effects.orbDuration;   } }
    /// <summary>
    /// Being in the astral state blocks dealing or taking physical damage, whatever the separate
    /// no-damage flags say.
    /// </summary>
    public bool          canMakePhysicDamage       { get { return !inAstral && !noPhysicDamageMake;   } }
    public bool          canReceivePhysicDamage    { get { return !inAstral && !noPhysicDamageReceive;} }
    /// <summary>
    /// Any positive noMagicUse blocks magic; zero or below allows it.
    /// </summary>
    public bool          canUseMagic               { get { return noMagicUse <= 0;                         } }
    public List<EffectBase> getAllEffects          { get { return effects.getAllEffects();                 } }
    public bool          hasMissionAwards          { get { return battle_awards.Count > 0; } }

    public VariableStats variableStats { get { return variable_stats; } }
    public ItemAllStats  total_stats = new ItemAllStats();
    public short         level;
    public byte          color_level;
    public ulong         total_power;

    // game data
    public BasicUnitData              basic_data            = new BasicUnitData();
    public BattleSkillsContainer      skills                = new BattleSkillsContainer();
    public BattleItemsHolder          items_holder          = new BattleItemsHolder();

    // parse from server
    private BattleUnitInfo                 unit_info             = new BattleUnitInfo();
    private UnitBattleState                state                 = new UnitBattleState();
    private UnitAfterBattleStatistics      after_battle_statistics = new UnitAfterBattleStatistics();
    private BattleUnitEffectsContainer     effects                = new BattleUnitEffectsContainer();
    public readonly List<TaskAwardBase>   battle_awards           = new List<TaskAwardBase>();

    // client data
    private VariableStats                  variable_stats        = new VariableStats();


    public BattleUnit() { }

    /// <summary>
    /// The reads must follow the server layout exactly: basic data, a 16-bit level, a colour byte,
    /// skills, items, total stats, a 64-bit power, then unit_info. Each sub-reader consumes its own
    /// bytes, so reordering any call misreads everything after it.
    /// </summary>
    public void   fromBytes(MyBinaryReader bytes)
    {
        basic_data.fromBytes(bytes);
        level = bytes.ReadInt16();
        color_level = bytes.ReadByte();
        skills.fromBytes(bytes);
        items_holder.fromBytes(bytes);
        total_stats.fromBytes(bytes);
        total_power = bytes.ReadUInt64();
        unit_info.fromBytes(bytes);

        Dbg.logFormat("     BattleUnit.fromBytes()   barrack_item_id {0}   team_idx {1}", basic_data.barrack_item_id, unit_info.team_idx);
    }

    /// <summary>
    /// Max health and mana are in the stream only when the flag is set, and they come before the
    /// current values. state must be read before the variable stats, because readSomeVariableStats
    /// copies cur_health and cur_mana from it.
    /// </summary>
    public void readState(MyBinaryReader bytes, bool with_max_health_mana)
    {
        if (with_max_health_mana)
            state.readMaxHealthMana(bytes);

        state.fromBytes(bytes);
        readSomeVariableStats(bytes);
        effects.fromBytes(bytes);
        readCooldowns(bytes);
    }

    /// <summary>
    /// The parsed health and mana are overwritten with the current values from state, so state must
    /// already be filled.
    /// </summary>
    private void readSomeVariableStats(MyBinaryReader bytes)
    {
        variable_stats.fromBytes(bytes);
        variable_stats.health = state.cur_health;
        variable_stats.mana = state.cur_mana;

        Dbg.logFormat("BattleUnit.readSomeVariableStats()    damage {0}   armor {1}   health {2}",
            variable_stats.damage, variable_stats.armor, variable_stats.health);
    }

    private void readCooldowns(MyBinaryReader bytes)
    {
        skills.readCooldowns(bytes);
        items_holder.readCooldowns(bytes);
    }

    public void readAfterBattleStatistics(MyBinaryReader bytes)
    {
        after_battle_statistics.fromBytes(bytes);
    }

    /// <summary>
    /// Resets cooldowns on items and skills alike.
    /// </summary>
    public void   resetCooldowns(bool set_initial)
    {
        items_holder.resetCooldowns(set_initial);
        skills.resetCooldowns(set_initial);
    }

    /// <summary>
    /// Decrements cooldowns on items and skills alike.
    /// </summary>
    public void   decCooldowns()
    {
        items_holder.decCooldowns();
        skills.decCooldowns();
    }

    /// <summary>
    /// Dead or time-stopped units can't be targeted. Targeting also requires that the acting unit
    /// belongs to the local viewer. A healer may target only its own team and any other unit only
    /// the enemy team. For example, a non-healer on team 1 gets true for a living unit on team 2.
    /// </summary>
    public bool canBeTarget(BattleUnit cur_unit)
    {
        if (!isAlive)
            return false;
        if (effects.hasTimeStopEffect)
            return false;
        if (cur_unit.ownerUid != GlobalCache.p_viewer.uid)
            return false;

        bool is_one_team = teamIdx == cur_unit.teamIdx;
        if (cur_unit.isHealer && !is_one_team)
            return false;
        if (!cur_unit.isHealer && is_one_team)
            return false;

        return true;
    }
    /// <summary>
    /// Checks run in order: the skill's noCooldown flag, this unit being alive, total magic
    /// immunity unless the skill allows immune targets, skill protection against enemies, time
    /// stop, and a health-restoring skill on an ally that can't gain health. Only then is the side
    /// checked. canBeUsedBoth accepts either side; otherwise the ally or enemy flag decides.
    /// </summary>
    public bool canBeMagicTarget(BattleUnit cur_unit, BattleSkillBase battle_skill)
    {
        if (!battle_skill.noCooldown)
            return false;
        if (!isAlive)
            return false;

        if (hasTotalMagicImmunity && !battle_skill.canBeUsedOnImmune)
            return false;

        bool is_one_team = teamIdx == cur_unit.teamIdx;
        if (effects.hasActiveMagicProtectionBySkill && !is_one_team)
            return false;
        if (effects.hasTimeStopEffect)
            return false;
        if (battle_skill.isRestoringHealthOnTarget && noIncHealth && is_one_team)
            return false;

        if (battle_skill.canBeUsedBoth)
            return true;
        if (is_one_team)
            return battle_skill.canBeUsedOnAlly;
        else
            return battle_skill.canBeUsedOnEnemy;
    }
}
