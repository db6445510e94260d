/** Uid with FLAGS */
public class BigUid
{
    public const int UID_BOT        = 1;


    public byte flaguid;
    public ulong uid;

    public BigUid(ulong uid, byte flag)
    {
        flaguid = flag;
        this.uid = uid;
    }

    /// <summary>
    /// Writes the flag byte first, then the 64-bit uid, nine bytes in all.
    /// </summary>
    public void toBytes(ByteArray bytes)
    {
        bytes.writeByte(flaguid);
        bytes.writeUnsignedLong(uid);
    }

    /// <summary>
    /// Only bit 1 of flaguid marks a bot; other flag bits are ignored here.
    /// </summary>
    public bool isBot()  { return 0 != (flaguid & UID_BOT); }

    /// <summary>
    /// Compares by value: two nulls are equal and one null is not. Otherwise both uid and flags
    /// must match. ReferenceEquals keeps this operator from calling itself.
    /// </summary>
    public static bool operator == (BigUid bu1, BigUid bu2)
    {
        if (System.Object.ReferenceEquals(bu1, null))
            return System.Object.ReferenceEquals(bu2, null);
        if (System.Object.ReferenceEquals(bu2, null))
            return false;
        return (bu1.uid == bu2.uid) && (bu1.flaguid == bu2.flaguid);
    }
    public static bool operator != (BigUid bu1, BigUid bu2)  { return ! (bu1 == bu2); }

    public override bool Equals(object bu_obj)
    {
        if ( (bu_obj as BigUid) == null )
            return false;

        BigUid bu = bu_obj as BigUid;
        return (bu.uid == uid) && (bu.flaguid == flaguid);
    }
    /// <summary>
    /// Uses only the uid's lower 32 bits, shifted left, with the flag ORed in. Equal values still
    /// give equal hashes.
    /// </summary>
    public override int GetHashCode()  { return ((int)uid << 1) | flaguid; }
}
