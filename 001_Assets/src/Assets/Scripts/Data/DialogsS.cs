using System.Linq;

#if UNITY_EDITOR
using UnityEditor.AnimatedValues;
#endif

public struct DialogsS
{ 
	// ------------------------------------
	// BANK
	// ------------------------------------
	
	public static string DLG_BANK_TIME_IS_BOUGHT = "Предложение уже куплено";
	public static string DLG_BANK_YOU_WILL_GET = "Вы получите:";
	// ------------------------------------

	// ------------------------------------
	//
    // MESSAGE ERROR A - system errors
    //
    // ------------------------------------
	
	public static string DLG_ERROR_TITLE_NETWORK = "Ошибка сети";
	public static string DLG_ERROR_TITLE_TOKEN = "Ошибка данных";
	
	public static string DLG_ERROR_TITLE_CONNECTION = "Связь потеряна";
	public static string DLG_ERROR_TITLE_APP_VERSION = "Обновите игру";
	

	public static string DLG_ERROR_MSG_COULD_NOT_CONNECT = "Не удалось установить соединение с сервером.";
	public static string DLG_ERROR_MSG_CONNECTION_LOST = "Потеряно соединение с сервером.";
	public static string DLG_ERROR_MSG_CHECK_INTERNET = "Проверьте Ваше Интернет соединение.";
	public static string DLG_ERROR_MSG_TOKEN_ERROR = "Некорректный разбор данных с сервера.\nПожалуйста, обновите игру до последней версии.";
	public static string DLG_ERROR_MSG_FROM_ANOTHER_PLACE = "Кто-то вошел в Ваш аккаунт с другого места.";
	public static string DLG_ERROR_MSG_BAD_HANDSHAKE = "Некорректный разбор данных на сервере.\nПожалуйста, обновите игру до последней версии.";
	public static string DLG_ERROR_MSG_BAD_APP_VERSION =
		"Вышло обновление игры.\n" +
		"Пожалуйста, обновите игру до последней версии.\n" +
		"Ваша версия игры: {0}\n" +
		"Требуемая версия: {1}\n" +
		"(сервер: {2})";
	public static string DLG_ERROR_MSG_BAD_GPG_VERSION = "Возможно, у Вас старая версия Google Play Games. Попробуйте обновить её, пожалуйста.";
	
	public static string DLG_ERROR_MSG_BAD_GAME_CENTER = "Войдите в Game Center с правильным эл. адресом, с которым первоначально была связана ваша учетная запись. Для этого зайдите в настройки устройства -> Game Center ->Apple ID.";
	

	public static string DLG_ERROR_MSG_NOT_FOUND_SERVER = "Искомый сервер не найден. Возможно, мы сейчас загружаем обновление. Пожалуйста, попробуйте подключиться позже или выбрать другой сервер.";
	public static string DLG_ERROR_MSG_INCORRET_PARAMS = "Некорректный разбор данных на сервере.\nПожалуйста, обновите игру до последней версии.";
	
	
	public static string DLG_ERROR_BTN_OK = "Переподключиться";
	public static string DLG_ERROR_BTN_CANCEL = "Изменить сервер";
	public static string DLG_ERROR_GPG_VERSION_BTN_OK = "Обновить Google Play Games";
	public static string DLG_ERROR_GAME_CENTER_BTN_OK = "Войдите в Game Center";
	
	public static string DLG_ERROR_INVENTORY_MODEL_ITEM_ERROR = "Ошибка при добавлении предмета. Небходимо переподключение.";
	// ------------------------------------

	
	// ------------------------------------
	//
    // MESSAGE ERROR B - user errors coordinated from client
    //
    // ------------------------------------
	
	public static string DLG_NEW_LEVEL_TITLE = "Новый уровень!";
	public static string DLG_NEW_LEVEL_DESC = "Энергия героев восстановлена";
	public static string DLG_NEW_LEVEL_BONUS = "Бонус:";

	public static string DLG_NEED_VIEWER_LEVEL_SUB_TITLE = "^3Недостаточный уровень отряда!\n\nУровень отряда сейчас: ^1{0}^3,\nНеобходим: ^7{1}^3.";
	public static string DLG_NEED_HERO_LEVEL_SUB_TITLE = "^3Недостаточный уровень героя!\n\nУровень героя сейчас: ^1{0}^3,\nНеобходим: ^7{1}^3.";
	public static string DLG_NEED_GOLD_SUB_TITLE = "^3Недостаточно золота!";
	public static string DLG_NEED_CRYSTAL_SUB_TITLE = "^3Недостаточно кристаллов!";
	public static string DLG_NEED_VIP_SUB_TITLE = "^3Недостаточный уровень VIP, {0}!";
    public static string DLG_NEED_MONEY_DESC = "^3У Вас:\nНужно:";

    public static string DLG_NEED_VIP_FOR_POINTS_SUB_TITLE = "чтобы купить очки заклинаний";
    public static string DLG_NEED_VIP_FOR_CRYSTAL_CHEST = "чтобы больше покупать 'кристальных сундуков' в день";
    public static string DLG_NEED_VIP_FOR_GEM_CHEST = "чтобы больше покупать 'сундуков самоцветов' в день";
	public static string DLG_NEED_VIP_FOR_PAID_BATTLE_SUB_TITLE = "чтобы использовать платные бои";
	public static string DLG_NEED_VIP_FOR_ORDER_MORE_STINES = "чтобы заказывать больше самоцветов в одном слоте в Мастерской";
    public static string DLG_NEED_VIP_FOR_ALCHEMIES = "чтобы больше раз покупать золото за кристаллы";
    public static string DLG_NEED_VIP_FOR_CRUSADE = "чтобы больше иметь походов в день";
    public static string DLG_NEED_VIP_FOR_RESTORE_ENERGY = "Чтобы больше раз восстанавливать энергию в день";
    public static string DLG_NEED_VIP_FOR_OFFLINE_BATTLES = "Чтобы больше раз сражаться на арене";

	public static string DLG_NEED_MONEY_BTN_TO_BANK = "Перейти в Банк";

	//
	// Общая информация
	//
	public static string DLG_PERSON_INFO_POINT_BAR = "Очков опыта для достижения следующего уровня отряда.";
	public static string DLG_PERSON_INFO_POINT_SUBTITLE = "ID аккаунта: {0}";
	public static string DLG_PERSON_INFO_CHANGE_NICKNAME = "Изменить Никнейм";

	//
	// Просмотр инфы о другом игроке
	//
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_TAB_0 = "Общая";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_TAB_1 = "Отряд";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_TAB_2 = "Запас";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_TAB_3 = "Награды";

	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_0 = "Уровень:";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_1 = "VIP:";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_2 = "Кристаллы:";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_3 = "Золото:";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_4 = "Поединки (рейтинг):";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_5 = "Турнир (место):";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_6 = "Дней в игре:";
	public static string DLG_VIEW_ANOTHER_PERSON_INFO_MAIN_7 = "ID:";
	
	//
	// Правила получения званий за рейтинг
	//
	public static string DLG_RANK_FOR_RATE_VIEW_TITLE = "Звания";
	public static string DLG_RANK_FOR_RATE_VIEW_NEED_RATE_COUNT = "Нужно рейтинга: {0}";
	
	//
	// Залы слави
	//
	public static string DLG_HALL_OF_GLORY_TITLE = "Башня славы";
	public static string DLG_HALL_OF_GLORY_TAB_0 = "Турнир";
	public static string DLG_HALL_OF_GLORY_TAB_1 = "Рейтинг";
	public static string DLG_HALL_OF_GLORY_TAB_2 = "Уровень";
	
	public static string DLG_HALL_OF_GLORY_TEAM_POWER_TITLE = "Место на Арене";
	public static string DLG_HALL_OF_GLORY_BATTLE_WON_TITLE = "Побед";
	public static string DLG_HALL_OF_GLORY_BATTLE_DEF_TITLE = "Рейтинг";
	public static string DLG_HALL_OF_GLORY_BTN_INFO = "Информация";
	public static string DLG_HALL_OF_GLORY_TITLE_NAME = "Имя";
	
	//
	// Задания
	//
	public static string DLG_TASKS_TITLE = "Задания";
	public static string DLG_TASKS_NO_TASKS = "Вы выполнили все задания";
	public static string DLG_GET_AWARDS_WAIT = "Получение награды";
	
