/// <summary>
/// Three chest kinds, gold, crystal and gem, implicitly numbered 0 to 2.
/// </summary>
public enum ChestGeneralType {
        CP_GOLD,
        CP_CRYSTAL,
        CP_GEM
}
