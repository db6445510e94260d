/// <summary>
/// Per-unit battle results, read by fromBytes in field order: an Int32 unit id, a BigUid owner, one
/// flags byte, then four Int32 counters for damage, healing and mana.
/// </summary>
public class UnitAfterBattleStatistics
{
	public int unit_user_id;
	// ForDb
	public BigUid owner_uid;
	// ForDb

	public byte flags;
	
	public int damage_made;
	public int damage_received;
	public int healed;
	public int mana_spent;

	public UnitAfterBattleStatistics()
	{
	}
	
	public void fromBytes(MyBinaryReader bytes)
	{
		unit_user_id = bytes.ReadInt32();
		owner_uid = bytes.ReadBigUid();

		flags = bytes.ReadByte();

		damage_made = bytes.ReadInt32();
		damage_received = bytes.ReadInt32();
		healed = bytes.ReadInt32();
		mana_spent = bytes.ReadInt32();
	}
}
