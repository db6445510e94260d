/*
 * Base per-mission record for the player: a flag byte read from the stream plus the static mission
 * it describes, to which id and type queries are forwarded. Subclasses read their own fields after
 * calling this fromBytes and test further bits with isFlagSet.
 */
using UnityEngine;
using System;

public class MissionDoneInfo
{
    /// <summary>
    /// Bits 0x01 and 0x02 are shared by all subclasses; TaskMissionDoneInfo adds 0x04 and
    /// PortalMissionDoneInfo adds 0x10.
    /// </summary>
    private const byte IS_TODO = 0x01;
    private const byte IS_PASSED_AT_LEAST_ONCE = 0x02;

    public byte flags = 0x00;

    protected MissionBase mb;


    public MissionDoneInfo(MissionBase mb)
    {
        this.mb = mb;
    }

    public virtual void fromBytes(MyBinaryReader bytes)
    {
        flags = bytes.ReadByte();
    }

    public void setTodo()
    {
        this.flags |= IS_TODO;
    }

    public MissionId getMissionId()
    {
        return mb.getMissionId();
    }

    public byte missionId { get{ return mb.missionId; } }

    public bool isTodo { get { return (0 != (flags & IS_TODO)); } }
    public bool isPassedAtLeastOnce { get { return (0 != (flags & IS_PASSED_AT_LEAST_ONCE)); } }

    public MissionType missionType { get{ return this.mb.type; } }
    public bool isFight { get{ return this.mb.isFight; } }
    public bool isTask { get { return this.mb.isTask; } }
    public bool isPortal { get { return this.mb.isPortal; } }

    protected bool isFlagSet(byte flag) { return (flags & flag) != 0; }

    public override string ToString()
    {
        return String.Format("MissionDoneInfo  flags {0}  mb {1}", flags.ToString(), mb.ToString());
    }

    public void print()
    {
        Dbg.log(this.ToString(), true);
    }
    
}
