public class ServerEventManagerInvictusArmor {
    public delegate void OnCurrentDarkEnergy(uint current_dark_energy);
    public static OnCurrentDarkEnergy onCurrentDarkEnergy = delegate { return; };
}
