/// <summary>
/// Supplies the Russian combat popups for crits, misses, resistances, poison, orb buffs and skipped
/// or blocked turns. CRIT, DURABILITY, POISON and ORB_DURATION are format strings, e.g.
/// string.Format(CRIT, 2) gives "Крит x2".
/// </summary>
public struct BattleS
{
	public static string CRIT						 = "Крит x{0}";
	public static string MISS						 = "Промах";
	public static string DURABILITY					 = "Стойкость ( {0} )";
	public static string POISON						 = "Яд ({0} {1})";
	public static string ORB_INC_ATTACK				 = "Атака увеличена";
	public static string ORB_INC_ARMOR				 = "Защита увеличена";
	public static string ORB_DEC_ATTACK				 = "Атака уменьшена";
	public static string ORB_DEC_ARMOR				 = "Защита уменьшена";
	/// <summary>
	/// The leading space keeps the bracketed part apart when it is appended to other text;
	/// formatting with 3 and "хода" gives " (3 хода)".
	/// </summary>
	public static string ORB_DURATION				 = " ({0} {1})";
	public static string MOVE_SKIPPED				 = "Пропуск хода";
	public static string MOVE_STUN					 = "Герой оглушен";
	public static string MOVE_ATTACK_DISABLED		 = "Атака отключена";
	public static string MOVE_MAGIC_DISABLED		 = "Молчание";
}
