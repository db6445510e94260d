/// <summary>
/// One public string constant, achievement_level_25, copied into callers at compile time.
/// </summary>
public static class GPGSIds
{
   public const string achievement_level_25 = "ACHIEVEMENT_LEVEL_25_ID";
}
