/*
 * Draws one hot offer tile with its countdown. Awake decides from hot_offer_id whether the offer
 * is cheap or expensive and picks the matching BankModel time function. OnEnable reads the bought
 * flag, starts the timer coroutine unless the offer is bought, then draws; OnDisable stops the
 * coroutine. The bank offers event repaints only the colors and the icon background.
 */
using UnityEngine;
using System;

public class OfferHotUI : MonoBehaviour {

	tk2dSlicedSprite ss_main_fon;
	tk2dTextMesh tm_usd_prize;
	tk2dTextMesh tm_crystals;
	tk2dTextMesh tm_stones;
	tk2dTextMesh tm_time;
	ProductIconUI product_icon;
	HeroAndSouls hero_and_soul;
	GameObject go_hot;

	Func<TimeSpan> func_hot_offers;

	public HotOfferId hot_offer_id;

	bool is_cheap = true;
	bool is_bought;

	Coroutine coroutine_update_time;

	/// <summary>
	/// hot_offer_id must already hold its value when Awake runs. The cheap or expensive choice and
	/// the time function are fixed here and never revisited.
	/// </summary>
	void Awake() {
		ss_main_fon = GetComponent<tk2dSlicedSprite>();
		product_icon = GetComponentInChildren<ProductIconUI>();
		hero_and_soul = GetComponentInChildren<HeroAndSouls>();
		go_hot = transform.Find("HotSprite").gameObject;
		tm_usd_prize = transform.Find("DownCont/CostText").GetComponent<tk2dTextMesh>();
		tm_crystals = transform.Find("UpperCont/Crystals").GetComponent<tk2dTextMesh>();
		tm_stones = transform.Find("MiddleCont/Stones").GetComponent<tk2dTextMesh>();
		tm_time = transform.Find("DownCont/TimeText").GetComponent<tk2dTextMesh>();
		GetComponent<tk2dUIItem>().OnClick += onClick;
		ClientEventManagerBank.onOffers += onOffers;
		is_cheap = BankModel.isHotOfferCheap(hot_offer_id);
		func_hot_offers = is_cheap ? (Func<TimeSpan>)BankModel.timeToEndHotCheapOffers : (Func<TimeSpan>)BankModel.timeToEndHotExpensiveOffers;
	}

	void OnEnable() {
		// Read first because both the timer step and the draw step depend on it.
		is_bought = GlobalCache.p_viewer.offers.isHotOfferBought(hot_offer_id);
		startChangeTimeCoroutine();
		draw();
	}

	void draw() {
		drawColors();
		product_icon.setProductId((ProductId)hot_offer_id, is_bought);
		tm_usd_prize.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForHotOffer(hot_offer_id));
		tk2dTextMeshExpands.scaledTextWith2Colors(tm_crystals, "{0}", TextGradient.WAX, BankModel.crystalsByHotOffer(hot_offer_id));
		tk2dTextMeshExpands.scaledTextWith2Colors(tm_stones, "+ " + DialogsS.DLG_BUY_HOT_OFFERS_STONES, TextGradient.WAX, BankModel.stonesCountByHotOffer(hot_offer_id));
		// A positive souls count shows a soul avatar with that count; zero shows the hero avatar
		// instead.
		byte souls_count = BankModel.soulsCountByHotOffer(hot_offer_id);
		if (souls_count > 0) {
			hero_and_soul.setSoulsAva(BankModel.soulIdByHotOffer(hot_offer_id), souls_count);
		} else {
			hero_and_soul.setHeroAva(BankModel.barrackItemIdByHotOffer(hot_offer_id));
		}
	}

	void drawColors() {
		go_hot.SetActive(!is_bought);
		var color = is_bought ? OfferCommon.boughtColor() : OfferCommon.getSpriteColor((ProductId)hot_offer_id);
		ss_main_fon.color = color;
	}

	bool isShowTime() {
		var offers = GlobalCache.p_viewer.offers;
		if (is_cheap) {
			return offers.isHotCheapShowTime();
		} else {
			return offers.isHotExpensiveShowTime();
		}
	}

	void onClick() {
		if (isShowTime()) {
			Managers.dlgManager().AddDlgConfirmPayments((ProductId)hot_offer_id);
		}
	}

	void OnDisable() {
		MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
	}

	/// <summary>
	/// Uses is_bought as it was last read in OnEnable; this handler does not query the offer state
	/// again.
	/// </summary>
	void onOffers() {
		drawColors();
		product_icon.showCanBought(is_bought);
	}

	void startChangeTimeCoroutine() {
		tm_time.gameObject.SetActive(!is_bought);
		if (!is_bought) {
			// No end callback is passed, so reaching zero only changes the label text.
			coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_time, func_hot_offers));
		}
	}

}