	//
	// Не взятые задания
	//
	public static string DLG_NEW_AWARDS_TITLE = "Новая Награда!";
	public static string DLG_NEW_AWARDS_NO_AWARDS = "Вcе награды получены";
	public static string DLG_NEW_AWARDS_HAS_AWARDS = "Поздравляем, вы получили новую награду:";
	public static string DLG_NEW_AWARDS_BTN_OK = "Получить все";
	public static string DLG_NEW_AWARDS_BTN_CANCEL = "К наградам";
		
	//
	// Диалоги с наградами
	//
	public static string DLG_AWARD_COMMON_DESC_BASE = "Сервера игры были перезагружены, приносим извинения за неудобства!\n\nВы получаете компенсацию:";
	public static string DLG_AWARD_COMMON_DESC = "За выполнение задания {0} Вы получаете награду:";
	public static string DLG_AWARD_COMMON_DESC_AWARD_TO_HERO = "За выполнение задания герой {0} получил награду:";
	public static string DLG_AWARD_COMMON_DESC_PASSED_MAP =  "За прохождение карты {0} на {1}% Вы получаете награду:";
	public static string DLG_AWARD_COMMON_DESC_PASSED_MISSION = "За прохождение миссии {0} на {1} звезды Вы получаете награду:";
	public static string DLG_AWARD_COMMON_DESC_CRUSADE_MAP = "За прохождение {0}-ой миссии из {1}-ти Вы получаете награду:";
	public static string DLG_AWARD_COMMON_DESC_INVICTUS_PART = "Вы получили новую часть Доспехов!\nЧастей собрано: {0} из {1}.";
	public static string DLG_AWARD_COMMON_DESC_ELITE_CHEST = "Вы получили элитный сундук:";
	public static string DLG_AWARD_COMMON_DESC_DAILY_QUEST = "Вы получили награды за выполнение задания";
	public static string DLG_AWARD_COMMON_DESC_RANK_FOR_RATE = "Новое звание!";
	public static string DLG_AWARD_COMMON_BTN_OK = "Взять награду";
	
	//
	// Задания квесты
	//
	public static string DLG_TASKS_QUEST_TITLE = "Квесты";
	public static string DLG_TASKS_QUEST_TAB_0 = "Ежедневные";
	public static string DLG_TASKS_QUEST_TAB_1 = "Еженедельные";

	// взависимости от типа
	public static string DLG_TASKS_QUEST_TIMER_0_TITLE = "До нового дня:";
	public static string DLG_TASKS_QUEST_TIMER_1_TITLE = "До новой недели:";

	public static string DLG_TASKS_QUEST_MESSAGE_TYPE0 = "Время выполнить ежедневные задания";
	public static string DLG_TASKS_QUEST_MESSAGE_TYPE1 = "Время выполнить еженедельные задания";

	public static string DLG_TASKS_QUEST_TAB_0_NO_TASKS = "Вы выполнили все ежедневные задания";
	public static string DLG_TASKS_QUEST_TAB_1_NO_TASKS = "Вы выполнили все еженедельные задания";
		
	public static string DLG_NEW_HERO_TITLE = "Награда: новый герой!";
	
	//
	// Покупка слота
	//
	public static string DLG_BUY_SLOT_TITLE = "Покупка слота";
	public static string DLG_BUY_SLOT_SUB_TITLE = "Цена слота:";
	public static string DLG_BUY_SLOT_NEED_LEVEL = "Необходимый уровень героя:";
		
	//
	// Заказать самоцвет
	//
	public static string DLG_CHOOSE_STONE_TITLE = "Заказать самоцвет";
	
	//
	// Покупка предмета
	//
	public static string DLG_BUY_ITEM_VIP_LIMIT = "Для покупки предмета необходим {0}";
	public static string DLG_BUY_ITEM_NEED_CC = "Для покупки предмета необходим класс героя '{0}'";
	
	//
	// Просмотр инфы о руне
	//
	public static string DLG_RUNE_ITEM_INFO_COUNT = "Количество: {0}";
	public static string DLG_RUNE_ITEM_INFO_NEED_UNIT_LEVEL = "Необходимый уровень героя: {0}";
	public static string DLG_RUNE_ITEM_INFO_BTN_WHERE_TO_FIND = "Где получить";
	public static string DLG_RUNE_ITEM_INFO_BTN_HIDE = "Скрыть";
	public static string DLG_RUNE_ITEM_INFO_BTN_RECIPE = "Рецепт";
	public static string DLG_RUNE_ITEM_INFO_BTN_PUTON = "Добавить";
	
	public static string DLG_RUNE_ITEM_INFO_YOU_HAVE_PUT_RUNE = "Этот Амулет уже вставлен.";
	public static string DLG_RUNE_ITEM_INFO_YOU_HAVENT_HAD_RUNE = "У Вас нет этого Амулета.\nВы можете его найти в миссиях или получить как приз.";
	public static string DLG_RUNE_ITEM_INFO_YOU_NEED_LEVEL = "У Вашего героя недостаточный уровень.\nСейчас уровень {0}, нужен {1}.";
	

	//
	// Собрать руну
	//
	public static string DLG_RUNE_ITEM_RECIPE_BTN_COLLECT = "Собрать Амулет";
		
	public static string DLG_RUNE_ITEM_FIND_WHERE_FIND = "Где получить:";
	public static string DLG_RUNE_ITEM_FIND_MISSION_NONE_RUNE = "Нет доступных миссий с этим Амулетом.";
	public static string DLG_RUNE_ITEM_FIND_MISSION_NONE_PART = "Нет доступных миссий с этим осколком амулета.";
	
	public static string DLG_RUNES_CHEST_TITLE = "Сундук с Амулетами";
	
	public static string DLG_RUNES_CHEST_NO_RUNE = "Амулетов нет.\nЧтобы получить Амулеты, сражайтесь в миссиях.";
	public static string DLG_RUNES_CHEST_NO_PIECE_RUNE = "Осколков амулетов нет.\nЧтобы получить осколки амулетов, сражайтесь в миссиях.";
	public static string DLG_RUNES_CHEST_NO_SOULS = "Душ нет.\nЧтобы получить души, сражайтесь в миссиях.";
	
	public static string DLG_RUNES_CHEST_TAB_0 = "Амулеты";
	public static string DLG_RUNES_CHEST_TAB_1 = "Осколки амулетов";
	public static string DLG_RUNES_CHEST_TAB_2 = "Души"; 
	
	public static string DLG_RUNES_CHEST_TAB_3 = "Зелья";
	public static string DLG_RUNES_CHEST_EXP_PER_POTION = "+{0} к опыту героя";
	public static string DLG_RUNES_CHEST_POTIONS_COUNS = "В наличии {0}";
	public static string DLG_RUNES_CHEST_BUTTON_USE = "Использовать";
	
	//
	// Просмотр инфы о душе
	//
	public static string DLG_FIND_SOUL_TITLE = "Поиск душ";
	public static string DLG_FIND_SOUL_NOT_SOUL_MISSION_NONE = "Нет доступных миссий с этой Душой.";
	
	//
	// подготовка боя
	//
	public static string DLG_MISSION_ENTER_NOT_FIGHT = "Это не боевая миссия";
	public static string DLG_MISSION_ENTER_MISSION_NOT_AVAILABLE = "Миссия недоступна.\nПройдите вначале предыдущие миссии.";
	public static string DLG_MISSION_ENTER_BTN_REID = "Рейд";
	public static string DLG_MISSION_ENTER_BTN_BATTLE = "Битва";
	public static string DLG_MISSION_ENTER_POINT_BAR = "Очков до следующей звезды";
	public static string DLG_MISSION_ENTER_AWARDS = "Возможные трофеи:";
	public static string DLG_MISSION_ENTER_AWARDS_DONE =  "Нет доступных трофеев.";
	public static string DLG_MISSION_ENTER_PASSING_LABEL = "Миссия уже пройдена";
	public static string DLG_MISSION_ENTER_CHANCES_LABEL = "Шансов на сегодня: \n{0}/{1}";
	
	public static string DLG_MISSION_ENTER_MESSAGE_TYPE1 = "очков за миссию";
	
