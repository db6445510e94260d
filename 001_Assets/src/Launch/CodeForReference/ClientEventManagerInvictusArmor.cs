/// <summary>
/// Declares one static event carrying a uint, and it starts empty.
/// </summary>
public class ClientEventManagerInvictusArmor : ClientEventManagerBase {
	public static OnCurrentDarkEnergy onCurrentDarkEnergy = delegate {};
    public delegate void OnCurrentDarkEnergy(uint current_dark_energy);
}
