/// <summary>
/// Holds dark energy read as a uint. Equipping needs it to reach the fixed cap of 100, and
/// maxPartCount is 15.
/// </summary>
public class InvictusArmor {
	
	public uint dark_energy;

	public InvictusArmor() {
	}

	public byte maxPartCount{ get{ return 15; } }

	public uint maxDarkEnergy{ get{ return 100; } }
	public uint needDarkEnergyToEquip{ get{ return maxDarkEnergy; } }

	public void fromBytes(MyBinaryReader bytes) {
		dark_energy = bytes.ReadUInt32 ();
	}

	public bool hasDarkEnergyToEquip{ get{ return dark_energy >= needDarkEnergyToEquip; } }
}
