/// <summary>
/// Byte help chapter ids, where HELP_CHAPTER_0 takes 7, after SHOPITEMS, not zero.
/// </summary>
public enum HelpChapterId : byte {
        UNKNOWN = 0,
        BATTLE = 1,
        HEROES = 2,
        RESOURCES = 3,
        RUNES = 4,
        LOCATION = 5,
        SHOPITEMS = 6,
        HELP_CHAPTER_0 = 7
}
