/*
 * Holds two pieces of per-turn battle state read from the stream: the acting unit's index with the
 * targets it may attack, and the auras of both teams. Both are refilled in place on each read, and
 * can_attack is cleared first so old targets never carry over.
 */
using System.Collections.Generic;


class CurUnitInfo
{
	private byte cur_unit_idx;
	private List<byte> can_attack = new List<byte>();


	public CurUnitInfo()
	{
	}


	public void fromBytes(MyBinaryReader bytes)
	{
		cur_unit_idx = bytes.ReadByte();

		can_attack.Clear();
		byte count = bytes.ReadByte();
		for (byte i = 0; i < count; i++)
		{
			byte idx = bytes.ReadByte();
			can_attack.Add(idx);
		}
	}


	public byte	curUnitIdx { get { return cur_unit_idx; } }


	public bool canAttack(byte idx)
	{
		for (byte i = 0; i < can_attack.Count; i++)
		{
			if (can_attack[i] == idx)
			{
				return true;
			}
		}
		return false;
	}


	public List<byte> canAttackAsList { get { return can_attack; } }
}



public class TeamAuras
{
	Auras aura_team1 = new Auras();
	Auras aura_team2 = new Auras();


	public TeamAuras()
	{
	}


	public void fromBytes(MyBinaryReader bytes)
	{
		aura_team1.fromBytes(bytes);
		aura_team2.fromBytes(bytes);
	}


	/// <summary>
	/// Any team index other than TEAM_IDX_FIRST gets the second team's auras.
	/// </summary>
	public Auras getAuraForTeam(TeamIdx team_idx)
	{
		if (team_idx == TeamIdx.TEAM_IDX_FIRST)
			return aura_team1;

		return aura_team2;
	}
	
	
}
