/// <summary>
/// Holds Russian word forms for counted nouns in triples that follow Russian number agreement. Form
/// 1 is used for counts ending in 1 but not 11, form 2 for counts ending in 2–4 but not 12–14, and
/// form 3 for all others, e.g. 1 день, 3 дня, 11 дней. The last field is a standalone message
/// telling the player that server requests are too frequent.
/// </summary>
public struct CommonS
{
    public static string DLG_BOSS_PRIZE_WINS1 = "победа";
    public static string DLG_BOSS_PRIZE_WINS2 = "победы";
    public static string DLG_BOSS_PRIZE_WINS3 = "побед";

    public static string STEP1  = "ход";
    public static string STEP2  = "хода";
    public static string STEP3  = "ходов";

    public static string DAY1   = "день";
    public static string DAY2   = "дня";
    public static string DAY3   = "дней";

    public static string HOUR1  = "час";
    public static string HOUR2  = "часа";
    public static string HOUR3  = "часов";

    public static string MINUTE1= "минуту";
    public static string MINUTE2= "минуты";
    public static string MINUTE3= "минут";

    public static string SECOND1= "секунду";
    public static string SECOND2= "секунды";
    public static string SECOND3= "секунд";

    public static string STONE1 = "самоцвет";
    public static string STONE2 = "самоцвета";
    public static string STONE3 = "самоцветов";

    public static string CRYSTAL1 = "кристалл";
    public static string CRYSTAL2 = "кристалла";
    public static string CRYSTAL3 = "кристаллов";

    public static string SOUL1 = "душа";
    public static string SOUL2 = "души";
    public static string SOUL3 = "душ";

    /// <summary>
    /// The CRYSTAL_CHEST, GEM_CHEST and GEMS triples are in the genitive case, so their forms 2 and
    /// 3 are the same word. TIMES1 and TIMES3 both read "раз" because Russian says "1 раз" and "5
    /// раз".
    /// </summary>
    public static string CRYSTAL_CHEST1 = "кристального сундука";
    public static string CRYSTAL_CHEST2 = "кристальных сундуков";
    public static string CRYSTAL_CHEST3 = "кристальных сундуков";

    public static string GEM_CHEST1 = "самоцветного сундука";
    public static string GEM_CHEST2 = "самоцветных сундуков";
    public static string GEM_CHEST3 = "самоцветных сундуков";

    public static string TIMES1 = "раз";
    public static string TIMES2 = "раза";
    public static string TIMES3 = "раз";

    public static string GEMS1  = "самоцвета";
    public static string GEMS2  = "самоцветов";
    public static string GEMS3  = "самоцветов";

    public static string TOO_MANY_REQUESTS = "Слишком много серверных запросов, не так быстро.";
}
