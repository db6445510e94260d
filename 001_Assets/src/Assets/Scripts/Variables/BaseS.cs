/// <summary>
/// Holds the shared Russian UI text for the game's general screens: button captions, screen and
/// section names, resource-shortage messages, rank titles, push-notification text and preset system
/// announcements. Every member is a public static string, so reading one needs no instance and a
/// struct value carries none of this data. The fields are neither const nor readonly, so an
/// assignment from any code replaces the text for every later reader. Entries containing {0} or {1}
/// are composite format strings and must pass through string.Format with at least that many
/// arguments.
/// </summary>
public struct BaseS
{
	public static string AVAILABLE		    = "Доступно";
	public static string OK				    = "OK";
	public static string APPLY			    = "Применить";
	public static string BUY			    = "Купить";
	public static string TO_BATTLE		    = "В бой";
	public static string PRICE			    = "Цена:";
	public static string CLOSE			    = "Закрыть";
	public static string CANCEL			    = "Отмена";
    public static string OOOOPS             = "Упс!";
    public static string CONGRATULATION     = "Поздравляем!";
    public static string OPPONENT           = "Противник";
    public static string YOURSQUAD          = "Ваш отряд";
    public static string NEED_VIP           = "Нужен VIP высшего уровня.";
    public static string NEED 		   	    = "Необходимо:";
	public static string ORDER 			    = "Заказать";
	public static string TAKE				= "Взять";
	public static string SPEEDUP			= "Ускорить";
	public static string LOOK				= "Посмотреть";
    public static string TURN               = "Превратить";
    public static string RESTORE            = "Восстановить";
    public static string REFUSE             = "Отказаться";
	public static string BOUGHT			    = "Куплено";
	/// <summary>
	/// Formatting with a count fills the slot, e.g. string.Format(IN_STOCK, 5) gives "В наличии:
	/// 5". Called with no argument, string.Format throws FormatException because {0} has nothing to
	/// fill it.
	/// </summary>
	public static string IN_STOCK		    = "В наличии: {0}";
	public static string AMOUNT			    = "Количество";
	public static string DEVELOP		    = "В разработке";
	public static string BONUS			    = "Бонусы!";
	public static string YES				= "Да";
	public static string NO				    = "Нет";
	public static string NO_LONGER_OFFER    = "Больше не предлагать";
	public static string ERROR_MESSAGE      = "Ошибка";
    
	/// <summary>
	/// These two currency words are upper-case, unlike the lower-case counted forms of crystals in
	/// CommonS, so the two sets are not interchangeable.
	/// </summary>
	public static string CRYSTALS			= "КРИСТАЛЛЫ";
	public static string GOLD				= "ЗОЛОТО";
	
	public static string NOT_ENOUGH_SQUAD_LEVEL		 = "Не хватает уровня отряда.";
	public static string NOT_ENOUGH_HERO_LEVEL		 = "Не хватает уровня героя.";
	/// <summary>
	/// The \n puts the energy requirement on its own line; {0} takes the amount, so 12 yields a
	/// second line "Нужно энергии: 12".
	/// </summary>
	public static string NOT_ENOUGH_HERO_ENERGY		 = "Не хватает энергии у героя.\nНужно энергии: {0}";
	/// <summary>
	/// These shortage messages have no format items. Each adds lines after \n that say where the
	/// missing resource can be earned or bought.
	/// </summary>
	public static string NOT_ENOUGH_RUNES			 = "Не хватает Амулетов.\nИх можно получить, сражаясь в миссиях.";
	public static string NOT_ENOUGH_GOLD			 = "Не хватает золота.\nВы можете получить его на карте похода или в миссиях.\nТакже можно приобрести его в Банке.";
	public static string NOT_ENOUGH_CRYSTAL			 = "Не хватает кристаллов.\nВы можете получить их на карте боссов или выполняя квесты.\nТакже можно приобрести их в Банке.";
    public static string NOT_ENOUGH_STONES           = "Не хватает самоцветов.\nВы можете добыть их в мастерской.";
    /// <summary>
    /// The \" escapes put quotation marks around {0} in the displayed text. This _BTN variant needs
    /// one format argument, while the next entry has the same opening sentence, no quoted slot and
    /// needs none.
    /// </summary>
    public static string NOT_ENOUGH_HEROES_IN_SQUAD_BTN = "Необходим хотя бы один герой в отряде.\nНажмите \"{0}\" и добавьте героев в отряд.";
    public static string NOT_ENOUGH_HEROES_IN_SQUAD  = "Необходим хотя бы один герой в отряде.\nДобавьте героев в отряд.";
    /// <summary>
    /// The arguments go required first, then current: string.Format(NOT_ENOUGH_LEVEL, 10, 7) gives
    /// "Недостаточный уровень, нужен 10, у Вас 7". Swapping them swaps the meaning.
    /// </summary>
    public static string NOT_ENOUGH_LEVEL             = "Недостаточный уровень, нужен {0}, у Вас {1}";
	public static string NOT_ENOUGH_RATE			 = "Недостаточно рейтинга";
    /// <summary>
    /// The gold and crystal _SIMPLE messages keep the same needed-then-have order as
    /// NOT_ENOUGH_LEVEL. Unlike NOT_ENOUGH_GOLD and NOT_ENOUGH_CRYSTAL, they add no hint lines.
    /// </summary>
    public static string NOT_ENOUGH_GOLD_SIMPLE      = "Недостаточно золота, нужно {0}, у Вас {1}";
    public static string NOT_ENOUGH_CRYSTAL_SIMPLE   = "Недостаточно кристалов, нужно {0}, у Вас {1}";
    public static string NO_HEROES_IN_RESERVE        = "В запасе нет героев";