	public static string DLG_MISSION_ENTER_TIP_REID_NOT_ENABLE = "Рейд доступен для миссий, пройденных на {0} звезды";
	
	
	//
	// Подготовка портала
	//
	public static string DLG_PORTAL_MISSION_TASK_DONE = "Вы уже выполнили данный квест";
	public static string DLG_PORTAL_MISSION_TITLE = "Перейти к карте";
	public static string DLG_PORTAL_MISSION_TITLE_CITADEL = "Перейти в Цитадель";
	public static string DLG_PORTAL_MISSION_NEED_LEVEL = "Необходимый уровень отряда:";
	public static string DLG_PORTAL_MISSION_NEED_KEY = "Необходимый ключ:";
	public static string DLG_PORTAL_MISSION_HAVE_ALL = "У Вас есть все необходимое, чтобы пройти на следующую карту";
	public static string DLG_PORTAL_MISSION_HAVE_ALL_TO_CITADEL = "Вы можете вернуться назад в Цитадель";
	public static string DLG_PORTAL_MISSION_BTN_GO = "Перейти";
	public static string DLG_PORTAL_MISSION_HAVE_KEY = "У Вас есть ключ";
	public static string DLG_PORTAL_MISSION_HAVE_NOT_KEY = "У Вас нет ключа";
	
	public static string DLG_PORTAL_MISSION_MESSAGE_TYPE1 = "Недостаточный уровень отряда!\nУровень Вашего отряда: {0},\nнеобходим: {1}";
	public static string DLG_PORTAL_MISSION_MESSAGE_TYPE2 = "Вам необходимо найти ключ для открытия данного портала.";
	
	//
	// Подготовка миссии
	//
	public static string DLG_TASK_MISSION_NEED_RUNE = "Необходимо:";
	public static string DLG_TASK_MISSION_HAS_RUNE = "В наличии:";
	public static string DLG_TASK_MISSION_AWARDS = "Награды:";
	public static string DLG_TASK_MISSION_TM_STATE_GET_THE_TASK = "Приняться за выполнение квеста";
	public static string DLG_TASK_MISSION_TM_STATE_MISSION_DONE = "Задание выполнено: Возьмите нараду";
	public static string DLG_TASK_MISSION_BTN_CLOSE = "Искать";
	public static string DLG_TASK_MISSION_TM_MAKING_TASK = "Задание выполняется";
	
	public static string DLG_PREPARE_BATTLE_TEAM_POWER_TITLE = "Сила отряда";
	public static string DLG_PREPARE_BATTLE_PASSING_LABEL = "Маленькая миссия";
	public static string DLG_PREPARE_BATTLE_BTN_BRIGADE = "Изменить отряд";
	public static string DLG_PREPARE_BATTLE_FREE_SLOTS = "Есть свободные слоты в инвентаре!";	
	
	//
	// Подготовка рейда
	//
	public static string DLG_PREPARE_RAID_BATTLE_RAIDS_SUBTITLE = "Рейд";
	public static string DLG_PREPARE_RAID_BATTLE_RAID_TICKETS = "Билеты рейда:";
	public static string DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_TITLE = "Количество рейдов:";
	public static string DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_VIP = "для увеличения количества рейдов";
	public static string DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_TICKETS = "Недостаточно билетов рейда.";
	public static string DLG_PREPARE_RAID_BATTLE_RAIDS_DESCRIPTION =
		"Рейд позволяет мгновенно пройти " +
		"миссию один или несколько раз подряд.\n" +
		"Для рейда нужны 'билеты рейда'.\n" +
		"Во время рейда не тратится энергия героев, и герои не получают опыт.";
	
	// --------------------
	
	public static string PREPARE_BATTLE_MESSAGE_TYPE1 = "Недостаточный уровень замка!\nУровень Вашего замка: {0}\nНеобходим: {1}";
	public static string PREPARE_BATTLE_MESSAGE_TYPE3 = "Миссия пройдена";
	public static string PREPARE_BATTLE_MESSAGE_TYPE4 = "Сегодня Вы уже прошли миссию допустимое количество раз";
	
	//
	// Диалоги во время боя
	//
	public static string DLG_BATTLE_MENU_RETURN_TO_BATTLE = "Вернуться в бой";
	public static string DLG_BATTLE_MENU_TITLE = "Пауза";
	public static string DLG_BATTLE_MENU_FAST_BATTLE = "Быстрый бой";
	public static string DLG_BATTLE_MENU_CAPITULATE_BATTLE = "Сдаться";
	public static string DLG_BATTLE_MENU_ESCAPE_BATTLE = "Отступить";
	
	public static string DLG_END_BATTLE_END_BATTLE = "Завершить бой";
	public static string DLG_END_BATTLE_ESCAPE = "Сбежать";
	public static string DLG_END_BATTLE_SURRENDER = "Да, сдаться";
	
	public static string DLG_END_BATTLE_CRUSADE_SUBTITLE = "Вы можете продолжить битву быстрым боем или же сбежать с поля битвы. Во втором случае все Ваши воины останутся в том же состоянии, в котором они сейчас, а враги восстановятся.";
	public static string DLG_END_BATTLE_ARENA_SUBTITLE = "Точно желаете сдаться?";
	
	//
	// Зкран победы 
	//
	public static string DLG_VICTORY_TITLE_DRAW = "Ничья";
	public static string DLG_VICTORY_TITLE_VICTORY = "Победа!";
	public static string DLG_VICTORY_TITLE_DEFEAT = "Поражение";
	
	public static string DLG_VICTORY_POINT_BAR = "Очки за эту миссию:\nОчков для следующей звезды:";
	public static string DLG_VICTORY_CRUSADE_MISSION_NUM = "Пройдена {0}-я миссия из {1}-ти";
	public static string DLG_VICTORY_WAGER_RATING = "Полученный рейтинг: {0}";
    public static string DLG_VICTORY_WAGER_RATING_LOST = "Потерянный рейтинг: {0}";
    public static string DLG_VICTORY_WAGER_GOLD = "Золота получено: {0}";
    public static string DLG_VICTORY_WAGER_GOLD_LOST = "Золота потеряно: {0}";
    public static string DLG_VICTORY_WAGER_CRYSTAL = "Кристаллов получено: {0}";
    public static string DLG_VICTORY_WAGER_CRYSTAL_LOST = "Кристаллов потеряно: {0}";
	public static string DLG_VICTORY_YOUR_RATE = "Ваш рейтинг: {0}";
	
	public static string DLG_VICTORY_BTN_STATISTIC = "Статистика";
	public static string DLG_VICTORY_BTN_EXIT = "Покинуть битву";
	
	public static string DLG_VICTORY_AWARDS = "Получены трофеи:";
	public static string DLG_VICTORY_GOT_NEW_PLACE = "Получено новое место:";
	public static string DLG_VICTORY_AWARDS_NONE = "Трофеи не получены";
	public static string DLG_VICTORY_MESSAGE_TYPE1 = "Ваш опыт за данный бой";
	public static string DLG_VICTORY_MESSAGE_TYPE2 = "Ваше золото за данный бой";
	public static string DLG_VICTORY_MESSAGE_TYPE3 = "Ваши кристаллы за данный бой";
	public static string DLG_VICTORY_NO_HERO_IN_ENEMY_SQUAD = "Во вражеском отряде нет героев";
	public static string DLG_VICTORY_CURRENT_PLACE = "Текущее место на арене :";
	public static string DLG_VICTORY_CUR_BEST_PLACE = "Лучшее место :";
	
	// ------------
	
	public static string DLG_VICTORY_RAID_TITLE = "Рейды пройдены!";
	public static string DLG_VICTORY_RAID_NUM = "Бой {0}";
	
	//
	// Советы на экране победы 
	//
	public static string ADVICE_DEFEAT_SHOPITEMS_SLOTS = "Не забывайте покупать слоты\nв инвентаре Ваших героев.\nИ заполнять их предметами.";				
	public static string ADVICE_DEFEAT_AMULETS = "Не забывайте собирать амулеты героям.";
	public static string ADVICE_DEFEAT_SKILLS = "Не забывайте улучшать заклинания героев.";
	public static string ADVICE_DEFEAT_HEROES_ORDER = "Подсказка: расположение героев в Вашем отряде\nможет существенно повлиять на исход боя.";				
	
