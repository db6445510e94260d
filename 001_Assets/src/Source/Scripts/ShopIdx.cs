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
	COUNT,
	chest,
	glove,
	neck,
	chear,
	boot,
	gear,
	relict
}
