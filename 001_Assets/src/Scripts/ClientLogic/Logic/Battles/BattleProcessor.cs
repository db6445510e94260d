/*
 * Rebuilds the client's view of one battle from a server byte stream and answers queries about it.
 * fromBytes reads the header, the unit order, the current state with the last move, then the stage
 * and round. It then spreads the current battle's mission awards over the enemy units. The read
 * order must match the stream exactly. Later updates come through parseCurState_And_LastMove and
 * parseMagicUsed, which overwrite the same fields in place, and last_move is copied into prev_move
 * before each new move is read.
 */
using System;
using System.Linq;
using System.Collections.Generic;


public class BattleProcessor
{
    const ushort FLAG_INVALID           = 1 << 0; // battle_id doesn't exist
	const ushort FLAG_ALREADY_FINISHED  = 1 << 1; // battle is already finished
	const ushort FLAG_HOST_IS_SIMPLE_BOT = 1 << 4;
    const ushort FLAG_WAITING_FOR_LOADING =	1 << 7; 
	
    public int battle_id;
    public BattleType battle_type;
    public ushort flags;
    public ushort cur_animation_idx;

    BattleTimer the_timer = new BattleTimer();


    public BattleUnitsHolder units_order = new BattleUnitsHolder();

    CurUnitInfo cur_unit_info = new CurUnitInfo();
    BattleUnit cur_unit;

    TeamAuras auras = new TeamAuras();

    public BattleMove last_move = new BattleMove();
    public BattleMove prev_move = new BattleMove();

    public UsedMagicInfo umi = new UsedMagicInfo();


    public BattleStageId cur_battle_stage_id;
    public int cur_round_num;

    public BattleProcessor()
    {
    }


    public void fromBytes(MyBinaryReader bytes)
    {
        battle_id = bytes.ReadInt32();
        battle_type = (BattleType)bytes.ReadByte();
        flags = bytes.ReadUInt16();
        cur_animation_idx = bytes.ReadUInt16();

        Dbg.logFormat("BattleProcessor.fromBytes()   battle_id {0}  battle_type {1}  flags {2}", battle_id, battle_type, flags);

        units_order.fromBytes(bytes);

		if (units_order.Count == 0)
		{
			Dbg.logErr("BattleProcessor.fromBytes()  units_order.Count == 0");
		}


        parseCurState_And_LastMove(bytes, true);

        cur_battle_stage_id = (BattleStageId)bytes.ReadByte();
        cur_round_num = bytes.ReadInt32();

        fillBattleLoot();
    }


    /// <summary>
    /// Attaches awards to enemy units in three passes. Each soul goes to the enemy whose
    /// barrackItemId matches soul_id, or else to the least loaded enemy. A non-soul elite award
    /// goes to the least loaded enemy, which then leaves the candidate list unless it is the last
    /// one. Each rune goes to the least loaded enemy that holds no soul. Other award types get no
    /// unit, and nothing happens when there is no current battle base.
    /// </summary>
    void fillBattleLoot()
    {
        BattleBase bb = CurState.cur_battle_base;

        if (bb == null)
            return;

        TeamIdx enemy_team_idx = bb.enemyTeamIdx;

        // вычислить список врагов (только которые на сражении)
        List<BattleUnit> enemies = units_order.units.Where(x => x.teamIdx == enemy_team_idx).ToList();

        // создать копию наград, которые будут передаваться юнитам
        List<TaskAwardBase> awards = new List<TaskAwardBase>(bb.battle_awards.mission_awards.Where(x => x.task_award_type != TaskAwardType.TAT_INVICTUS_ARMOR_PART));

        // пройтись по ней, добавить награду юниту

        // сначала все награды - душа
        foreach (var award in awards.OfType<TaskAwardSoul>())
        {
            BattleUnit target = enemies.Find(x => x.barrackItemId == award.soul_id);

            if (target == null)
                target = randomNoLoot(enemies);

            target.battle_awards.Add(award);
        }

        // теперь - элита
        if (bb.elite_award_idx != 255)
        {
            TaskAwardBase elite_award = awards[bb.elite_award_idx];

            if(elite_award.task_award_type != TaskAwardType.TAT_SOUL)
            {
                BattleUnit target = randomNoLoot(enemies);
                target.battle_awards.Add(elite_award);
				
				if (enemies.Count > 1)
				{
					enemies.Remove(target);
				}

                awards.Remove(elite_award);
            }
        }


        // теперь руны, юнитам без соулов
        foreach (var award in awards.Where(x => x.task_award_type == TaskAwardType.TAT_RUNEITEM))
        {
            BattleUnit target = randomNoLoot(enemies, x => x.battle_awards.Find(y => y.task_award_type == TaskAwardType.TAT_SOUL) == null);
            target.battle_awards.Add(award);
        }
    }

