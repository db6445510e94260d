public struct RuneItemS
{
	// Name parts: "<RUNE_AMULET|RUNE_PART> <RUNE_n>" and "(RUNE_RANK n)"
	public static string RUNE_AMULET = "Амулет";
	public static string RUNE_PART = "Часть амулета";
	public static string RUNE_RANK = "ранг";

	// RUNE_<stat id>: what the amulet is "of"
	public static string RUNE_1 = "жизни";
	public static string RUNE_1_DESC = "Увеличивает здоровье героя.";
	public static string RUNE_2 = "удара";
	public static string RUNE_2_DESC = "Увеличивает атаку героя.";
	public static string RUNE_3 = "стойкости";
	public static string RUNE_3_DESC = "Увеличивает защиту и защиту от магии героя.";
	public static string RUNE_4 = "меткого удара";
	public static string RUNE_4_DESC = "Увеличивает атаку и точность героя.";
	public static string RUNE_5 = "здоровья";
	public static string RUNE_5_DESC = "Увеличивает здоровье героя.";
	public static string RUNE_6 = "титана";
	public static string RUNE_6_DESC = "Сильно увеличивает здоровье героя.";
	public static string RUNE_7 = "брони";
	public static string RUNE_7_DESC = "Увеличивает защиту героя.";
	public static string RUNE_8 = "бастиона";
	public static string RUNE_8_DESC = "Сильно увеличивает защиту героя.";
	public static string RUNE_9 = "маны";
	public static string RUNE_9_DESC = "Увеличивает запас маны героя.";
	public static string RUNE_10 = "ловкости";
	public static string RUNE_10_DESC = "Увеличивает ловкость героя: он чаще уклоняется от ударов.";
	public static string RUNE_11 = "защиты от магии";
	public static string RUNE_11_DESC = "Увеличивает защиту героя от магии.";
	public static string RUNE_12 = "вампиризма";
	public static string RUNE_12_DESC = "Часть нанесённого героем урона возвращается ему здоровьем.";
	public static string RUNE_13 = "сжигания маны";
	public static string RUNE_13_DESC = "Удары героя сжигают ману противника.";
	public static string RUNE_14 = "точности";
	public static string RUNE_14_DESC = "Увеличивает точность героя.";
	public static string RUNE_15 = "колючей брони";
	public static string RUNE_15_DESC = "Часть урона возвращается тому, кто атакует героя.";
	public static string RUNE_16 = "регенерации здоровья";
	public static string RUNE_16_DESC = "Герой восстанавливает здоровье каждый ход.";
	public static string RUNE_17 = "регенерации маны";
	public static string RUNE_17_DESC = "Герой восстанавливает ману каждый ход.";

	// Keys: KEY_<id - 2000>
	public static string KEY_1 = "Ключ к Проклятым болотам";
	public static string KEY_1_DESC = "Открывает проход на карту «Проклятые болота».";
	public static string KEY_2 = "Ключ к Затерянному острову";
	public static string KEY_2_DESC = "Открывает проход на карту «Затерянный остров».";
}
