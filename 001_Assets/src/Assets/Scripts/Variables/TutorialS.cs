public struct TutorialS
{
	// Story at the start
	public static string TT_STORY_0 = "Сотни лет Королевство жило в мире, охраняемое древними героями.";
	public static string TT_STORY_1 = "Но Демон вырвался из подземного плена и поднял армию тьмы.";
	public static string TT_STORY_2 = "Тролли, нежить и чудовища хлынули на наши земли, сжигая всё на своём пути.";
	public static string TT_STORY_3 = "Последняя надежда Королевства - Воевода и его отряд героев.";

	// First battle
	public static string TUTORIAL_TASK_ZEUS_TALK = "Воевода! Армия тьмы уже у ворот. Я задержу их молниями, но тебе нужен отряд!";
	public static string TUTORIAL_TASK_WARMASTER_TALK_1 = "Спасибо, Зевс! Кто ведёт этих тварей?";
	public static string TUTORIAL_TASK_PUGNA_TALK_2 = "Я, Пугна! Ваш город станет моим, а вы - моими слугами!";
	public static string TUTORIAL_TASK_WARMASTER_TALK_3 = "Не бывать этому! Герои, к оружию!";
	public static string TUTORIAL_TASK_PUGNA_TALK_3 = "Ха! Посмотрим, что вы умеете!";
	public static string TUTORIAL_TASK_WARMASTER_TALK_4 = "Держать строй! Бейте по одному врагу, пока он не падёт!";
	public static string TUTORIAL_TASK_PUGNA_TALK_4 = "Проклятье! Это ещё не конец, Воевода!";
	public static string TUTORIAL_TASK_WARMASTER_TALK_5 = "Он отступил, но вернётся с новой армией.";
	public static string TUTORIAL_TASK_WARMASTER_TALK_6 = "Нам нужно больше героев. Лина, ты с нами?";
	public static string TUTORIAL_TASK_GIRL_TALK_1 = "Конечно! Мой огонь сожжёт любую нечисть.";
	public static string TUTORIAL_TASK_WARMASTER_TALK_6_1 = "Отлично. Встань в задний ряд - оттуда твоя магия бьёт точнее.";
	public static string TUTORIAL_TASK_GIRL_TALK_1_1 = "Как скажешь, Воевода. Я готова!";
	public static string TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_1 = "Я тоже пойду с вами. Мои клинки пьют силу врагов.";
	public static string TUTORIAL_TASK_SKELETON_TALK_1 = "Кости трещат, но держат... Скелет к вашим услугам!";
	public static string TUTORIAL_TASK_WARMASTER_TALK_7 = "Впереди гоблины. Вперёд, в первую миссию!";
	public static string TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_2 = "Используй заклинания героев - они сильнее обычных ударов.";
	public static string TUTORIAL_TASK_WARMASTER_TALK_8 = "Хороший совет. В бой!";
	public static string TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_3 = "Враги становятся сильнее. Не забывай про ману героев.";
	public static string TUTORIAL_TASK_WARMASTER_TALK_9 = "Следующая миссия ждёт. Покажем им нашу силу!";
	public static string TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_4 = "Сначала бей тех, кто опаснее всего, - магов и стрелков.";
	public static string TUTORIAL_TASK_WARMASTER_TALK_10 = "Так и сделаем. За Королевство!";
	public static string TUTORIAL_TASK_GIRL_TALK_2 = "Смотри, мы нашли амулет! Вставь его герою, и он станет сильнее.";
	public static string TUTORIAL_TASK_WARMASTER_TALK_11 = "Теперь мы готовы идти дальше. Вперёд, к миссии 5!";
	public static string TUTORIAL_TASK_LIFESTEALER_GIRL_TALK_6 = "Дальше ты справишься сам, Воевода. Проходи миссии и собирай награды!";

	// Lina explains the game
	public static string TUTORIAL_TASK_GIRL_TALK_3 = "С хорошим оружием герои бьют сильнее. Купим Воеводе топор!";
	public static string TUTORIAL_TASK_GIRL_TALK_4 = "У тебя есть очки заклинаний. Улучши заклинание Воеводы!";
	public static string TUTORIAL_TASK_GIRL_TALK_5 = "Кольцо удачи - магический предмет. Отдай его герою, и он сможет использовать его в бою.";
	public static string TUTORIAL_TASK_GIRL_TALK_6 = "Вставь герою новый амулет - так он станет ещё сильнее!";
	public static string TUTORIAL_TASK_GIRL_TALK_WORKSHOP = "В мастерской изготавливают самоцветы. Закажи свой первый самоцвет!";
	public static string TUTORIAL_TASK_GIRL_TALK_INC_ITEM_LVL = "Самоцветы нужны для улучшения предметов. Улучши предмет героя!";
	public static string TUTORIAL_TASK_GIRL_TALK_ARENA_1X1 = "На Арене проходят Поединки с другими игроками. Испытай свои силы!";
	public static string TUTORIAL_TASK_GIRL_TALK_COMPLEX_ITEM = "Из нескольких предметов можно собрать составной. Собери тяжёлый щит!";
	public static string TUTORIAL_TASK_GIRL_TALK_ARENA_OFFLINE = "В Турнире ты сражаешься с отрядами других игроков и поднимаешься в рейтинге.";
	public static string TUTORIAL_TASK_GIRL_TALK_BOSSES = "На карте Боссов живут самые сильные враги. За победу дают кристаллы!";
	public static string TUTORIAL_TASK_GIRL_TALK_CRUSADE = "В Походе герои сражаются без отдыха: здоровье и мана сохраняются от миссии к миссии.";

	// Splashes
	public static string TUTORIAL_SPLASH_0 = "Армия тьмы наступает!";
	public static string TUTORIAL_SPLASH_1 = "К бою!";
	public static string TUTORIAL_SPLASH_2 = "Амулеты";
	public static string TUTORIAL_SPLASH_3 = "Предметы";
	public static string TUTORIAL_SPLASH_4 = "Заклинания";
	public static string TUTORIAL_SPLASH_5 = "Магические предметы";
	public static string TUTORIAL_SPLASH_BRIGADE = "Казармы";
	public static string TUTORIAL_SPLASH_MISSION_1 = "Миссия 1";
	public static string TUTORIAL_SPLASH_MISSION_NN = "Миссия {0}";
	public static string TUTORIAL_SPLASH_SKELETON = "Новый герой: Скелет!";
	public static string TUTORIAL_SPLASH_WORKSHOP = "Мастерская";
	public static string TUTORIAL_SPLASH_INC_ITEM_LVL = "Улучшение предметов";
	public static string TUTORIAL_SPLASH_ARENA_1X1 = "Поединки";
	public static string TUTORIAL_SPLASH_COMPLEX_ITEM = "Составные предметы";
	public static string TUTORIAL_SPLASH_PRIZE_CHEST = "Сундуки с наградами";
	public static string TUTORIAL_SPLASH_NEW_HEROES = "Новые герои";
	public static string TUTORIAL_SPLASH_ARENA_OFFLINE = "Турнир";
	public static string TUTORIAL_SPLASH_BOSSES = "Боссы";
	public static string TUTORIAL_SPLASH_CRUSADE = "Походы";
	public static string TUTORIAL_TASK_LINA_USE_SKILL_1 = "Используйте заклинание Лины!";
	public static string TUTORIAL_TASK_LINA_FIGHT_1 = "Атакуйте врага!";
	public static string TUTORIAL_TASK_SHOW_MAIN_CITY = "Ваш город";
	public static string TUTORIAL_TASK_ENTER_BATTLE = "В бой!";
	public static string TUTORIAL_TASK_END = "Обучение завершено!";

	// Finger hints
	public static string TUTORIAL_TASK_FIGHT_ENEMY = "Нажмите на врага, чтобы атаковать";
	public static string TUTORIAL_TASK_USE_SKILL = "Нажмите на заклинание, а затем на цель";
	public static string TUTORIAL_TASK_USE_MAGIC_ITEM = "Используйте магический предмет";
	public static string TUTORIAL_CALL_HERO = "Призовите героя";
	public static string TUTORIAL_CHANGE_TO_FAR = "Переставьте героя в задний ряд";
	public static string TUTORIAL_DRAG_HERO = "Перетащите героя в отряд";
	public static string TUTORIAL_DROP_HERO = "Отпустите героя здесь";
	public static string TUTORIAL_ENTER_MISSIONS = "Откройте карту миссий";
	public static string TUTORIAL_GET_PRIZE = "Заберите награду";
	public static string TUTORIAL_HOLD = "Нажмите и удерживайте";
	public static string TUTORIAL_PUTON_RUNE = "Вставьте амулет";
	public static string TUTORIAL_SHOW_HERO_INFO = "Откройте сведения о герое";
	public static string TUTORIAL_SHOW_NEXT_HERO = "Следующий герой";
	public static string TUTORIAL_SHOW_RUNE_INFO = "Посмотрите, что даёт амулет";
	public static string TUTORIAL_HOLD_MESSAGE = "Удерживайте палец, чтобы увидеть подсказку";
	public static string TUTORIAL_HELPER_TAP_TO_CONTINUE = "Нажмите, чтобы продолжить";

	// Battle helpers
	public static string HELPER_BATTLE_FAST_BATTLE = "Быстрый бой сразу покажет итог сражения. Попробуйте!";
	public static string HELPER_BATTLE_AUTO_BATTLE_0 = "Включите автобой - герои будут сражаться сами.";
	public static string HELPER_BATTLE_AUTO_BATTLE_1 = "Автобой можно выключить в любой момент.";
	public static string HELPER_BATTLE_SHOW_SKILL_INFO = "Нажмите на заклинание и удерживайте, чтобы узнать, что оно делает.";
	public static string HELPER_BATTLE_SHOW_AVA = "Нажмите на портрет врага, чтобы увидеть его характеристики.";
	public static string HELPER_BATTLE_SHOW_UNITS_ORDER = "Здесь показано, в каком порядке ходят герои.";
	public static string HELPER_FIGHT_PREV_MISSION = "Враги пока слишком сильны. Пройдите прошлые миссии и усильте героев!";

	// After a lost battle
	public static string AFTER_BATTLE_LOOSE_MAP_0_MISSION_6 = "Не сдавайся! Вставь героям амулеты и попробуй снова.";
	public static string AFTER_BATTLE_LOOSE_MAP_0_MISSION_8 = "Купи героям предметы в магазине - с ними победить проще.";
	public static string AFTER_BATTLE_LOOSE_MAP_0_MISSION_10 = "Улучши заклинания героев и используй их в бою чаще.";
	public static string AFTER_BATTLE_LOOSE_MAP_0_MISSION_11 = "Поставь сильных героев вперёд, а магов - назад.";
	public static string AFTER_BATTLE_LOOSE_MAP_0_MISSION_19 = "Улучши предметы героев самоцветами из мастерской.";
	public static string AFTER_BATTLE_LOOSE_MAP_2_MISSION_15 = "Призови новых героев и собери отряд посильнее.";
}
