/// <summary>
/// Ushort subscription ids; the four hot ids run from 2101 to 2104, bounded by FIRST/LAST aliases.
/// </summary>
public enum SubscriptionId : ushort
{
	SI_DEFAULT = 0,
	SI_1 = 2001,

	SI_FIRST_HOT = 2101,

	SI_HOT_1 = SI_FIRST_HOT,
	SI_HOT_2,
	SI_HOT_3,
	SI_HOT_4,

	SI_LAST_HOT = SI_HOT_4,

	SUBS_DEFAULT = SI_DEFAULT,
}
