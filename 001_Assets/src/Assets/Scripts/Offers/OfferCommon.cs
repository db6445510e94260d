/*
 * Maps product ids to how a bank offer tile looks: a background tint, a sprite name of the form
 * "Bank0N", a localized title and how many of four avatar objects are shown. It also provides a
 * coroutine that rewrites a countdown label on each tick. The views in this document cast
 * DisposableOfferId, HotOfferId and SubscriptionId to ProductId before calling these helpers, so
 * the lookups work through the shared numeric values of those enums. Within this file, only
 * productColor looks up bought state itself; getSpriteColor takes it as a parameter, and the other
 * helpers ignore it.
 */
using UnityEngine;
using System.Collections;
using System;

public static class OfferCommon {

	/// <summary>
	/// Tints are read once, when the class is first used. The fon colors serve the basic products
	/// and PI_SUBSCRIPTION_1; the product colors serve the numbered hot, hot-subscription and
	/// disposable sets.
	/// </summary>
	static readonly Color fon1 = CommonFuncsView.hexToColor("7C2F01");
	static readonly Color fon2 = CommonFuncsView.hexToColor("005D84");
	static readonly Color fon3 = CommonFuncsView.hexToColor("44007B");
	static readonly Color product1 = CommonFuncsView.hexToColor("006F7A");
	static readonly Color product2 = CommonFuncsView.hexToColor("397601");
	static readonly Color product3 = CommonFuncsView.hexToColor("7C2400");
	static readonly Color product4 = CommonFuncsView.hexToColor("9F8F7F");

	/// <summary>
	/// Parsed from the hex string on every call. This tint replaces the product tint wherever an
	/// offer is marked bought or a subscription is active.
	/// </summary>
	public static Color boughtColor() {
		return CommonFuncsView.hexToColor("141F2DFF");
	}

	public static Color nonPaymentConfirmColor() {
		return CommonFuncsView.hexToColor("C0C0C09F");
	}

	/// <summary>
	/// Reads the player's bought flag for the disposable offer, then casts the id numerically to
	/// ProductId. The chosen tint therefore belongs to whichever ProductId has the same underlying
	/// value, for example fon2 for PI_BASIC_DISPOSABLE_2, or boughtColor once bought.
	/// </summary>
	public static Color productColor(DisposableOfferId disposable_offer_id) {
		var is_bought = GlobalCache.p_viewer.offers.isDisposableBought(disposable_offer_id);
		return getSpriteColor((ProductId)disposable_offer_id, is_bought);
	}
	
	/// <summary>
	/// A bought flag always wins over the product. Otherwise ids are grouped by tier, and any id
	/// not listed, such as PI_LIMITED_1, falls through to Color.black.
	/// </summary>
	public static Color getSpriteColor(ProductId product_id, bool is_bought = false) {
		if (is_bought) {
			return boughtColor();
		} else {
			switch (product_id) {
				case ProductId.PI_SUBSCRIPTION_1:
					return fon1;
				case ProductId.PI_BASIC_2:
				case ProductId.PI_BASIC_3:
				case ProductId.PI_BASIC_DISPOSABLE_2:
				case ProductId.PI_BASIC_DISPOSABLE_3:
					return fon2;
				case ProductId.PI_BASIC_4:
				case ProductId.PI_BASIC_5:
				case ProductId.PI_BASIC_6:
				case ProductId.PI_BASIC_DISPOSABLE_4:
				case ProductId.PI_BASIC_DISPOSABLE_5:
				case ProductId.PI_BASIC_DISPOSABLE_6:
					return fon3;
				case ProductId.PI_HOT_CHEAP_1:
				case ProductId.PI_HOT_EXPENSIVE_1:
				case ProductId.PI_SUBSCRIPTION_HOT_1:
				case ProductId.PI_DISPOSABLE_1:
					return product1;
				case ProductId.PI_HOT_CHEAP_2:
				case ProductId.PI_HOT_EXPENSIVE_2:
				case ProductId.PI_SUBSCRIPTION_HOT_2:
				case ProductId.PI_DISPOSABLE_2:
					return product2;
				case ProductId.PI_HOT_CHEAP_3:
				case ProductId.PI_HOT_EXPENSIVE_3:
				case ProductId.PI_SUBSCRIPTION_HOT_3:
				case ProductId.PI_DISPOSABLE_3:
					return product3;
				case ProductId.PI_HOT_CHEAP_4:
				case ProductId.PI_HOT_EXPENSIVE_4:
				case ProductId.PI_SUBSCRIPTION_HOT_4:
					return product4;
				default:
					return Color.black;
			}
		}
	}

