public struct StatsS
{
	// Main stats
	public static string HEALTH = "Здоровье";
	public static string HEALTH_DESCRIPTION = "Здоровье: {0}\nКогда здоровье героя падает до нуля, он выбывает из боя.";
	public static string MANA = "Мана";
	public static string MANA_DESCRIPTION = "Мана: {0}\nМана тратится на заклинания героя.";
	public static string ATACK = "Атака";
	public static string ATACK_DESCRIPTION = "Атака: {0}\nУрон, который герой наносит обычным ударом.";
	public static string DEFENSE = "Защита";
	public static string DEFENSE_DESCRIPTION = "Защита уменьшает получаемый физический урон на {0}%.";
	public static string ACCURACY = "Точность";
	public static string ACCURACY_DESCRIPTION = "Точность: {0}\nЧем выше точность, тем реже герой промахивается.";
	public static string INITIATIVE = "Инициатива";
	public static string INITIATIVE_DESCRIPTION = "Инициатива: {0}\nГерои с большей инициативой ходят в бою раньше.";
	public static string DEF_FROM_MAGIC = "Защита от магии";
	public static string DEF_FROM_MAGIC_DESCRIPTION = "Защита от магии уменьшает получаемый магический урон на {0}%.";

	// Additional stats
	public static string AGILITY = "Ловкость";
	public static string VAMPIRISM = "Вампиризм";
	public static string BURNING_OF_MANA = "Сжигание маны";
	public static string BLADE_MAIL = "Колючая броня";
	public static string REGEN_OF_HEALTH = "Регенерация здоровья";
	public static string REGEN_OF_MANA = "Регенерация маны";
	public static string CHANCE_OF_CRIT = "Шанс крита";
	public static string SIZE_OF_CRIT = "Сила крита";

	// Auras
	public static string AURA_REGEN_OF_HEALTH = "Аура регенерации здоровья";
	public static string AURA_REGEN_OF_MANA = "Аура регенерации маны";
	public static string AURA_OF_ATACK = "Аура атаки";
	public static string AURA_OF_DEF = "Аура защиты";
	public static string AURA_OF_VAMPIRISM = "Аура вампиризма";
	public static string UNIT_POWER = "Сила героя";
}