	public static string ADVICE_DEFEAT_PREV_MISSIONS = "Поднимайте уровень Ваших героев, сражаясь в более простых миссиях с помощью 'Быстрого боя'.";
	public static string ADVICE_DEFEAT_PREV_MISSIONS3 = "Вы всегда можете пройти предыдущие миссии, чтобы повысить уровень Ваших героев, получить больше золота или найти нужные амулеты.";
	public static string ADVICE_DEFEAT_SHOPITEMS = "Не забывайте заполнять инвентарь предметами.\nПредметы - основной источник силы Ваших героев.";
	public static string ADVICE_DEFEAT_SHOPITEMS_LEVELS = "Улучшайте предметы с помощью самоцветов.\nУлучшенные предметы - залог успеха!";		
	public static string ADVICE_DEFEAT_BUY_SHOPITEMS = "Совет: купите новые предметы для Ваших героев.\nПравильно выбранные предметы даруют Вам победу!";				
	public static string ADVICE_DEFEAT_USE_ELIXIR_AND_ROLL = "Не забывайте пользоваться эликсирами и свитками.\nОни помогут Вам пройти самые сложные миссии.";
	
							
	public static string ADVICE_DEFEAT_FAST_BATTLE = "Подсказка: в 'быстром бою' магия не используется вообще.";
	public static string ADVICE_DEFEAT_ACCURACY = "Если Ваши герои часто промахиваются, Вы можете купить\nдля них предметы, повышающие точность.";				
	public static string ADVICE_DEFEAT_HEALTH = "Если Ваших героев быстро убивают,\nкупите им предметы, повышающее здоровье. И улучшите их.";
	public static string ADVICE_DEFEAT_DAMAGE = "Если у Ваших героев недостаточно атаки,\nкупите им предметы, повышающее её. И улучшите их.";
	public static string ADVICE_DEFEAT_INITIATIVE = "Чтобы первый ход Ваших героев был раньше вражеских,\nможно повысить их инициативу с помощью предметов.";				
	public static string ADVICE_DEFEAT_MAGIC_ITEMS = "Возможно, стоит купить магические предметы и пользоваться ими в бою.";
	public static string ADVICE_DEFEAT_COMPLEX_ITEMS = "Из относительно слабых предметов собирайте более сильные и улучшайте их.";	
	public static string ADVICE_DEFEAT_PREV_MISSIONS2 = "Повышайте уровни героев, сражаясь в предыдущих миссиях. На 15, 25, 35 и т.д. уровнях героя можно открыть ему новый слот в инвентаре.";
	public static string ADVICE_DEFEAT_MAKE_HEROES_STRONG = "Чтобы победить, сделайте Ваших героев сильнее (с помощью амулетов, инвентаря или заклинаний) или воспользуйтесь другой стратегией боя.";
	
	//
	// Статистика боя
	//
	public static string DLG_BATTLE_STATISTIC_TITLE = "Статистика боя";
	public static string DLG_BATTLE_STATISTIC_DESC_0 = "нанесено урона";
	public static string DLG_BATTLE_STATISTIC_DESC_1 = "потрачено маны";
	public static string DLG_BATTLE_STATISTIC_DESC_2 = "получено урона";
	// ------------------------------------

	
	//
	// В бою и при выборе боя 
	//
	public static string PANEL_BRIGADE_SEPARATOR = "Призвать воина";
	public static string PANEL_BRIGADE_TITLE = "Воины отряда";
	public static string PANEL_BRIGADE_TITLE2 = "Ваш Атакующий отряд";
	public static string PANEL_BRIGADE_ZAPAS = "Запас";
	public static string PANEL_BRIGADE_NEAR = "Ближние";
	public static string PANEL_BRIGADE_FAR = "Дальние";

    public static string PANEL_BRIGADE_GO_ARENA = "На Арену";

	public static string PANEL_BRIGADE_NEW_HERO_NAME = "Новый герой: {0}";

	public static string PANEL_BATTLE_VIEWER_HIT = "Ваш ход";
	public static string PANEL_BATTLE_ENEMY_HIT = "Ход противника";
	public static string PANEL_BATTLE_ENEMY_HIT_WAIT = "Ожидание хода противника";
	public static string PANEL_BATTLE_AUTOBATTLE_ON = "Автобой Включен";
	public static string PANEL_BATTLE_AUTOBATTLE_OFF = "Автобой Выключен";
	
	
	public static string PANEL_BATTLE_BATTLE_ROUND = "Круг";
	public static string PANEL_BATTLE_BATTLE_STAGE_SECOND = "ЯРОСТЬ";
	public static string PANEL_BATTLE_BATTLE_STAGE_THIRD = "УЛЬТИМЕЙТ";
	public static string PANEL_BATTLE_BATTLE_STAGE_FOURTH = "РОК";
	public static string PANEL_BATTLE_BATTLE_STAGE_DESC = "Криты увеличены";
	
	public static string PANEL_BATTLE_HELPER_TYPE1 = "Дождитесь окончания хода противника";
	
	public static string PANEL_BATTLE_MESSAGE_TYPE0 = "( Заклинание готово )";
	public static string PANEL_BATTLE_MESSAGE_TYPE1 = "( Ожидание ходов: {0}/{1} )";
	public static string PANEL_BATTLE_MESSAGE_TYPE2 = "( Нужно маны: {0} )";
	public static string PANEL_BATTLE_MESSAGE_TYPE3 = "Герой не может наносить физический урон";
	public static string PANEL_BATTLE_MESSAGE_TYPE4 = "Герой не может использовать магию";
	public static string PANEL_BATTLE_MESSAGE_TYPE5 = "Над героем нельзя использовать заклинание, у него имунитет к магии";
	public static string PANEL_BATTLE_MESSAGE_TYPE6 = "Над героем нельзя использовать данное заклинание, у него имунитет к физическому урону";
	public static string PANEL_BATTLE_MESSAGE_TYPE7 = "У героя имунитет к физическому урону";
	public static string PANEL_BATTLE_MESSAGE_TYPE8 = "Герой не может восстанавливать здоровье";
	
	public static string PANEL_BOSS_TIMER = "Снова можно биться";
	public static string PANEL_BOSS_CANT_FIGHT_BY_PRIZES = "Сегодня получены все призы";
	public static string PANEL_BOSS_BTN_RULES = "Правила карты Боссов";
	
	
	public static string TOOLTIP_GO_TO_PERSON_INFO = "Показать информацию об игроке";
	public static string TOOLTIP_GO_TO_SETTING = "Открыть Настройки";
		
	public static string TOOLTIP_SPEED_BATTLE = "Изменить скорость анимации";
	public static string TOOLTIP_MENU_BATTLE = "Показать меню";
	public static string TOOLTIP_AUTOBATTLE = "Включить/выключить автобой";
	public static string TOOLTIP_ON_OFF_SOUND = "Включить/выключить звук";
	
	public static string TOOLTIP_ENERGY_DESCR =
		"\n\n" +
		"(Энергия нужна только для сражения в Миссиях.\n\n" +
		"На Арене, на карте Боссов и карте " +
		"Походов энергия не требуется).";
	
	public static string TOOLTIP_FULL_ENERGY = "Энергия на максимуме, герой рвется в бой!";
	public static string TOOLTIP_TIME_TO_CAN_BATTLE = "Герой будет готов к бою через {0}\n";
	public static string TOOLTIP_TIME_TO_FULL_ENERGY = "Энергия полностью восстановится через {0}";
	
	public static string TOOLTIP_HERO_READY_FOR_BATTLE = "Герой готов к сражению.\n";
	public static string TOOLTIP_HERO_EXP = "Уровень: {0}.\n\nДо {1} уровня: {2} опыта.";
	
	public static string TOOLTIP_MAP_NOT_OPEN = "Вы еще не открыли эту карту.";
	public static string TOOLTIP_MAP_NOT_OPEN_NEED_LVL = "Недостаточный уровень отряда!\nНужен {0}, у Вас {1}.";
	public static string TOOLTIP_MAP_NOT_OPEN_NEED_KEY = "Для входа на карту нужен ключ.\n(ищите его на карте номер {0}).";
	
	/// <summary>
	/// {0} - имя 
	/// {1} - найдено на данный момент
	/// {2} - для призыва
	/// {3} - всего получено на данный момент
	/// {4} - всего нужно получить
	/// </summary>

	public static string TOOLTIP_SOUL_PREPARED_BATTLE_1 =
		"{0} (душа)\n" +
		"\nДоступно сегодня: {1} {2}.\n" +
		"\nВсего получено разных душ за день: {3} (из {4}). "
	;