	/// <summary>
	/// Picks a number for each product group and formats it after "Bank0". For example, PI_BASIC_3
	/// gives 4 and "Bank04", and PI_HOT_CHEAP_2 gives 89 and "Bank089". The basic tiers count down
	/// as the tier rises. An id not listed keeps 0 and yields "Bank00" instead of failing.
	/// </summary>
	public static string getSpriteName(ProductId product_id) {
		int id = 0;
		switch (product_id) {
			case ProductId.PI_SUBSCRIPTION_1:
				id = 7;
				break;
			case ProductId.PI_BASIC_2:
			case ProductId.PI_BASIC_DISPOSABLE_2:
				id = 5;
				break;
			case ProductId.PI_BASIC_3:
			case ProductId.PI_BASIC_DISPOSABLE_3:
				id = 4;
				break;
			case ProductId.PI_BASIC_4:
			case ProductId.PI_BASIC_DISPOSABLE_4:
				id = 3;
				break;
			case ProductId.PI_BASIC_5:
			case ProductId.PI_BASIC_DISPOSABLE_5:
				id = 2;
				break;
			case ProductId.PI_BASIC_6:
			case ProductId.PI_BASIC_DISPOSABLE_6:
				id = 1;
				break;
			case ProductId.PI_HOT_CHEAP_1:
			case ProductId.PI_HOT_CHEAP_2:
			case ProductId.PI_HOT_CHEAP_3:
			case ProductId.PI_HOT_CHEAP_4:
			case ProductId.PI_HOT_EXPENSIVE_1:
			case ProductId.PI_HOT_EXPENSIVE_2:
			case ProductId.PI_HOT_EXPENSIVE_3:
			case ProductId.PI_HOT_EXPENSIVE_4:
				id = 89;
				break;
			case ProductId.PI_DISPOSABLE_1:
			case ProductId.PI_DISPOSABLE_2:
			case ProductId.PI_DISPOSABLE_3:
				id = 87;
				break;
			case ProductId.PI_SUBSCRIPTION_HOT_1:
			case ProductId.PI_SUBSCRIPTION_HOT_2:
			case ProductId.PI_SUBSCRIPTION_HOT_3:
			case ProductId.PI_SUBSCRIPTION_HOT_4:
				id = 88;
				break;
			case ProductId.PI_LIMITED_1:
				id = 90;
				break;
		}
		return string.Format("Bank0{0}", id);
	}

	/// <summary>
	/// Returns the dialog string for the product. Any id not listed returns string.Empty, so the
	/// title can come out blank.
	/// </summary>
	public static string productName(ProductId product_id) {
		switch (product_id) {
			case ProductId.PI_BASIC_2:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_2_NAME;
			case ProductId.PI_BASIC_3:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_3_NAME;
			case ProductId.PI_BASIC_4:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_4_NAME;
			case ProductId.PI_BASIC_5:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_5_NAME;
			case ProductId.PI_BASIC_6:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_6_NAME;
			case ProductId.PI_BASIC_DISPOSABLE_2:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_2_NAME;
			case ProductId.PI_BASIC_DISPOSABLE_3:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_3_NAME;
			case ProductId.PI_BASIC_DISPOSABLE_4:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_4_NAME;
			case ProductId.PI_BASIC_DISPOSABLE_5:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_5_NAME;
			case ProductId.PI_BASIC_DISPOSABLE_6:
				return DialogsS.DLG_BUY_CRYSTAL_BASIC_DISPOSABLE_6_NAME;
			case ProductId.PI_DISPOSABLE_1:
				return DialogsS.DLG_BUY_CRYSTAL_DISPOSIBLE_1_NAME;
			case ProductId.PI_DISPOSABLE_2:
				return DialogsS.DLG_BUY_CRYSTAL_DISPOSIBLE_2_NAME;
			case ProductId.PI_DISPOSABLE_3:
				return DialogsS.DLG_BUY_CRYSTAL_DISPOSIBLE_3_NAME;
			case ProductId.PI_HOT_CHEAP_1:
				return DialogsS.DLG_BUY_CRYSTAL_HOT_CHEAP_1_NAME;
			case ProductId.PI_HOT_CHEAP_2:
				return DialogsS.DLG_BUY_CRYSTAL_HOT_CHEAP_2_NAME;
			case ProductId.PI_HOT_CHEAP_3:
				return DialogsS.DLG_BUY_CRYSTAL_HOT_CHEAP_3_NAME;
			case ProductId.PI_HOT_CHEAP_4:
				return DialogsS.DLG_BUY_CRYSTAL_HOT_CHEAP_4_NAME;
			case ProductId.PI_HOT_EXPENSIVE_1:
				return DialogsS.DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_1_NAME;
			case ProductId.PI_HOT_EXPENSIVE_2:
				return DialogsS.DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_2_NAME;
			case ProductId.PI_HOT_EXPENSIVE_3:
				return DialogsS.DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_3_NAME;
			case ProductId.PI_HOT_EXPENSIVE_4:
				return DialogsS.DLG_BUY_CRYSTAL_EXPENSIVE_CHEAP_4_NAME;
			case ProductId.PI_SUBSCRIPTION_1:
				return DialogsS.DLG_SUBSCRIPTION_ITEM_0_TITLE;
			case ProductId.PI_SUBSCRIPTION_HOT_1:
				return DialogsS.DLG_SUBSCRIPTION_ITEM_1_TITLE;
			case ProductId.PI_SUBSCRIPTION_HOT_2:
				return DialogsS.DLG_SUBSCRIPTION_ITEM_2_TITLE;
			case ProductId.PI_SUBSCRIPTION_HOT_3:
				return DialogsS.DLG_SUBSCRIPTION_ITEM_3_TITLE;
			case ProductId.PI_SUBSCRIPTION_HOT_4:
				return DialogsS.DLG_SUBSCRIPTION_ITEM_4_TITLE;
			case ProductId.PI_LIMITED_1:
				return DialogsS.DLG_LIMITED_ITEM_1_TITLE;
		}
		return string.Empty;
	}

