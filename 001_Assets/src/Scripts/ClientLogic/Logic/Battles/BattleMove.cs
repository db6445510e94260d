/// <summary>
/// A single battle move as read from the stream: who acted, on whom, how big the crit was, and a
/// set of per-move condition bits, each exposed as a read-only property.
/// </summary>
public class BattleMove
{
    const byte F_MOVE_SKIPPED     = 1 << 0;
    const byte F_STUNNED          = 1 << 1;
    const byte F_ATTACK_DISABLED  = 1 << 2;
    const byte F_MAGIC_DISABLED   = 1 << 3;
	

    public byte attacker_unit_idx;
    public byte target_unit_idx;
    public ushort crit_size;
    public byte other_flags;
    

    /// <summary>
    /// Reserved target index values: 255 marks a move with no target and 254 a move aimed at all
    /// targets, as tested by noTarget and isMassTarget.
    /// </summary>
    const int NO_TARGET = 255;
    const int MASS_TARGET = 254;


    public BattleMove()
    {
    }


    public void fromBytes(MyBinaryReader bytes)
    {
        attacker_unit_idx = bytes.ReadByte();
        target_unit_idx = bytes.ReadByte();
        crit_size = bytes.ReadUInt16();
        other_flags = bytes.ReadByte();
    }


    /// <summary>
    /// Copies all four fields, so BattleProcessor can keep the previous move before the next read
    /// overwrites this one.
    /// </summary>
    public void cloneFrom(BattleMove other)
    {
        this.attacker_unit_idx = other.attacker_unit_idx;
        this.target_unit_idx = other.target_unit_idx;
        this.crit_size = other.crit_size;
        this.other_flags = other.other_flags;
    }


    public bool isMassTarget { get { return target_unit_idx == MASS_TARGET; } }
    public bool noTarget { get { return target_unit_idx == NO_TARGET; } }
    public bool wasCrit { get { return crit_size > 0; } }
    public bool moveSkipped { get { return 0 != (other_flags & F_MOVE_SKIPPED); } }
    public bool isStunned { get { return 0 != (other_flags & F_STUNNED); } }
    public bool attackDisabled { get { return 0 != (other_flags & F_ATTACK_DISABLED); } }
    public bool magicDisabled { get { return 0 != (other_flags & F_MAGIC_DISABLED); } }


}