	/// <summary>
	/// {0} - строка состояния, например "Герой уже собран из осколков."
	/// {1} - имя 
	/// </summary>
	public static string TOOLTIP_SOUL_PREPARED_BATTLE_2 =
		"{1} (душа)\n" +
		"\n{0}\n"
	;
	
	
	//
	// Тултипы в подготовке к бою
	//
	public static string TOOLTIP_ADD_GOLD = "+{0} золота";
	public static string TOOLTIP_ADD_CRYSTAL = "+{0} кристаллов";	
	public static string TOOLTIP_ADD_EXP = "+{0} опыта";
	public static string TOOLTIP_ADD_DARK_ENERGY = "+{0} тёмной энергии";
	public static string TOOLTIP_ADD_TICKETS_REID = "+{0} билетов рейда";
	public static string TOOLTIP_ADD_TICKETS_CHANGE_OWNER = "+{0} билетов передачи предметов";
	
	//
	// Тултипы в запасе
	//
	public static string TOOLTIP_HERO_NO_ITEMS = "Нет предметов";
	public static string TOOLTIP_HERO_NO_SKILLS = "Нет заклинаний";
	
	public static string TOOLTIP_RUNE_DESCR = "Описание";
	public static string TOOLTIP_RUNE_NO_STATS = "Используйте осколки для сборки амулетов";
	
	public static string TOOLTIP_RUNE_HERO_TITLE_0 = "Нужен героям:";
	public static string TOOLTIP_RUNE_HERO_TITLE_1 = "Нужен Вашим героям:";

	//
	// Атака универа
	//
	public static string DLG_CHANCE_DEF_TEAM = "Защитный отряд Арены";
	
	
	//
	// Подготовка к бою на арене
	//
	public static string DLG_PREPARE_ARENA_BATTLE = "Подготовка боя";	
	
	// -------------------------
	
	public static string DLG_ARENA_BATTLE_CONFIRM_TIMES = "Платное сражение";

	
	public static string DLG_ARENA_BATTLE_CONFIRM_FREE_IN = "Бесплатный бой в Турнирах будет в {0}";
	public static string DLG_ARENA_BATTLE_CONFIRM_FREE_AFTER = "Бесплатный бой в Турнирах будет через:    {0}";
	public static string DLG_ARENA_BATTLE_CONFIRM_GOTO = "Точно желаете сразиться сейчас?";
	public static string DLG_ARENA_BATTLE_CONFIRM_FREE = "Доступен бесплатный бой";
	public static string DLG_ARENA_BATTLE_CONFIRM_PRICE = "Стоимость сражения: {0}";
	public static string DLG_ARENA_BATTLE_FREE = "Можно сразиться бесплатно";
    public static string DLG_ARENA_BATTLE_CONFIRM_TITLE = "Платное сражения";
    

	//
	// Подготовка к бою на кр. боссах
	//
	public static string DLG_PREPARE_BOSS_BATTLE = "Подготовка боя";
	public static string DLG_PREPARE_BOSS_MESSAGE_TYPE1 = "Сражаться на карте Боссов можно будет через {0} минут {1} секунд";
	
	
	//
	// Подготовка к бою на Походе
	//
	public static string DLG_PREPARE_CRUSADE_BATTLE = "Подготовка к Походу";
	
	//
	// Диалог призыва героя
	//
	public static string DLG_CALL_HERO_HERO_HASNT_BOUGHT = "Герой не призван";
	public static string DLG_CALL_HERO_ALREADY_HAVE_THIS_HERO = "Этот герой у Вас уже есть";
	public static string DLG_CALL_HERO_ALREADY_HAVE_THIS_HERO2 = "Вы пока не можете призвать больше героев: {0}";
	
	public static string DLG_CALL_HERO_TITLE = "Покупка героя";
	
	public static string DLG_CALL_HERO_BUY_COST_LABEL = "Стоимость найма:";
	public static string DLG_CALL_HERO_SOUL_PART_TITLE = "Для найма воина необходимо:";
	public static string DLG_CALL_HERO_SOUL_PART_SOUL_TEXT = "Найти {0} душ\n{1}\nнайдено {2} душ";
	public static string DLG_CALL_HERO_SKILL_LABEL = "Заклинания:";
	public static string DLG_CALL_HERO_SOUL_PART_BUTTON_FIND = "где искать:";
	
	//
	// Диалог Invictus Armor
	//
	public static string DLG_INVICTUS_ARMOR_TITLE = "Доспехи Invictus";
	public static string DLG_INVICTUS_ARMOR_TITLE_PARTS = "Доспехи {0}/{1}";
	
	public static string DLG_INVICTUS_ARMOR_DESCR = "Доспехи Invictus собираются из частей, которые Вы можете найти в миссиях.\n" +
		"Всё найденные части может надеть только избранный. Для этого нужна тёмная энергия, " +
		"которая добывается в сражениях в миссиях. Тёмной энергии хватает на 1 бой с Доспехами." +
		" После боя они автоматически снимаются, и нужно снова добыть нужное количество " +
		"тёмной энергии, чтобы их надеть.";

	public static string DLG_INVICTUS_ARMOR_HELMET = "Шлем";
	public static string DLG_INVICTUS_ARMOR_BIB = "Нагрудник";

	public static string DLG_INVICTUS_ARMOR_R_SHOULDERPLATE = "Правый наплечник";
	public static string DLG_INVICTUS_ARMOR_L_SHOULDERPLATE = "Левый наплечник";

	public static string DLG_INVICTUS_ARMOR_R_BRACELET = "Правый браслет";
	public static string DLG_INVICTUS_ARMOR_L_BRACELET = "Левый браслет";

	public static string DLG_INVICTUS_ARMOR_R_GLOVE = "Правая перчатка";
	public static string DLG_INVICTUS_ARMOR_L_GLOVE = "Левая перчатка";

	public static string DLG_INVICTUS_ARMOR_BELT = "Пояс";

	public static string DLG_INVICTUS_ARMOR_R_FOOT = "Правый набедренник";
	public static string DLG_INVICTUS_ARMOR_L_FOOT = "Левый набедренник";

	public static string DLG_INVICTUS_ARMOR_R_KNEE_PAD = "Правый наколенник";
	public static string DLG_INVICTUS_ARMOR_L_KNEE_PAD = "Левый наколенник";

	public static string DLG_INVICTUS_ARMOR_R_BOOT = "Правый сапог";
	public static string DLG_INVICTUS_ARMOR_L_BOOT = "Левый сапог";
	
	//
	// Улучшение предмета
	//
	public static string DLG_IMPROVE_USER_ITEM_NAME = "Улучшение предмета";
	public static string DLG_IMPROVE_USER_ITEM_NEED_LEVEL = "Требуемый уровень героя:";
	public static string DLG_IMPROVE_USER_ITEM_IMPROVE = "Улучшить";
	public static string DLG_IMPROVE_USER_IMPROVING = "Улучшение";
	public static string DLG_IMPROVE_USER_ITEM_NOT_QUICKLY_IMP_UI = "Не так быстро улучшайте предмет.";
	public static string DLG_IMPROVE_USER_ITEM_YOU_LEVEL_LIMIT = "Достигнут максимальный уровень";
	
	
	public static string DLG_IMPROVE_WEAR_BTN_IMPROVE = "Улучшить";
	public static string DLG_IMPROVE_WEAR_BTN_TO_CHEST = "В сундук";
	public static string DLG_IMPROVE_WEAR_BTN_TO_UNIT = "На героя";
	
	public static string DLG_IMPROVE_WEAR_BTN_IMPROVE_TOOLTIP = "Некоторые магические предметы улучшать нельзя.";
	
	//
	// Магические иконки
	//
	public static string MAGIC_ICON_MULTIPLE_TOOLTIP = "Массовый.";
	public static string MAGIC_ICON_CAN_BE_USED_ONIMMUNE_TOOLTIP = "Игнорирует имунитет к магии.";
	public static string MAGIC_ICON_MAKE_ONLY_PHYSIC_DAMMAGE_TOOLTIP = "Наносит физический урон.";
	
	//
	// Сундуки призы
	// 
	
	public static string DLG_BOSS_PRIZE_DESCR = "Победите босса несколько раз подряд - и получите награду:";
	public static string DLG_BOSS_PRIZE_DESCR1 = "{0} раза - {1} кристалла и {2} золота";
	public static string DLG_BOSS_PRIZE_DESCR2 = "{0} раз  - {1} кристаллов и {2} золота";
	