	/// <summary>
	/// Activates as many of the four objects as the tier number at the end of the id: _2 shows ava1
	/// and ava2, _3 shows ava1 to ava3, _4 shows all four, and any other id shows only ava1. All
	/// four arguments must be non-null. ProductIconUI.drawIcons repeats this table, so a new tier
	/// must be added in both places.
	/// </summary>
	public static void showAvas(ProductId product_id, GameObject ava1, GameObject ava2, GameObject ava3, GameObject ava4) {
		switch (product_id) {
			case ProductId.PI_HOT_CHEAP_2:
			case ProductId.PI_HOT_EXPENSIVE_2:
			case ProductId.PI_SUBSCRIPTION_HOT_2:
			case ProductId.PI_DISPOSABLE_2:
				ava1.gameObject.SetActive(true);
				ava2.gameObject.SetActive(true);
				ava3.gameObject.SetActive(false);
				ava4.gameObject.SetActive(false);
				break;
			case ProductId.PI_HOT_CHEAP_3:
			case ProductId.PI_HOT_EXPENSIVE_3:
			case ProductId.PI_SUBSCRIPTION_HOT_3:
			case ProductId.PI_DISPOSABLE_3:
				ava1.gameObject.SetActive(true);
				ava2.gameObject.SetActive(true);
				ava3.gameObject.SetActive(true);
				ava4.gameObject.SetActive(false);
				break;
			case ProductId.PI_HOT_CHEAP_4:
			case ProductId.PI_HOT_EXPENSIVE_4:
			case ProductId.PI_SUBSCRIPTION_HOT_4:
				ava1.gameObject.SetActive(true);
				ava2.gameObject.SetActive(true);
				ava3.gameObject.SetActive(true);
				ava4.gameObject.SetActive(true);
				break;
			default:
				ava1.gameObject.SetActive(true);
				ava2.gameObject.SetActive(false);
				ava3.gameObject.SetActive(false);
				ava4.gameObject.SetActive(false);
				break;
		}
	}


	/// <summary>
	/// Loops forever at the interval from WaitForSecondsFactory, reusing one wait object; it ends
	/// only when the owner stops the coroutine. On each tick it asks func_hot_offers for the
	/// remaining time and writes that time as an hours timer.
	/// </summary>
	public static IEnumerator updateTimeToEnd(tk2dTextMesh tm_time, Func<TimeSpan> func_hot_offers, Action time_end_func = null) {
		var wfs = WaitForSecondsFactory.createWFSForTimer();
		TimeSpan time = new TimeSpan();
		while (true) {
			time = func_hot_offers();
			// Once the remaining time is zero or below, the callback fires on every tick rather
			// than once, and the label is still written with the non-positive span. A null
			// callback skips this step.
			if (time.TotalSeconds <= 0) {
				if (time_end_func != null) {
					time_end_func();
				}
			}
			tm_time.text = TimeStringFormatFactory.getHoursTimer(time);
			yield return wfs;
		}
	}

}
