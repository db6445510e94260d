/*
 * Shows a product icon made of up to four avatar sprites on a tinted background. setProductId
 * stores the id and flag only while the object is active and does not draw. Drawing happens in
 * OnEnable, and showCanBought repaints only the background.
 */
using UnityEngine;

public class ProductIconUI : MonoBehaviour {
	
	GameObject go_ava1;
	GameObject go_ava2;
	GameObject go_ava3;
	GameObject go_ava4;
	tk2dSlicedSprite ss_fon;
	ProductId product_id;
	bool can_bought;
	
	void Awake() {
		go_ava1 = transform.Find("Ava1").gameObject;
		go_ava2 = transform.Find("Ava2").gameObject;
		go_ava3 = transform.Find("Ava3").gameObject;
		go_ava4 = transform.Find("Ava4").gameObject;
		ss_fon = GetComponent<tk2dSlicedSprite>();
	}

	void OnEnable() {
		// A product_id still at 0, the field's default, means no id has been stored yet, so there
		// is nothing to draw.
		if (product_id == 0) return;
		drawIcons();
		drawFonColor();
		setIcon(go_ava1);
		setIcon(go_ava2);
		setIcon(go_ava3);
		setIcon(go_ava4);
	}

	public void setProductId(ProductId pid, bool can_bought) {
		if (!gameObject.activeInHierarchy) return;
		product_id = pid;
		this.can_bought = can_bought;
	}

	public void showCanBought(bool can_bought) {
		this.can_bought = can_bought;
		drawFonColor();
	}

	void setIcon(GameObject go_ava) {
		Managers.spriteHelper().setSpriteMainLit(go_ava.GetComponent<tk2dSlicedSprite>(), OfferCommon.getSpriteName(product_id));
	}

	/// <summary>
	/// A true flag gives boughtColor; otherwise the product tint is used. OfferHotUI passes its
	/// bought state as this flag.
	/// </summary>
	void drawFonColor() {
		ss_fon.color = can_bought ? OfferCommon.boughtColor() : OfferCommon.getSpriteColor(product_id);
	}

	/// <summary>
	/// Uses the same tier table as OfferCommon.showAvas: the number at the end of the id is how
	/// many avatars are active, and any other id shows one.
	/// </summary>
	void drawIcons() {
		switch (product_id) {
			case ProductId.PI_HOT_CHEAP_2:
			case ProductId.PI_HOT_EXPENSIVE_2:
			case ProductId.PI_SUBSCRIPTION_HOT_2:
			case ProductId.PI_DISPOSABLE_2:
				go_ava1.SetActive(true);
				go_ava2.SetActive(true);
				go_ava3.SetActive(false);
				go_ava4.SetActive(false);
				break;
			case ProductId.PI_HOT_CHEAP_3:
			case ProductId.PI_HOT_EXPENSIVE_3:
			case ProductId.PI_SUBSCRIPTION_HOT_3:
			case ProductId.PI_DISPOSABLE_3:
				go_ava1.SetActive(true);
				go_ava2.SetActive(true);
				go_ava3.SetActive(true);
				go_ava4.SetActive(false);
				break;
			case ProductId.PI_HOT_CHEAP_4:
			case ProductId.PI_HOT_EXPENSIVE_4:
			case ProductId.PI_SUBSCRIPTION_HOT_4:
				go_ava1.SetActive(true);
				go_ava2.SetActive(true);
				go_ava3.SetActive(true);
				go_ava4.SetActive(true);
				break;
			default:
				go_ava1.SetActive(true);
				go_ava2.SetActive(false);
				go_ava3.SetActive(false);
				go_ava4.SetActive(false);
				break;
		}
	}
}