	public static string DLG_BOSS_PRIZE_TITLE = "Победа над боссом!";
	public static string DLG_BOSS_PRIZE_YOU_HAVE_NUM_WINS = "У Вас {0} {1} над боссами подряд.";
	public static string DLG_BOSS_PRIZE_GET_AWARD = "Получить награду {0} {1}";
	
	public static string DLG_BOSS_PRIZE_YOU_HAVE_GOT_AWARD = "Вы уже получали награду за боссов\nза последние {0}.";
	public static string DLG_BOSS_PRIZE_COUNTER_WILL_BE_RESETED = "Если Вы возьмете награду, то счетчик побед обнулится.\n(Получать награды за боссов можно раз в {0}).";
	public static string DLG_BOSS_PRIZE_FIGHT_WITH_BOSS_AGAIN = "Сражаться с боссами дальше";
	public static string DLG_BOSS_PRIZE_NO_FIGHT_WITH_BOSS_AGAIN = "Нет, сражаться с боссами дальше";
	public static string DLG_BOSS_PRIZE_TO_GET_PRIZE = "Чтобы получить приз, нужно победить\nбоссов ровно 3, 6, 9, 12, 15 или 18 раз.";
	public static string DLG_BOSS_PRIZE_GET_PRIZE = "Получить награду";
	
	public static string DLG_BOSS_PRIZE_N_GOLD = "+{0} кристаллов";
	
	public static string DLG_BOSS_RULES_TITLE = "Правила карты Боссов!";
	public static string DLG_BOSS_RULES_DELAY = "Если Вы взяли награду, то возвращаетесь к 1-й миссии на карте Боссов, и на ней нельзя сражаться {0}.";
	
	//
	// Поход пройден
	//
	public static string DLG_CRUSADE_END_СOMP_DESCR = "Поздравляем!\nПоход пройден";
	public static string DLG_CRUSADE_END_DEFE_DESCR = "Ваш отряд разбит!";
	public static string DLG_CRUSADE_END_TITLE = "Поход завершен!";
	public static string DLG_CRUSADE_END_TIME_TO_NEXT = "До следующего похода:  {0}";
	public static string DLG_CRUSADE_END_NEW = "Можно начать Новый Поход";
	
	//
	// Вас уже победили на Арене
	//
	public static string DLG_WON_YOU_LIST_DEFEATS_IN_DUEL = "Вас успели победить";
	
	//
	// Сундуки призы
	// 
	public static string DLG_CHEST_PRIZE_TITLE = "Сундуки";
	public static string DLG_CHEST_PRIZE_GOLD_CHEST = "Золотой";
	public static string DLG_CHEST_PRIZE_CRYSTAL_CHEST = "Кристальный";
	public static string DLG_CHEST_PRIZE_STONES_CHEST = "Самоцветный";
	public static string DLG_CHEST_PRIZE_BUY_MORE = "Купить еще {0}";
	public static string DLG_CHEST_PRIZE_BUY = "Купить {0}";
	public static string DLG_CHEST_PRIZE_GET_ONE = "Получить {0}";
	public static string DLG_CHEST_PRIZE_FREE = "Бесплатно";
	public static string DLG_CHEST_PRIZE_TIMER = "Бесплатно через: {0}";
	public static string DLG_CHEST_PRIZE_FREE_CHANCES_RAN_OUT = "Бесплатно в {0}";
	public static string DLG_CHEST_PRIZE_GOLD_FREE_CHANCES = "Открыто бесплатных: {0}/{1}";
	public static string DLG_CHEST_PRIZE_PAID_CHANCES = "Открыто платных: {0}/{1}";
	public static string DLG_CHEST_PRIZE_FREE_CHANCE = "Бесплатный";
	public static string DLG_CHEST_PRIZE_CRYSTALS_BOUGHT = "Куплено {0}/{1}";
	
	public static string DLG_CHEST_PRIZE_GEM_LEVEL = "Недостаточный уровень для открытия самоцветного сундука.\nНужен {0} уровень";
	
    public static string DLG_CHEST_PRIZE_ORDER_GOLD_CHEST = "Золотой cундук";
    public static string DLG_CHEST_PRIZE_ORDER_CRYSTAL_CHEST = "Кристальный cундук";
    public static string DLG_CHEST_PRIZE_ORDER_STONES_CHEST = "Самоцветный cундук";
    public static string DLG_CHEST_PRIZE_ORDER_OPEN = "Открыто платных: {0}/{1}";
		
	//
	// Выбор ника
	//
	public static string DLG_ENTER_NICKNAME_TITLE = "Обучение окончено";
	public static string DLG_ENTER_NICKNAME_TITLE2 = "Имя игрока";
	public static string DLG_ENTER_NICKNAME_LABEL = "Введите новый никнейм";
	public static string DLG_ENTER_NICKNAME_NAME_PRICE = "Стоимость смены никнейма";
	public static string DLG_ENTER_NICKNAME_WRONG_NAME = "Некорректное имя пользователя.";
	public static string DLG_ENTER_NICKNAME_BTN_ACCEPT = "Применить";
    public static string DLG_ENTER_NICKNAME_ERROR_TOO_SHORT = "Минимальная длинна имени {0} символа";
    public static string DLG_ENTER_NICKNAME_ERROR_TOO_LONG = "Максимальная длинна имени {0} символа";
    public static string DLG_ENTER_NICKNAME_ERROR_HAS_INCORRECT_CHAR = "В имени есть запрещенный символ {0}";
    public static string DLG_ENTER_NICKNAME_ERROR_IS_ALREADY_TAKEN = "Имя {0} уже занято";
    public static string DLG_ENTER_NICKNAME_ERROR_IS_NO_HAVE_MONEY = "Недостаточно кристаллов! Нужно {0}";
    public static string DLG_ENTER_NICKNAME_ERROR_IS_DEFAULT_NICK = "Нельзя выбрать стандартное имя";
    public static string DLG_ENTER_NICKNAME_ERROR_PLAYER_NAME_NOT_DEFAULT = "Если Ваш ник не {0}, дальнейшая смена ника платная";
    

	//
	// Диалог крафта
	//
	public static string DLG_CRAFT_CONDITIONS = "Условия";
	public static string DLG_CRAFT_NOT_REQ_ITEMS = "Нет всех необходимых компонентов";
	public static string DLG_CRAFT_NOT_REQ_CLASS = "Предмет может быть куплен только героем класса '{0}'";
	
	//
	// Работа завершена в мастерской
	//
	public static string DLG_NEW_STONES_TITLE = "Работа завершена";
	public static string DLG_NEW_STONES_UPPER_TEXT = "Самоцветы изготовлены!";
	public static string DLG_NEW_STONES_DOWN_TEXT = "Вы можете забрать их в Мастерской";
	public static string DLG_NEW_STONES_BTN_GO_TO_WORK_SHOP = "Перейти в Мастерскую";

	public static string DLG_NEED_STONES_UPPER_TEXT = "У Вас {0} из {1} самоцветов, необходимых для улучшения предмета";
	public static string DLG_NEED_STONES_BTN_GO_TO_WORK_SHOP = "Перейти в Мастерскую";
	
	
	//
	// Диалог выбора зелья и героя
	//
	public static string DLG_NEED_STONES_DOWN_TEXT = "Самоцветы можно изготовить в мастерской";
	
	public static string DLG_USE_POTIONS_TITLE = "Выберите воина";
	
	//
	// Покупка энергии
	//
	public static string DLG_BUY_ENERGY_TITLE = "Восстановление энергии ВСЕМ героям";
	public static string DLG_BUY_ENERGY_PRICE = "За {0} кристаллов";
	public static string DLG_BUY_ENERGY_ENERGY = "восстановится:\n{0} энергии";
	public static string DLG_BUY_ENERGY_ENOUGH = "У ваших героев достаточно энергии для боя.";
	public static string DLG_BUY_ENERGY_TIMES = "Восстановлено сегодня: {0}/{1}";
	public static string DLG_BUY_ENERGY_ADDED = "(+{0} на";

	//
	//	Купить очки заклинаний
	//
	public static string DLG_BUY_SKILL_POINTS_TITLE = "Покупка очков заклинаний";
	public static string DLG_BUY_SKILL_POINTS_COUNT = "получите:\n{0} очков заклинаний";
	public static string DLG_BUY_SKILL_POINTS_ADDED = "Куплено сегодня: {0}/{1}";
	public static string DLG_BUY_SKILL_POINTS_ENOUGH = "У Ваc достаточно очков заклинаний.";
	
