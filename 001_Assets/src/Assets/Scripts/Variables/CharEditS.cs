/*
 * Groups the Russian text for the hero-editing screens: squad and reserve labels, item chests and
 * shop tabs, hero class and attack labels, elemental attack names, inventory and purchase
 * tooltips, and spell cooldown and mana captions. The chest, buy and shop-tab groups share the
 * suffixes 0 to 5 plus 7, with 7 as the all-items entry in each group; no group has a suffix 6.
 * Several tooltip texts end in \n, so joining them puts each on its own line.
 */
using UnityEngine;

/// <summary>
/// All fields are static strings, so struct values carry no data. Assigning a field changes it for
/// every later reader.
/// </summary>
public struct CharEditS
{
	public static string WARRIOR_TEAM						= "Воин ОТРЯДА";
	public static string WARRIOR_RESERVE					= "Воин ЗАПАСА";

	public static string BUY_ITEMS							= "Купить предметы";

	/// <summary>
	/// Suffix meanings in this group and the two below: 0 attack, 1 health, 2 defence, 3 mana, 4
	/// magic, 5 special, 7 everything.
	/// </summary>
	public static string CHEST_7							= "Сундук (все предметы)";
	public static string CHEST_0							= "Сундук атаки";
	public static string CHEST_1							= "Сундук здоровья";
	public static string CHEST_2							= "Сундук защиты";
	public static string CHEST_3							= "Сундук маны";
	public static string CHEST_4							= "Сундук магических предметов";
	public static string CHEST_5							= "Сундук особых предметов";

	public static string BUY_7								= "Купить предметы";
	public static string BUY_0								= "Купить предметы для атаки";
	public static string BUY_1								= "Купить предметы для здоровья";
	public static string BUY_2								= "Купить предметы для защиты";
	public static string BUY_3								= "Купить предметы для маны";
	public static string BUY_4								= "Купить магические предметы";
	public static string BUY_5								= "Купить особые предметы";

	public static string SLIDE_SHOP_7						= "Все предметы";
	public static string SLIDE_SHOP_0						= "Атака";
	public static string SLIDE_SHOP_1						= "Здоровье";
	public static string SLIDE_SHOP_2						= "Защита";
	public static string SLIDE_SHOP_3						= "Мана";
	public static string SLIDE_SHOP_4						= "Магия";
	public static string SLIDE_SHOP_5						= "Особые";

	public static string BUTTON_SKILLS						= "Заклинания";
	public static string BUTTON_RUNES						= "Амулеты";
	public static string BUTTON_INVENTORY					= "Инвентарь";
	public static string BUTTON_SOULS						= "Души";

	public static string LEGEND								= "Легенда";

	public static string CHARACTER_CLASS_LABEL				= "Класс героя:";
	public static string ATTACK_TYPE_LABEL					= "Тип атаки:";
	public static string UNIT_KILL_ZONE						= "Атакует:";
	public static string UNIT_ENEMY_TARGET_LABEL			= "Количество целей:";
	public static string IMMUNITIES_LABEL					= "Стойкость:";

	public static string UNIT_KILL_NEAR						= "Ближайшие цели";
	public static string UNIT_KILL_ALL						= "Все поле боя";

	public static string UNIT_ENEMY_TARGET_ALL				= "Все цели";
	public static string UNIT_ENEMY_TARGET_ONE				= "Одна цель"; 

	/// <summary>
	/// This lower-case "нет" is a separate field from BaseS.NO ("Нет"), so the two can't be swapped
	/// without changing the capital letter.
	/// </summary>
	public static string NO								    = "нет";
																
	public static string ATTACK_TYPE_NONE				    = "";
	/// <summary>
	/// The element names run weapon, fire, water, air, mind, healing, light and darkness.
	/// </summary>
	public static string ATTACK_TYPE_WEAPON				    = "Оружие";
	public static string ATTACK_TYPE_FIRE					= "Огонь";
	public static string ATTACK_TYPE_WATER					= "Вода";
	public static string ATTACK_TYPE_AIR					= "Воздух";
	public static string ATTACK_TYPE_MIND					= "Разум";
	public static string ATTACK_TYPE_HEALING				= "Исцеление";
	public static string ATTACK_TYPE_LIGHT					= "Свет";
	public static string ATTACK_TYPE_DARKNESS				= "Мрак";