    /// <summary>
    /// These navigation captions start with a direction word (К, В, На). The matching screen names
    /// further down, such as BOSS_MISSION_PASS and ARENA_PASS, are bare nouns.
    /// </summary>
    public static string GO_TO_MISSION      = "К миссиям";
    public static string TO_MAIN_MENU       = "В цитадель";
    public static string TO_BOSS_MISSION_PASS = "К боссам";
    public static string TO_CRUSADE_MISSION_PASS = "К походу";
    public static string TO_ARENA_PASS       = "На арену";

    /// <summary>
    /// The name fills {0} between single quotes, so a map named X gives "Карта 'X'".
    /// </summary>
    public static string MAP                       = "Карта '{0}'";
    public static string ARENA_PASS                = "Арена";
    public static string BOSS_MISSION_PASS         = "Боссы";
	public static string BRIGADE_PASS			   = "Отряд";
    public static string CRUSADE_MISSION_PASS      = "Поход";
    public static string HALL_OF_GLORY_PASS        = "Башня славы";
	public static string MISSION_PASS			   = "Миссии";
	public static string WORKSHOP_PASS			   = "Мастерская";
	/// <summary>
	/// MAIL_PASS and POST hold the same word in separate fields, so changing one leaves the other
	/// as it was.
	/// </summary>
	public static string MAIL_PASS				   = "Почта";
	public static string CHEST_RUNES			   = "Трофеи";
	public static string MAIN_MENU 				   = "Цитадель";
	public static string MENU					   = "Меню";
	public static string SETTINGS				   = "Настройки";
    public static string TASKS                     = "Задания";
    public static string QUESTS                    = "Квесты";
    public static string MAIN_MAP                  = "Карта карт";
    public static string ALCHEMY                   = "Алхимия";
    public static string POST                      = "Почта";
    public static string CHAT                      = "Чат";
    public static string CALENDAR                  = "Месяц призов";
 	public static string DAILY_QUEST               = "Мини квесты";

	/// <summary>
	/// {0} is a level number, e.g. 5 gives "Доступно с 5 уровня отряда.". The three variants name
	/// the squad, nothing or the hero, and only the squad one ends with a period.
	/// </summary>
	public static string AVAILABLE_FROM_LVL_SQUAD  = "Доступно с {0} уровня отряда.";
	public static string AVAILABLE_FROM_LVL        = "Доступно с {0} уровня";
	public static string AVAILABLE_FROM_LVL_HERO   = "Доступно с {0} уровня героя";

	//--------------- POTIONS -----------------
	public static string POTION_TYPE_0_NAME		= "Малый эликсир";
	/// <summary>
	/// The potion names follow POTION_TYPE_n_NAME with n from 0 (small elixir) to 2 (large elixir).
	/// </summary>
	public static string POTION_TYPE_1_NAME		= "Средний эликсир";
	public static string POTION_TYPE_2_NAME		= "Большой эликсир";
	//--------------- POTIONS -----------------
	