	//
	// VIP информация
	//
	public static string DLG_VIP_INFO_SHOW = "посмотреть";
	public static string DLG_VIP_INFO_PLAY_OPPORTUNITIES = "Играйте с новыми возможностями";
	public static string DLG_VIP_INFO_NEED_POITS = "нужно {0} очков для {1}";
	public static string DLG_VIP_INFO_OPPORTUNITIES = "Возможности {0}";
	
	//
	// Покупка золота за кристаллы
	// 
	public static string DLG_ALCHEMY_TURNS = "Превращений сегодня: {0}/{1}";
	
	//
	// Карта Походов и перезапуск
	// 
	public static string PANEL_CRUSADE_RESTART = "Начать заново";
	public static string PANEL_CRUSADE_BTN_RULES = "Правила карты Походов";

    // Перезапуск Похода
    public static string DLG_STAR_NEW_CRUSADE_TITLE = "Перезапуск Похода";
    public static string DLG_STAR_NEW_CRUSADE_TIMES = "Перезапусков сегодня: {0}/{1}";
    public static string DLG_STAR_NEW_CRUSADE_SURE = "Вы действительно хотите начать заново Поход?";
    public static string DLG_STAR_NEW_CRUSADE_TOOLTIP = "У Вас есть больше {0} героев - достаточно, чтобы сражаться в Походе.";
	
	//
	// Подписки
	//
	public static string DLG_SUBSCRIPTION_TITLE = "Горящие подписки";
	public static string DLG_SUBSCRIPTION_ITEM_DESCR = "{0} кристаллов ежедневно в течении {1} дней";
	public static string DLG_SUBSCRIPTION_ITEM_DESCR_1 = "{0} кристаллов ежедневно\n{1} дней";
	public static string DLG_SUBSCRIPTION_ITEM_ACTIVE = "Активна";
	
	//
	// store
	//
	public static string DLG_BUY_CRYSTAL_TITLE = "Базовые предложения";
	
	public static string DLG_BUY_CRYSTAL_BASIC_2_NAME = "Пригоршня кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_3_NAME = "Кошель кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_4_NAME = "Казан кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_5_NAME = "Бочка кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_6_NAME = "Гора кристаллов";
	
	public static string DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_2_NAME = "Пригоршня кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_3_NAME = "Кошель кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_4_NAME = "Казан кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_5_NAME = "Бочка кристаллов";
	public static string DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_6_NAME = "Гора кристаллов";
	
	public static string DLG_BUY_CRYSTAL_DISPOSIBLE_1_NAME = "Набор воина";
	public static string DLG_BUY_CRYSTAL_DISPOSIBLE_2_NAME = "Набор героя";
	public static string DLG_BUY_CRYSTAL_DISPOSIBLE_3_NAME = "Набор полководца";
	
	public static string DLG_BUY_CRYSTAL_HOT_CHEAP_1_NAME = "Геройская шкатулка";
	public static string DLG_BUY_CRYSTAL_HOT_CHEAP_2_NAME = "Геройская коробка";
	public static string DLG_BUY_CRYSTAL_HOT_CHEAP_3_NAME = "Геройский ящик";
	public static string DLG_BUY_CRYSTAL_HOT_CHEAP_4_NAME = "Геройский сундук";
	
	public static string DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_1_NAME = "Легендарная шкатулка";
	public static string DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_2_NAME = "Легендарная коробка";
	public static string DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_3_NAME = "Легендарный ящик";
	public static string DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_4_NAME = "Легендарный сундук";
		
	public static string DLG_SUBSCRIPTION_ITEM_0_TITLE = "Базовая подписка";
	public static string DLG_SUBSCRIPTION_ITEM_1_TITLE = "Баронская подписка";
	public static string DLG_SUBSCRIPTION_ITEM_2_TITLE = "Графская подписка";
	public static string DLG_SUBSCRIPTION_ITEM_3_TITLE = "Герцогская подписка";
	public static string DLG_SUBSCRIPTION_ITEM_4_TITLE = "Королевская подписка";
	
	public static string DLG_LIMITED_ITEM_1_TITLE = "Стартер пак";


	public static string DLG_BUY_CRYSTAL_CONFIRM_BONUS_CRYSTALS = "+{0} (первая покупка)";
	public static string DLG_BUY_CRYSTAL_CONFIRM_VIP_CRYSTALS = "+{0} ({1})";
	public static string DLG_BUY_CRYSTAL_CONFIRM_VIP_POINTS = "+{0} очков {1}";
	public static string DLG_BUY_CRYSTAL_CONFIRM_STONES = "{0} самоцветов каждого вида";
	public static string DLG_BUY_CRYSTAL_CONFIRM_NEW_VIP = "Вы получите {0}";
	public static string DLG_BUY_CRYSTAL_CONFIRM_HAVE_NEW_VIP = "Вы получили {0}";
	
	public static string DLG_BUY_SUBSCRIPTION_CONFIRM_PERDAY_CRYSTALS = "{0} ежедневно";
	public static string DLG_BUY_SUBSCRIPTION_CONFIRM_RANGE = "в течении {0} дней";
	public static string DLG_BUY_SUBSCRIPTION_FIRST_DAY = "{0} в первый день";
	public static string DLG_BUY_SUBSCRIPTION_CONFIRM_TIMELEFT = "Подписка уже куплена. Осталось: {0}";
	public static string DLG_BUY_SUBSCRIPTION_CONFIRM_TICKET = "{0} в первый день, {1} ежедневно в остальные";
	
	public static string DLG_BUY_HOT_OFFERS_CHEAP = "Геройские предложения";
	public static string DLG_BUY_HOT_OFFERS_EXPENSIVE = "Легендарные предложения";
	
	public static string DLG_BUY_HOT_OFFERS_STONES = "{0} самоцветов";
	public static string DLG_BUY_HOT_OFFERS_SOULS = "{0} душ {1}";
	public static string DLG_BUY_HOT_OFFERS_HEROES = "герой {0}";
	
	
	public static string DLG_BUY_DISPOSABLE_OFFERS_TITLE = "Воинские наборы";
	
	public static string DLG_BUY_DISPOSABLE_OFFERS_CONFIRM = "Вы уже купили этот Воинский набор";
	public static string DLG_BUY_HOT_OFFERS__CONFIRM = "Вы уже купили это Горящее предложение";
	
	public static string DLG_PURCHASE_COMPLETE = "Вы приобрели '{0}'!";
	public static string DLG_PURCHASE_COMPLETE_HOT_OFFER = "Горящее предложение";
	public static string DLG_PURCHASE_COMPLETE_DISPOSABLE_OFFER = "Воинский набор";
	
	
	//
	// смена VIP уровня
	//
	public static string DLG_VIP_LEVEL_CHANGED_SUBTITLE = "Поздравляем! У Вас новый уровень VIP";
	public static string DLG_VIP_LEVEL_CHANGED_ADV_TITLE = "Привилегии:";
	
	//
	// Показывает, если враг сдался
	//
	public static string DLG_ENEMY_SURRUNDED = "Противник {0} сдался";
	
	//
	// Необходим для создания следующих предметов
	//
	public static string DLG_REQITEM_FOR_CRAFTITEMS_SUBTITLE = "Необходим для создания следующих предметов:";
	
	
	//
	// Диалог ежедневного бонуса
	//
	public static string DLG_SUBSCRIPTIONS_DAILY_BONUS_TITLE = "Кристаллы за подписку";
	public static string DLG_SUBSCRIPTIONS_DAILY_BONUS_MISS_DAYS = "За {0} Вы получили:";
	
	//
	// Выход из игры
	//
	public static string DLG_EXIT_FROM_GAME_TITLE = "Выход из игры";
	public static string DLG_EXIT_FROM_GAME_SUBTITLE = "Вы действительно хотите закрыть игру?";
	public static string DLG_EXIT_FROM_GAME_BTN_OK = "Выйти";
	public static string DLG_EXIT_FROM_GAME_BTN_CANCEL = "Играть дальше";
	
	//
	// Покупка рейтинга на арене
	//
	public static string DLG_BUY_ARENA_1X1_RATE_TITLE = "Покупка рейтинга";
	public static string DLG_BUY_ARENA_1X1_RATE_SUBTITLE = "Вы достигли минимума рейтинга.\nСтоимость сражения на рейтинг: {0} кристаллов";
	
