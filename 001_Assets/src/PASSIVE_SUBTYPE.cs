public enum PASSIVE_SUBTYPE : byte {
}