    /// <summary>
    /// Returns the first matching unit that has no awards. Failing that, it returns the matching
    /// unit with the fewest awards, keeping the earliest on ties: counts 2, 1, 1 give the second
    /// unit. If no unit matches the predicate, it falls back to the first unit of the whole list,
    /// and it returns null for an empty list.
    /// </summary>
    BattleUnit randomNoLoot(List<BattleUnit> units, Predicate<BattleUnit> predicate = null)
    {
        BattleUnit candidate = null;

        foreach(BattleUnit unit in predicate == null ? units : units.Where(x => predicate(x)))
        {
            if(unit.battle_awards.Count == 0)
            {
                return unit;
            }
            else
            {
                if (candidate == null 
                    || unit.battle_awards.Count < candidate.battle_awards.Count)
                    candidate = unit;
            }
        }

        if (candidate == null)
            candidate = units.FirstOrDefault();

        return candidate;
    }


    /// <summary>
    /// cur_unit is looked up only after cur_unit_info is read, because it needs the new index. The
    /// clone into prev_move must come before last_move.fromBytes, or both fields would hold the new
    /// move.
    /// </summary>
    public void parseCurState_And_LastMove(MyBinaryReader bytes, bool with_max_health_mana)
    {
        units_order.parseState(bytes, with_max_health_mana);

        cur_unit_info.fromBytes(bytes);
        auras.fromBytes(bytes);
        cur_unit = units_order[cur_unit_info.curUnitIdx];

        the_timer.fromBytes(bytes);

        prev_move.cloneFrom(last_move);
        last_move.fromBytes(bytes);

        cur_animation_idx = bytes.ReadUInt16();
    }


    /// <summary>
    /// Reads the magic use record, the animation index, unit states without max health and mana,
    /// and then the acting unit info. Auras, the timer and the moves stay as they were, and
    /// cur_unit is not looked up again.
    /// </summary>
    public void parseMagicUsed(MyBinaryReader bytes)
    {
        umi.target_unit_idx = bytes.ReadByte();
        umi.skill_item_id = (SkillItemId)bytes.ReadInt16();
        umi.is_magic_item = (bytes.ReadByte() != 0);

        cur_animation_idx = bytes.ReadUInt16();

        Dbg.logFormat("parseMagicUsed()  target_unit_idx {0}  skill_item_id {1}   is_magic_item {2}", umi.target_unit_idx, umi.skill_item_id, umi.is_magic_item);

        units_order.parseState(bytes, false);

        cur_unit_info.fromBytes(bytes);
    }


    /// <summary>
    /// The value holds only until the next state parse reads the timer again.
    /// </summary>
    public void setTimeLeft(ushort time_left)
    {
        the_timer.time_left = time_left;
    }


    public int getTimeLeft()
    {
        return the_timer.time_left;
    }


    public BattleUnit getUnitByIdx(byte idx)
    {
        return units_order[idx];
    }


    public BattleUnit curUnit { get { return cur_unit; } }
    public TeamAuras teamAuras { get { return auras; } }

    
    public bool isInCanAttack(byte idx)
    {
        return cur_unit_info.canAttack(idx);
    }


    public List<byte> canAttackAsList { get { return cur_unit_info.canAttackAsList; } }

    public bool isValid { get { return 0 == (flags & FLAG_INVALID); } }
    public bool alreadyFinished { get { return 0 != (flags & FLAG_ALREADY_FINISHED); } }

    bool hostIsSimpleBot { get { return 0 != (flags & FLAG_HOST_IS_SIMPLE_BOT); } }


    /// <summary>
    /// Counts distinct teams among the alive units: two teams alive gives false, while one or none
    /// gives true.
    /// </summary>
    public bool isFinished()
    {
        int teams_alive = units_order.sortedAliveUnitsOrder.Select(x => x.teamIdx).Distinct().Count();

        return teams_alive <= 1;
    }



}