	//
	// Помощь
	//
	public static string DLG_HELP_MAIN_TITLE = "Помощь";
	public static string DLG_HELP_ITEMS_TITLE = "Помощь ({0})";
	
	//
	// Тултипы магии в бою
	//
	public static string DLG_TOOLTIP_BATTLE_MAGIC_COOLDOWN = "Доступно через {0} {1} героя";
	public static string DLG_TOOLTIP_BATTLE_MAGIC_NO_MANA = "Недостаточно {0} маны";
	public static string DLG_TOOLTIP_BATTLE_NOT_USE_MAGIC = "Нельзя использовать магию {0} {1}";
	
	//
	// Правила карты Походов
	//
	public static string DLG_CRUSADE_RULES_TITLE = "Правила карты Походов";
	public static string DLG_CRUSADE_RULES_SUBTITLE =

		"При сражении на карте Похода, у героев от миссии к миссии сохраняются: " +
		"здоровье, мана и кулдауны скилов. Если герой погиб на карте Похода, то в " +
		"следующих миссиях карты Похода он сегодня сражаться не сможет.\n\n" +
		"Сражаться на карте Похода можно до тех пор, пока есть живые герои. " +
		"Каждые сутки все герои восстанавливаются - и можно сражаться снова.\n\n" +
		"Если у Вас определённый уровень VIP, то Вы можете проходить карту Похода " +
		"более одного раза в день.";
	
	//
	// Диалог выбора сервера
	//
	public static string DLG_CHOOSE_SERVER_TITLE = "Выбор сервера";
	public static string DLG_CHOOSE_SERVER_NAME = "Сервер";
	public static string DLG_CHOOSE_SERVER_REGION = "Регион";
	public static string DLG_CHOOSE_SERVER_PING = "Пинг";
	public static string DLG_CHOOSE_SERVER_LEVEL = "Уровень";
	public static string DLG_CHOOSE_SERVER_BTN_NAME = "Выбрать сервер";
	public static string DLG_CHOOSE_SERVER_BTN_NAME2 = "Обновить список серверов";
	public static string DLG_CHOOSE_SERVER_BTN_NAME3 = "Покинуть тестовый сервер";
	public static string DLG_CHOOSE_SERVER_FIND = "Получение списка серверов...";
	
	
	public static string DLG_CHOOSE_SERVER_TYPE_NOTWORK = "Технические работы";
	public static string DLG_CHOOSE_SERVER_TYPE_RECOMMENDED = "Рекомендуемый";
	public static string DLG_CHOOSE_SERVER_TYPE_FULL = "Переполнен";
	public static string DLG_CHOOSE_SERVER_TYPE_OVERPOPULATED = "Онлайн переполнение";
		
	public static string DLG_CHOOSE_SERVER_TYPE_BTN_OK_DOWN = "Выберите сервер, на который желаете перейти.";
	
	//
	// Диалог выбора режимы тестирования
	//
	public static string DLG_CHOOSE_MODE_TITLE = "Режимы тестирования";
	public static string DLG_CHOOSE_MODE_SUBTITLE =
		"BetaZero - так будет выглядеть эта версия у игроков BetaZero\n" +
		"Production - так у игроков других серверов";
	
	//
	// Диалог Ежедневных квестов
	//
	public static string DLG_DAILY_QUEST_TITLE = "Эту награду Вы можете сегодня получить, " +
		"если выполните несколько заданий и наберёте за них {0} очков:";
	
	public static string DLG_DAILY_QUEST_AWARD = "Награды:";
	public static string DLG_DAILY_QUEST_MADEUP = "Набрано:";
	
	public static string DLG_DAILY_QUEST_HEAD_TITLE = "Задание";
	public static string DLG_DAILY_QUEST_HEAD_POINTS = "Очки";
	public static string DLG_DAILY_QUEST_HEAD_PROGRESS = "Прогресс";
	
	//
	// Призовой сундук
	//
	public static string DLG_PRIZE_CALENDAR_BTN_NAME_TAKE = "Взять награду";
	public static string DLG_PRIZE_CALENDAR_BTN_NAME_CLOSE = "Закрыть";
	public static string DLG_PRIZE_CALENDAR_TIP = "Получайте награды каждый день";
	
	public static string DLG_PRIZE_CALENDAR_BONUS_FOR_VIP = "VIP {0}: x2";
	
	//
	// Ограниченное специальное предложение
	//
	public static string DLG_CONFIRM_LIMITED_OFFER_SUBTITLE = "Не упустите возможность отпраздновать знаменательное событие!";
	
	//
	// Сообщения от что-то там важного
	//
	public static string DLG_POST_SUBTITLE = "Сообщений пока нет";
	
	//
	// Передать предмет
	//
	public static string DLG_CHANGE_OWNER_SUB = "Выберите воина, которому передать этот предмет";
	public static string DLG_CHANGE_OWNER_NO_BRIGADE = "Нет таких героев в отряде";
	public static string DLG_CHANGE_OWNER_NO_ZAPAS = "Нет таких героев в запасе";
	public static string DLG_CHANGE_OWNER_TICKET_COST = "билетов передачи предметов:";
	public static string DLG_CHANGE_OWNER_CLASS = "класс героя:";
	public static string DLG_CHANGE_OWNER_NO_TICKET = "Недостаточно 'билетов передачи предметов'.";
	public static string DLG_CHANGE_OWNER_NO_HERO = "Герой для передачи предмета не выбран.";
	public static string DLG_CHANGE_OWNER_BTN1 = "Передать";
	public static string DLG_CHANGE_OWNER_BTN2 = "Передать и перейти";
	public static string DLG_CHANGE_OWNER_TIP_NO_LEVEL = "Недостаточный уровень героя, чтобы взять этот предмет.";
	public static string DLG_CHANGE_OWNER_TIP_HAS_MAGIC = "У героя уже есть такой же магический предмет.";
	
	//
	// Чат
	//
	
	public static string DLG_CHAT_NOT_ENOUGH_LEVEL = "Нужен {0} уровень, чтобы отправлять сообщения.";
	public static string DLG_CHAT_EMPTY_MESSAGE = "Введите сообщение здесь";
	
	public static string DLG_CHAT_BTN_PROFILE = "Профиль";
	public static string DLG_CHAT_BTN_PRIVATE = "Личное сообщение";
	public static string DLG_CHAT_BTN_ANSWER = "Ответить";
	public static string DLG_CHAT_BTN_ANSWER_ALL = "Ответить всем";
	
	public static string DLG_CHAT_GLOBAL_CHANNEL = "Глобальный";
	public static string DLG_CHAT_PRIVATE_CHANNEL = "Приватные";
	public static string DLG_CHAT_SUPPORT_CHANNEL = "Тех.Поддержка";
		
	//
	// BetaZero - switch servers
	//
	public static string DLG_SWITCH_TESTERS_SERVER_TITLE = "Переход на тестовый сервер";
	public static string DLG_SWITCH_TESTERS_SERVER_SUBTITLE =
		"Внимание! Все Ваши данные могут быть обнулены на тестовом сервере! " +
		"Если Вы не тестер, то нажмите Отмена!";
	
	public static string DLG_CONFIRM_TO_CHOOSE_SERVER_TITLE = "Вы уверены?";
	public static string DLG_CONFIRM_TO_CHOOSE_SERVER_SUBTITLE = "Сервер переполнен.\nВозможно, на этом сервере игра будет работать с задержками.\n\nВы точно желаете войти в него?";
	
	public static string DLG_CONFIRM_TO_CHOOSE_SERVER_TITLE2 = "Вход на другой сервер";
	public static string DLG_CONFIRM_TO_CHOOSE_SERVER_SUBTITLE2 = "На новом сервере Вы начнёте игру сначала.\n(А на этом сервере весь Ваш прогресс сохранится, и Вы позже сможете к нему вернуться).\n\nВы точно хотите войти на другой сервер?";
	
	public static string DLG_CANT_SEND_THIS_MESSAGE = "Не удается отправить сообщение.";
	
	//
	// Диалог "Вам нравится игра?"
	//
	public static string DLG_EVALUATE_GAME_TITLE = "Вам нравится игра?";
	public static string DLG_EVALUATE_GAME_SUBTITLE =
		"Желаете поставить оценку 5 звёзд?\n" +
		"\n" +
		"Пожалуйста, оцените игру в {0}. Ваше мнение крайне важно для нас.\n" +
		"\n" +
		"Спасибо!";

}
