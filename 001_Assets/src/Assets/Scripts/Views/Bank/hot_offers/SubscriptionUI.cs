/*
 * Shows one subscription tile whose texts and sprites are wired in the inspector. Title and
 * description are filled in Awake and again on each language change. The price or active label and
 * the tint are refreshed on each enable, and the avatar sprites are set once in Start.
 */
using UnityEngine;

public class SubscriptionUI : MonoBehaviour {

	public SubscriptionId subscription_id;
	public tk2dTextMesh description_text;
	public tk2dTextMesh title_text;
	public tk2dTextMesh cost_text;
	public tk2dSlicedSprite common_fon;
	public tk2dSlicedSprite ava_fon;
	public tk2dSlicedSprite[] ss_avas;

	void Awake() {
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
	}

	void OnEnable() {
		drawColors();
	}

	void Start() {
		// A non-empty ss_avas needs at least four entries, because showAvas reads indices 0 to 3.
		if (ss_avas.Length > 0) {
			System.Array.ForEach(ss_avas, ava => {
				Managers.spriteHelper().setSpriteMainLit(ava, OfferCommon.getSpriteName((ProductId)subscription_id));
			});
			OfferCommon.showAvas((ProductId)subscription_id, ss_avas[0].gameObject, ss_avas[1].gameObject, ss_avas[2].gameObject, ss_avas[3].gameObject);
		}
	}

	public void onClick() {
		Managers.dlgManager().AddDlgConfirmPayments((ProductId)subscription_id);
	}

	void drawColors() {
		// An active subscription replaces the price with the active label and sets both
		// backgrounds to boughtColor.
		bool is_subscriptied = BankModel.isSubscriptied(subscription_id);
		if (is_subscriptied) {
			cost_text.text = DialogsS.DLG_SUBSCRIPTION_ITEM_ACTIVE;
		} else {
			cost_text.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForSubscription(subscription_id));
		}
		var color = is_subscriptied ? OfferCommon.boughtColor() : OfferCommon.getSpriteColor((ProductId)subscription_id);
		common_fon.color = color;
		ava_fon.color = color;
	}

	void onChangeLanguage() {
		title_text.text = OfferCommon.productName((ProductId)subscription_id);
		var cpd = BankModel.crystalsPerDayBySubscription(subscription_id);
		var range = BankModel.subscriptionRange(subscription_id);
		tk2dTextMeshExpands.textWith3Colors(description_text, DialogsS.DLG_SUBSCRIPTION_ITEM_DESCR, TextGradient.WAX, cpd, TextGradient.LIME, range);
	}

}
