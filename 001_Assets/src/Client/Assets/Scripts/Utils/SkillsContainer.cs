/*
 * Reads a hero's skills as a one-byte count followed by that many UnitSkill records, each an
 * UInt16 skill id and an Int16 level. Each UnitSkill then fetches its SkillItem from GlobalCache.
 * It forwards cost, value, duration, targeting and using-type queries to that item, passing its
 * own level where the answer depends on it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillsContainer
{
    public List<UnitSkill> skills = new List<UnitSkill>();   

    public SkillsContainer() { }

    /// <summary>
    /// The count is a byte, so at most 255 skills are read. Earlier contents are cleared first.
    /// </summary>
    public void fromBytes(MyBinaryReader bytes)
    {
        skills.Clear();

        byte cnt = bytes.ReadByte();
        for (byte i = 0; i < cnt; ++i)
        {
            UnitSkill skill = new UnitSkill();
            skill.fromBytes(bytes);
            skills.Add(skill);
        }
    }

    public int Count
    {
        get { return skills.Count; }
    }
    public UnitSkill this[int index]
    {
        get { return skills[index]; }
    }
}


public class UnitSkill
{
    public SkillItemId skill_item_id;
    public Int16 level;

    /// <summary>
    /// Stays null until fromBytes runs, so every property below needs fromBytes to have been called
    /// first.
    /// </summary>
    SkillItem skill_item = null;

    public UnitSkill() { }
        
    public void fromBytes(MyBinaryReader bytes)
    {
        skill_item_id = (SkillItemId)(bytes.ReadUInt16());
        level = bytes.ReadInt16();

        skill_item = GlobalCache.getSkillItem(skill_item_id);
    }

    public int improveCost
    {
        get { return skill_item.improveCost(level); }
    }
    public float getValue
    {
        get { return skill_item.getValue(level); }
    }
    public byte getDuration
    {
        get { return skill_item.duration; }
    }

    public bool canBeUsedOnEnemy
    {
        get { return skill_item.canBeUsedOnEnemy; }
    }
    public bool canBeUsedOnAlly
    {
        get { return skill_item.canBeUsedOnAlly; }
    }
    public bool canBeUsedBoth
    {
        get { return skill_item.canBeUsedBoth; }
    }

    public MAGIC_USING_TYPE usingType
    {
        get { return skill_item.usingType; }
    }
}