    public static string GUILDS_CLAN_TRACK_PASS    = "Поход Гильдии";
    public static string GUILDS_BANK_PASS          = "Банк Гильдии";
    public static string GUILDS_SHOP_PASS          = "Магазин Гильдии";
    public static string GUILDS_ALTAR_PASS         = "Алтарь";
    public static string GUILDS_CLAN_INFO_PASS     = "Информация Гильдии";
	public static string GUILDS_GUILDS_FLAG_PASS   = "Знамя";

	/// <summary>
	/// There are seven rank titles; INVICTUS is the only one written in Latin letters.
	/// </summary>
	public static string RANK_FOR_RATE_ADEPT 	   	= "Адепт";
	public static string RANK_FOR_RATE_GLADIATOR   	= "Гладиатор";
	public static string RANK_FOR_RATE_MASTER	   	= "Мастер";
	public static string RANK_FOR_RATE_DESTROYER   	= "Сокрушитель";
	public static string RANK_FOR_RATE_LEGEND	   	= "Легенда";
	public static string RANK_FOR_RATE_OVERLORD    	= "Владыка";
	public static string RANK_FOR_RATE_INVICTUS    	= "Invictus";
	/// <summary>
	/// Only MASTER, LEGEND and OVERLORD have a _DESC line. Their texts grant, in turn, joining
	/// guilds, becoming a guild officer and creating a guild.
	/// </summary>
	public static string RANK_FOR_RATE_MASTER_DESC	= "Вы можете вступать в гильдии!";
	public static string RANK_FOR_RATE_LEGEND_DESC 	= "Вы можете стать офицером гильдии!";
	public static string RANK_FOR_RATE_OVERLORD_DESC	= "Вы можете создать гильдию!";
	/// <summary>
	/// These are lower-case words with no format items, so they fit inside a larger sentence.
	/// </summary>
	public static string RANK_FOR_RATE_INCREASED 	= "повышено";
	public static string RANK_FOR_RATE_DECREASED 	= "понижено";

	/// <summary>
	/// {0} fills the length of absence, and the text after \n ends with a colon. In POST_TOP, {0}
	/// is the tournament place and {1} follows "Получено в".
	/// </summary>
	public static string POST_SUBSCRIPTION 			= "Вы не входили в игру {0},\nза это время Вы получили за подписку:";
	public static string POST_TOP 						= "Награда за {0} место в Турнирах.\n(Получено в {1}).";

	public static string APPEAR_ACCIDENT = "Выпадает случайно";

	/// <summary>
	/// Title and message come in pairs, one pair for stones and one for heroes.
	/// </summary>
	public static string NOTIFICATION_STONES_TITLE   = "Камни готовы!";
	public static string NOTIFICATION_STONES_MESSAGE = "Заберите Ваши камни в шахте!";
	public static string NOTIFICATION_HEROES_TITLE   = "Герои рвутся в бой!";
	public static string NOTIFICATION_HEROES_MESSAGE = "Энергия героев восстановлена!";
	
	public static string PRESAVED_SYSTENM_MESSAGE_1 = "";
	/// <summary>
	/// MESSAGE_2 breaks into four lines at its \n marks. Messages 3 to 5 are single announcements
	/// with no format items.
	/// </summary>
	public static string PRESAVED_SYSTENM_MESSAGE_2 = "Запланирована перезагрузка сервера!\nВозможно, мы введём обновление. Возможно, мы исправим ошибки или ускорим игру.\nВозможно, добавим новые ошибки :)\nВ любом случае - не переживайте и оставайтесь с нами!";
	public static string PRESAVED_SYSTENM_MESSAGE_3 = "Скоро в игре будет новый герой! Вы заинтригованы? Мы тоже!";
	public static string PRESAVED_SYSTENM_MESSAGE_4 = "Мы разрабатываем чат и гильдии! Наверное, скоро уже будут, ура! Сами уже ждём - не дождёмся.";
	public static string PRESAVED_SYSTENM_MESSAGE_5 = "Вышло обновление игры! Подробнее об обновлении читайте в группе игры на facebook.";
}
