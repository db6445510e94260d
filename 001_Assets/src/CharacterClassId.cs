/// <summary>
/// Byte class ids, where NONE and NO_CLASS are aliases of CCI_NO_CLASS, all zero.
/// </summary>
public enum CharacterClassId : byte {
        CCI_NO_CLASS = 0,
        CCI_WIZARD = 1,
        CCI_TANK = 2,
        CCI_DAMAGE_DEALER = 3,
        NONE = CCI_NO_CLASS,
        NO_CLASS = CCI_NO_CLASS
}
