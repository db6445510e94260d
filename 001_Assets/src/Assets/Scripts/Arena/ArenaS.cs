/// <summary>
/// Holds the Russian display texts for the arena screens as static fields of a struct that has no
/// instance members, so callers read them as ArenaS.NAME without creating a value. Entries with
/// placeholders are meant for string.Format and need that many arguments: OFFLINE_DESCRIPTION takes
/// six, {0} to {5}, while DAYS_TIME and DAY_TIME take four and pad the last two to two digits, so
/// string.Format(DAY_TIME, 1, 3, 5, 7) gives "1 день, 3:05:07". Entries containing \n break onto a
/// new line where they are shown. The fields are static but not readonly or const, so code can
/// replace a text at runtime.
/// </summary>
public struct ArenaS
{
    public static string OFFLINE_ARENA_FIRST = "Вы - лучший на Арене. Для Вас нет достойных противников.";
    public static string OFFLINE_ARENA_NO_VARIANTS = "Вариантов противников не найдено.\nПопробуйте выполнить поиск ещё раз.";
    public static string VARIANTS_TITLE = "Защитные отряды противника";
    public static string ARENA_OFFLINE_FREE_BATTLE_RESET_TIME = "{0} бесплатных боёв в {1}";
    public static string ARENA_OFFLINE_FREE_CHANCES = "Бесплатных боёв: {0}/{1}";
    public static string ARENA_OFFLINE_FREE_CHANCE_TIME = "Бесплатный бой через:  {0}";
    public static string ARENA_OFFLINE_REFLECTED_ATTACKS = "Отражено атак:";
    public static string ARENA_OFFLINE_NO_REFLECTED_ATTACKS = "За последние время не было отбито атак";
    public static string ARENA_OFFLINE_REFLECTED_ATTACKS_REWARD = "Награда:";
    public static string ARENA_OFFLINE_BTN_COLLECT_REWARD = "Получить";
    public static string ARENA_OFFLINE_NO_REWARD = "Награды получены.";
    public static string OFFLINE_ARENA_BTN = "Турнир";
    public static string ONLINE_ARENA_BTN = "Поединки";
    public static string ATTACKING_TEAM = "Ваш Атакующий отряд";
    public static string PROTECTIVE_TEAM = "Ваш Защитный отряд";
    public static string BOSS_BATTLE = "Бой с боссом";
    public static string MY_PLACE = "Ваше место: {0}";
    public static string MY_RATE = "Ваш рейтинг: {0}";
    public static string YOUR_TEAM = "Ваш защитный отряд";
    public static string SEARCH_RATING = "Искать (рейтинг)";
    public static string SEARCH_GOLD = "Искать (золото)";
    public static string SEARCH_CRYSTAL = "Искать (кристаллы)";
    public static string STOP_SEARCH = "Закончить поиск";
    public static string BUY_RATE = "Искать (рейтинг) за {0}";
    public static string FIND_RATE = "Рейтинг: {0}";
    public static string FIND_GOLD = "Золото: {0}";
    public static string FIND_CRYSTAL = "Кристаллы: {0}";

    public static string OFFLINE_DESCRIPTION = "Делайте ставку: {0} рейтинга, {1} золота или {2} кристаллов.\n" +
        "Сражайтесь с реальными противниками!\n\n" +
        "При проигрыше Вы теряете Вашу ставку.\n" +
        "В случае победы получаете: {3} рейтинга, {4} золота или {5} кристалла.\n\n" +
        "Поиск вначале идёт среди соперников с рейтингом, равным Вашему.\n" +
        "Со временем границы поиска расширяются.";

    public static string SELECT_STAVKA = "Начать поиск противника.\nВыберите одну из ставок:";
    public static string SEARCH_ENEMY = "Поиск противника.";
    public static string FLOOKING_FOR_NOW = "Сейчас в поиске:";
    public static string DUELS_RULES = "Правила Поединков";
    public static string ARENA_ONLINE_WAITING_FOR_BATTLE = "Бой найден! Ожидание соперника...";
    
    public static string PLACE = "Место";
    public static string VARIANT_PLACE = "Место: {0}";
    public static string RATE = "Рейтинг";
    public static string ALSO_IN_FIND = "Тоже в поиске:";
    public static string WAIT_FOR_COMPETITORS = "Дождитесь противников";
    public static string AVA_VARIANT_MASSAGE = "Не удалось найти противника";
    public static string CANT_START_BATTLE = "Не удалось начать поединок, попробуйте немного позже.";
    public static string NEED_HEROES_IN_ATTACKING_SQUAD = "Необходим хотя бы один герой в отряде.\nДобавьте героев в Ваш Атакующий отряд.";

    public static string NAME = "Имя";
    public static string PASS_TIME = "Прошло времени";
    public static string DAYS_TIME = "{0} дней, {1}:{2:00}:{3:00}";
    public static string DAY_TIME = "{0} день, {1}:{2:00}:{3:00}";
}
