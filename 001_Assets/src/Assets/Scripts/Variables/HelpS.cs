public struct HelpS
{
	// Chapters
	public static string CHAPTER_BATTLE = "Бой";
	public static string CHAPTER_HEROES = "Герои";
	public static string CHAPTER_RESOURCES = "Ресурсы";
	public static string CHAPTER_RUNES = "Амулеты";
	public static string CHAPTER_LOCATION = "Локации";
	public static string CHAPTER_SHOPITEMS = "Предметы";

	// ITEM_<chapter>_<item>_NAME, ITEM_<chapter>_<item>_<line>_DESCR

	// Battle
	public static string ITEM_1_0_NAME = "Ход боя";
	public static string ITEM_1_0_0_DESCR = "Герои ходят по очереди: первыми ходят те, у кого выше инициатива.";
	public static string ITEM_1_0_1_DESCR = "Бой выигрывает отряд, у которого остались живые герои.";
	public static string ITEM_1_1_NAME = "Заклинания";
	public static string ITEM_1_1_0_DESCR = "Заклинания тратят ману героя и после применения восстанавливаются несколько ходов.";
	public static string ITEM_1_1_1_DESCR = "Улучшайте заклинания за очки заклинаний, чтобы сделать их сильнее.";
	public static string ITEM_1_2_NAME = "Магические предметы";
	public static string ITEM_1_2_0_DESCR = "Магические предметы используются в бою вместо удара и тратятся при использовании.";
	public static string ITEM_1_3_NAME = "Автобой и быстрый бой";
	public static string ITEM_1_3_0_DESCR = "В автобое герои сами выбирают цели и заклинания.";
	public static string ITEM_1_3_1_DESCR = "Быстрый бой сразу показывает итог сражения.";
	public static string ITEM_1_4_NAME = "Звёзды";
	public static string ITEM_1_4_0_DESCR = "За победу в миссии Вы получаете до трёх звёзд: чем меньше героев потеряно, тем больше звёзд.";

	// Heroes
	public static string ITEM_2_0_NAME = "Классы героев";
	public static string ITEM_2_0_0_DESCR = "Танки принимают удары на себя, бойцы наносят много урона, маги сражаются заклинаниями.";
	public static string ITEM_2_1_NAME = "Уровень героя";
	public static string ITEM_2_1_0_DESCR = "Герои получают опыт в боях и с уровнем становятся сильнее.";
	public static string ITEM_2_2_NAME = "Энергия";
	public static string ITEM_2_2_0_DESCR = "Каждый бой в миссии тратит энергию героев. Энергия восстанавливается со временем.";
	public static string ITEM_2_3_NAME = "Души героев";
	public static string ITEM_2_3_0_DESCR = "Соберите нужное число душ героя, чтобы призвать его в свою армию.";
	public static string ITEM_2_4_NAME = "Отряд";
	public static string ITEM_2_4_0_DESCR = "В бой идут герои Вашего отряда. С ростом уровня отряда открываются новые места.";

	// Resources
	public static string ITEM_3_0_NAME = "Золото";
	public static string ITEM_3_0_0_DESCR = "Золото нужно, чтобы покупать и улучшать предметы и призывать героев.";
	public static string ITEM_3_0_1_DESCR = "Его дают за миссии, Походы и Поединки, а алхимия превращает {0} кристаллов в {1} золота.";
	public static string ITEM_3_1_NAME = "Кристаллы";
	public static string ITEM_3_1_0_DESCR = "Кристаллы ускоряют работу, восстанавливают энергию и открывают сундуки.";
	public static string ITEM_3_1_1_DESCR = "Их дают за боссов и задания. В алхимии {0} кристаллов стоят {1} золота.";
	public static string ITEM_3_2_NAME = "Самоцветы";
	public static string ITEM_3_2_0_DESCR = "Самоцветы изготавливаются в мастерской и нужны для улучшения предметов.";
	public static string ITEM_3_3_NAME = "Билеты рейда";
	public static string ITEM_3_3_0_DESCR = "Билет рейда позволяет мгновенно пройти уже пройденную миссию.";

	// Amulets
	public static string ITEM_4_0_NAME = "Амулеты";
	public static string ITEM_4_0_0_DESCR = "Амулеты вставляются в ячейки героя и повышают его характеристики.";
	public static string ITEM_4_1_NAME = "Части амулетов";
	public static string ITEM_4_1_0_DESCR = "Из нескольких частей собирается один составной амулет.";
	public static string ITEM_4_2_NAME = "Ранг амулета";
	public static string ITEM_4_2_0_DESCR = "Чем выше ранг амулета, тем сильнее его действие.";
	public static string ITEM_4_3_NAME = "Ключи";
	public static string ITEM_4_3_0_DESCR = "Ключи открывают новые карты миссий. Их можно найти в миссиях.";

	// Locations
	public static string ITEM_5_0_NAME = "Карта миссий";
	public static string ITEM_5_0_0_DESCR = "Проходите миссии одну за другой, чтобы открывать новые земли и находить награды.";
	public static string ITEM_5_1_NAME = "Турнир";
	public static string ITEM_5_1_0_DESCR = "В Турнире Вы сражаетесь с Защитными отрядами других игроков и поднимаетесь в рейтинге.";
	public static string ITEM_5_2_NAME = "Поединки";
	public static string ITEM_5_2_0_DESCR = "В Поединках Вы сражаетесь с другими игроками в реальном времени и делаете ставки.";
	public static string ITEM_5_3_NAME = "Походы";
	public static string ITEM_5_3_0_DESCR = "На карте Походов у героев от миссии к миссии сохраняются здоровье, мана и кулдауны заклинаний. Погибший герой сегодня больше не сражается.\n\nСражаться можно, пока есть живые герои. Каждые сутки все герои восстанавливаются.";
	public static string ITEM_5_4_NAME = "Боссы";
	public static string ITEM_5_4_0_DESCR = "Сражайтесь с боссами и получайте кристаллы и золото.";
	public static string ITEM_5_4_1_DESCR = "{0}";
	public static string ITEM_5_4_2_DESCR = "{1}";
	public static string ITEM_5_5_NAME = "Мастерская";
	public static string ITEM_5_5_0_DESCR = "В мастерской изготавливаются самоцветы. Работу можно ускорить за кристаллы.";

	// Items
	public static string ITEM_6_0_NAME = "Предметы";
	public static string ITEM_6_0_0_DESCR = "Предметы надеваются на героев и повышают их характеристики.";
	public static string ITEM_6_1_NAME = "Улучшение предметов";
	public static string ITEM_6_1_0_DESCR = "Улучшайте предметы за золото или кристаллы, чтобы усилить их действие.";
	public static string ITEM_6_2_NAME = "Составные предметы";
	public static string ITEM_6_2_0_DESCR = "Составной предмет изготавливается из нескольких других предметов.";
	public static string ITEM_6_3_NAME = "Магические предметы";
	public static string ITEM_6_3_0_DESCR = "Магические предметы дают герою в бою особые действия: лечение, урон, усиление.";
}
