public enum ShopIdx : byte
{
	SHOP_ATTACK = 0,
	SHOP_HEALTH,
	SHOP_DEFENCE,
	SHOP_MANA,
	SHOP_MAG_DEFENCE,
	SHOP_PREMIUM,
	SHOP_DEV,
	SHOP_ALL,
	/// <summary>
	/// COUNT is 8 (SHOP_ATTACK through SHOP_ALL). The aliases below reuse those values and leave
	/// COUNT unchanged.
	/// </summary>
	COUNT,
	// the tabs of the hero's shop chest (ShopChestCharEdit), those of its slider (SlideRoyaleUI): all, then each shop
	chest = SHOP_ALL,
	glove = SHOP_ATTACK,
	neck = SHOP_HEALTH,
	chear = SHOP_DEFENCE,
	boot = SHOP_MANA,
	gear = SHOP_MAG_DEFENCE,
	relict = SHOP_PREMIUM
}
