/// <summary>
/// Byte help item ids 0 to 7, where LAST_HELP_ITEM_ID aliases HELP_ITEM_7 to mark the upper bound.
/// </summary>
public enum HelpItemId : byte {
        HELP_ITEM_0 = 0,
        HELP_ITEM_1 = 1,
        HELP_ITEM_2 = 2,
        HELP_ITEM_3 = 3,
        HELP_ITEM_4 = 4,
        HELP_ITEM_5 = 5,
        HELP_ITEM_6 = 6,
        HELP_ITEM_7 = 7,
        LAST_HELP_ITEM_ID = 7
}