	/// <summary>
	/// {0} takes a level number and the text adds the ordinal ending, so 3 gives "3-го уровня".
	/// </summary>
	public static string NS_LEVEL							= "{0}-го уровня";

	public static string NO_OPEN_SLOTS						= "Нет доступных слотов в инвентаре героя.";
	public static string SINGLE_CONSUMABLE_ITEM				= "У героя может быть не больше одного расходника (эликсира или свитка).";
	/// <summary>
	/// {0} takes the dark energy required, placed on a second line after \n.
	/// </summary>
	public static string DONT_HAVE_DARK_ENEGRY_TO_EQUIP		= "Не хватает темной энергии для доспехов.\nНужно энергии: {0}";
	public static string NEED_ANOTHER_CHARACTER_CLASS		= "Класс предмета не подходит для текущего героя";
	public static string ITEM_LOCK							= "Слот закрыт. Вы можете открыть его.";
	public static string ITEM_EMPTY							= "Пустой слот. Вы можете поместить в него предмет.";

	/// <summary>
	/// The text opens with \n, then {0}, then the "purchase impossible" line, then {1}. Most
	/// TOOLTIP_LACKS_* texts end in \n, so several joined into {1} each keep their own line.
	/// </summary>
	public static string TOOLTIP_SHOP_ITEM					= "\n{0}\nПокупка невозможна:\n{1}";
	/// <summary>
	/// These take the current value first, then the required one, the reverse of
	/// BaseS.NOT_ENOUGH_LEVEL. For example, (7, 10) gives "Уровень героя: 7, нужен: 10.", and the
	/// gold and crystal lines use the same order.
	/// </summary>
	public static string TOOLTIP_LACKS_LVL					= "Недостаточный уровень героя.\nУровень героя: {0}, нужен: {1}.\n";
	public static string TOOLTIP_NEED_UNIT_LVL				= "Требуемый уровень героя.";
	public static string TOOLTIP_LACKS_GOLD					= "Недостаточно золота.\nУ Вас золота: {0}, нужно: {1}.\n";
	public static string TOOLTIP_LACKS_CRYSTAL				= "Недостаточно кристалов.\nУ Вас кристалов: {0}, нужно: {1}.\n";
	public static string TOOLTIP_LACKS_REQ_ITEMS			= "Нет всех составных частей.\n";
	/// <summary>
	/// LEVEL1 has no format item and ends in \n. LEVEL2 takes the required VIP level, so 3 gives
	/// "...нужен VIP-3".
	/// </summary>
	public static string TOOLTIP_LACKS_VIP_LEVEL1			= "Недостаточный уровень VIP.\n";
	public static string TOOLTIP_LACKS_VIP_LEVEL2			= "Для покупки этого предмета нужен VIP-{0}";
	public static string TOOLTIP_EMPTY_SLOT					= "Помести сюда предмет и стань сильнее";

	public static string BUYING_USER_ITEM					= "Покупка предмета";
	
	/// <summary>
	/// {0} takes the number of spell points available.
	/// </summary>
	public static string TITLE_SKILL_COUNTER				= "Очки заклинаний: {0}";
	public static string PASSIVE_SKILL						= "Пассивная способность";
	
	/// <summary>
	/// ORIGINAL and COMMON are lower-case qualifiers for the cooldown label. NEED_MANA qualifies
	/// MANA_LABEL in the same way, while MAGIC_STATS_NEED_MANA is a complete, capitalised phrase.
	/// </summary>
	public static string COOLDOWN_LABEL						= "Кулдаун";
	public static string COOLDOWN_ORIGINAL					= "начальный";
	public static string COOLDOWN_COMMON					= "общий";
	
	public static string MANA_LABEL							= "Мана";
	public static string NEED_MANA							= "требуемая";
	public static string MAGIC_STATS_NEED_MANA	            = "Требуемая мана";

	public static string COLLECT							= "Собрать";
	public static string INSERT_ALL_RUNES		            = "Вставить все";

	public static string NOT_NEED_TO_CRAFT_OTHER            = "Этот предмет не нужен для создания других предметов";

    /// <summary>
    /// These are the "where to look" button caption and the description of what souls improve.
    /// </summary>
    public static string BUTTON_FIND_SOULS   = "Где искать";
    public static string SOUL_LABEL          = "Душами можно улучшить основные характеристики героя";
}
