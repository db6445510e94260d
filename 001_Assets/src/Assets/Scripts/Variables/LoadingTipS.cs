public struct LoadingTipS
{
	// Loading titles
	public static string TITLE_CONNECTING = "Соединение с сервером...";
	public static string TITLE_AUTHENTICATE = "Вход в игру...";
	public static string SUB_TITLE_AUTHENTICATE_NUMBER = "Попытка {0}";
	public static string TITLE_GET_ADVERTISING_ID = "Подготовка устройства... {0}";
	public static string TITLE_WAIT_FOR_SERVER = "Ожидание ответа сервера...";
	public static string TITLE_BAD_CONNECTION = "Плохое соединение с сервером";
	public static string TITLE_TOKEN_THREAD_WAIT = "Обработка данных...";
	public static string TITLE_WAIT = "Подождите...";
	public static string TITLE_RESOURCES = "Загрузка ресурсов";
	public static string TITLE_SCENERY = "Загрузка декораций";
	public static string TITLE_BRIGADE = "Загрузка отряда";
	public static string TITLE_HEROES = "Загрузка героев";
	public static string TITLE_PARTICLES = "Загрузка эффектов";
	public static string TITLE_MISSION_COMMON = "Загрузка карты миссий";
	public static string TITLE_MISSION = "Загрузка миссии";
	public static string TITLE_LOCATION = "Загрузка локации";
	public static string TITLE_BATTLE = "Загрузка боя";
	public static string TITLE_PREPARE_FOR_BATTLE = "Подготовка к бою...";
	public static string TITLE_ARENA = "Загрузка Арены";
	public static string TITLE_BOSS = "Загрузка карты Боссов";
	public static string TITLE_GUILDS = "Загрузка гильдий";
	public static string SUB_TITLE_DOWNLOAD = "Загружено {0} КБ из {1} КБ";
	public static string SUB_TITLE_PROCESSING = "Распаковка: {0}%";

	// Game advices
	public static string ADVICE_00 = "Улучшайте предметы героев в инвентаре - это делает их заметно сильнее.";
	public static string ADVICE_01 = "Вставляйте амулеты в ячейки героев, чтобы повысить их характеристики.";
	public static string ADVICE_02 = "Не забывайте улучшать заклинания героев.";
	public static string ADVICE_03 = "Порядок героев в отряде важен: сильных воинов ставьте вперёд, магов и стрелков - назад.";
	public static string ADVICE_04 = "Если миссия не получается, пройдите ещё раз предыдущие миссии и усильте героев.";
	public static string ADVICE_05 = "За три звезды в миссии Вы получаете больше наград.";
	public static string ADVICE_06 = "Рейд позволяет мгновенно пройти уже пройденную миссию.";
	public static string ADVICE_07 = "Энергия героев восстанавливается со временем.";
	public static string ADVICE_08 = "На Арене Вы сражаетесь с отрядами других игроков.";
	public static string ADVICE_09 = "Составьте сильный Защитный отряд - он защищает Вас на Арене, пока Вас нет в игре.";
	public static string ADVICE_10 = "На карте Боссов можно получить кристаллы.";
	public static string ADVICE_11 = "На карте Походов здоровье и мана героев сохраняются от миссии к миссии.";
	public static string ADVICE_12 = "Выполняйте ежедневные задания, чтобы получать дополнительные награды.";
	public static string ADVICE_13 = "Собирайте души героев, чтобы призвать новых героев.";
	public static string ADVICE_14 = "В мастерской можно изготавливать самоцветы.";
	public static string ADVICE_15 = "Самоцветы нужны, чтобы улучшать предметы.";
	public static string ADVICE_16 = "Собирайте части амулетов - из них получаются сильные амулеты.";
	public static string ADVICE_17 = "Сундуки с наградами открываются за ключи или кристаллы.";
	public static string ADVICE_18 = "Используйте магические предметы в бою - они могут переломить ход сражения.";
	public static string ADVICE_19 = "Маги наносят урон стихиями, а у некоторых врагов есть иммунитет к магии.";
	public static string ADVICE_20 = "Танки принимают удары на себя и защищают более слабых героев.";
	public static string ADVICE_21 = "Следите за инициативой: кто ходит первым, у того преимущество.";
	public static string ADVICE_22 = "Быстрый бой экономит время в лёгких миссиях.";
	public static string ADVICE_23 = "Автобой сам выбирает цели и заклинания для героев.";
	public static string ADVICE_24 = "Повышайте уровень VIP, чтобы получить больше возможностей.";
	public static string ADVICE_25 = "Чем выше уровень отряда, тем больше героев можно взять в бой.";
	public static string ADVICE_26 = "Ключи от новых карт можно найти в миссиях.";
	public static string ADVICE_27 = "Вступайте в гильдию и сражайтесь вместе с друзьями.";
	public static string ADVICE_28 = "В чате можно общаться с игроками со всего мира.";
	public static string ADVICE_29 = "Кристаллы можно получить за выполнение наград-заданий.";
	public static string ADVICE_30 = "Алхимия превращает кристаллы в золото.";
	public static string ADVICE_31 = "Каждый день заходите в игру, чтобы получить ежедневный приз.";
	public static string ADVICE_32 = "Вампиризм возвращает герою часть нанесённого урона в виде здоровья.";
	public static string ADVICE_33 = "Колючая броня возвращает часть урона тому, кто атакует героя.";
}
