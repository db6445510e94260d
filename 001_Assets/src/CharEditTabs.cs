/// <summary>
/// Four tabs numbered implicitly from zero, so RUNES is the default value.
/// </summary>
public enum CharEditTabs {
        RUNES,
        SKILLS,
        INVENTORY,
        SOULS
}
