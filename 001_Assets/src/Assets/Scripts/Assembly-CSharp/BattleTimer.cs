/*
 * Holds a battle's remaining time, set from one integer read from a binary reader.
 */
using UnityEngine;

public class BattleTimer
{
	public int time_left;

	public BattleTimer ()
	{
	}
	public void fromBytes (MyBinaryReader bytes)
	{
		time_left = bytes.ReadInt32 ();
	}

}
