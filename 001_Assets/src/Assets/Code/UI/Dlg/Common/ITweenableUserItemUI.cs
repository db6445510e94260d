using UnityEngine;

// вещь в сундуке (ShopChestUI) или в инвентаре (InventoryUI), которую DlgImproveWear показывает и возвращает на место
public interface ITweenableUserItemUI
{
	GameObject getGO();
	Vector3 getSaveItemPos();
	void toDefault();
	void tweenBack();
}
