/// <summary>
/// Holds a person's battle totals; fromBytes reads four Int32 values: weapon damage, magic damage,
/// magic uses, skill uses.
/// </summary>
public class PersonAfterBattleStatistics
{
	public int total_weapon_damage;
	public int total_magic_damage;


	public int magic_use_count;
	public int skill_use_count;

	public PersonAfterBattleStatistics()
	{
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		total_weapon_damage = bytes.ReadInt32();
		total_magic_damage = bytes.ReadInt32();


		magic_use_count = bytes.ReadInt32();
		skill_use_count = bytes.ReadInt32();
	}
}
