using System;

[Flags]
/// <summary>
/// статус запроса возможности покупки 
/// </summary>
public enum ShopOperationStatus
{
	/// <summary>
	/// Each member is a distinct bit, so failures combine: NOT_GOLD | NOT_LEVEL is 20.
	/// </summary>
	UNKNOWN=1,
	CAN_DO=2,
	NOT_GOLD=4,
	NOT_CRYSTAL=8,
	NOT_LEVEL=16,
	NOT_REQ_ITEMS=32,
    NOT_VIP_LEVEL = 64,
};
