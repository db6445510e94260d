/// <summary>
/// Reads the battle id as Int32, then the winning team index from one byte.
/// </summary>
public class ZBattleResult
{
	public int battle_id;
	public TeamIdx team_won;
	
	public ZBattleResult()
	{
	}

	public void fromBytes(MyBinaryReader bytes)
	{
		battle_id = bytes.ReadInt32();
		team_won = (TeamIdx)bytes.ReadByte();
	}
}
