/*
 * Reads the current dark energy as an unsigned value and passes it to
 * ServerEventManagerInvictusArmor.onCurrentDarkEnergy.
 */
using UnityEngine;

public class InvictusArmorHandlers
{
	public static void onCurrentDarkEnergy(MyBinaryReader bytes)
	{
		uint cur_energy = ParseInvictusArmor.parseCurrentDarkEnergy(bytes);
		ServerEventManagerInvictusArmor.onCurrentDarkEnergy.Invoke(cur_energy);
	}
}
