/*
 * Draws one disposable offer tile for the id in disposable_offer_id: background tint, hero avatar
 * and name, price, and the crystal, gold and stone bonuses. All values are read from BankModel on
 * each enable. A click opens the payment confirmation dialog for that id cast to ProductId.
 */
using UnityEngine;

public class OfferDisposableUI : MonoBehaviour {

	tk2dSlicedSprite ss_main_fon;
	tk2dTextMesh tm_usd_prize;
	tk2dTextMesh tm_crystals;
	tk2dTextMesh tm_stones;
	tk2dTextMesh tm_gold;
	tk2dTextMesh tm_heroes;
	AvaContentBase acb;

	public DisposableOfferId disposable_offer_id;

	/// <summary>
	/// Finds children by fixed paths, so renaming anything under UpperCont, MiddleCont or DownCont
	/// breaks these lookups. The click handler is attached once here.
	/// </summary>
	void Awake() {
		ss_main_fon = GetComponent<tk2dSlicedSprite>();
		tm_heroes = transform.Find("UpperCont/Heroes").GetComponent<tk2dTextMesh>();
		tm_crystals = transform.Find("MiddleCont/Crystals").GetComponent<tk2dTextMesh>();
		tm_stones = transform.Find("MiddleCont/Stones").GetComponent<tk2dTextMesh>();
		tm_gold = transform.Find("MiddleCont/Gold").GetComponent<tk2dTextMesh>();
		tm_usd_prize = transform.Find("DownCont/CostText").GetComponent<tk2dTextMesh>();
		acb = GetComponentInChildren<AvaContentBase>();
		GetComponent<tk2dUIItem>().OnClick += onClick;
	}

	/// <summary>
	/// Redraws on every enable, so a new id or a new bought state shows only after the tile is
	/// enabled again.
	/// </summary>
	void OnEnable() {
		draw();
	}

	void draw() {
		drawColors();
		var barrack_item_id = BankModel.barrackItemIdByDisposableOffer(disposable_offer_id);
		acb.updateStarsLevelAva(barrack_item_id, 0, 0);
		tk2dTextMeshExpands.scaledTextWith2Colors(tm_heroes, DialogsS.DLG_BUY_HOT_OFFERS_HEROES, TextGradient.LIME, HeroStrings.getHeroInfo(barrack_item_id).name);
		tm_usd_prize.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForDisposableOffer(disposable_offer_id));
		tk2dTextMeshExpands.scaledTextWith2Colors(tm_crystals, "+ {0}", TextGradient.WAX, BankModel.crystalsByDisposableOffer(disposable_offer_id));
		tk2dTextMeshExpands.scaledTextWith2Colors(tm_gold, "+ {0}", TextGradient.WAX, BankModel.goldByDisposableOffer(disposable_offer_id));
		tk2dTextMeshExpands.scaledTextWith2Colors(tm_stones, "+ " + DialogsS.DLG_BUY_HOT_OFFERS_STONES, TextGradient.WAX, BankModel.stonesCountByDisposableOffer(disposable_offer_id));
	}

	void drawColors() {
		var color = OfferCommon.productColor(disposable_offer_id);
		ss_main_fon.color = color;
	}

	void onClick() {
		Managers.dlgManager().AddDlgConfirmPayments((ProductId)disposable_offer_id);
	}

}
