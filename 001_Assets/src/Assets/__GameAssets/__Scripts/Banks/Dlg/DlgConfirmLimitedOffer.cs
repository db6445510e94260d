/*
 * Shows a confirmation dialog for one limited offer and lets the player pay for it. show() fills
 * up to three hero slots, the gold and crystal awards, the price, the VIP bonus text, and either a
 * countdown or a bought label. It also stores offer_id, vip_points and is_bought, which
 * updateContent reads again when the language changes. Tapping OK starts a payment and waits for
 * the matching completion event, then closes the dialog. The countdown coroutine can start from
 * show or OnEnable, a null check stops a second one from starting, and OnDisable stops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DlgConfirmLimitedOffer : DlgBase {
	private tk2dTextMesh  tm_price;
	private tk2dTextMesh  tm_bought;
	private tk2dTextMesh  tm_timer;
	private tk2dTextMesh tm_vip_bonus;
	
	private AwardBaseUI gold_bonus;
	private AwardBaseUI crystal_bonus;
	
	private readonly List<HeroContent> hero_contents = new List<HeroContent>();
	
	LimitedOfferId offer_id;
	
	private Coroutine coroutine_update_time;
	
	private int     vip_points;
	private bool    is_bought;
	
	protected override void Awake()
	{
		tm_price  		= transform.Find("ContentDlg/DownCont/Price")    .GetComponent<tk2dTextMesh> ();
		tm_bought 		= transform.Find("ContentDlg/DownCont/IsBoughtText")    .GetComponent<tk2dTextMesh> ();
		tm_timer  		= transform.Find("ContentDlg/DownCont/Time")     .GetComponent<tk2dTextMesh> ();
		tm_vip_bonus 	= transform.Find("ContentDlg/VipText")     .GetComponent<tk2dTextMesh> ();
		
		hero_contents.Add(new HeroContent(transform.Find("ContentDlg/PrizeContent/HeroItem_1")));
		hero_contents.Add(new HeroContent(transform.Find("ContentDlg/PrizeContent/HeroItem_2")));
		hero_contents.Add(new HeroContent(transform.Find("ContentDlg/PrizeContent/HeroItem_3")));
		
		gold_bonus       = transform.Find("ContentDlg/PrizeContent/AwardBaseUI_1").GetComponent<AwardBaseUI>();
		crystal_bonus    = transform.Find("ContentDlg/PrizeContent/AwardBaseUI_2").GetComponent<AwardBaseUI>();
		
		btn_ok.action_click += onBuyItem;
		
		base.Awake();
	}
	
	private void onBuyItem() 
	{
		if (PaymentModel.initiatePayment((ProductId)offer_id))
		{
			// Removing before adding keeps a single subscription even if OK is pressed several
			// times while a payment is pending.
			ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
			ClientEventManagerPayments.onPaymentCompleted += onPaymentCompleted;
		}
	}
	
	private void onPaymentCompleted(ProductId product_id, bool vip_level_changed) 
	{
		// The completion event is shared by all products, so events for other products are ignored
		// and the handler stays subscribed.
		if (product_id != (ProductId)offer_id)
			return;
		
		ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
		
		closeDlg();
		
		// The VIP dialog is queued after this one closes.
		if (vip_level_changed)
			Managers.dlgManager().addDlgVipLevelChanged();
	}
	
	public void show(LimitedOfferId offer_id) 
	{
		this.offer_id = offer_id;
		
		var usd = BankModel.usdForLimited(offer_id);
		vip_points = BankModel.vipPoints(usd);
		
		is_bought = GlobalCache.p_viewer.offers.isLimitedOfferBought(offer_id);
		
		int index = 0;
		foreach (var barrack_item_id in BankModel.barrackItemIdsByLimitedOffer(offer_id))
		{
			// Only three hero slots exist, so any further barrack item ids from the offer are
			// skipped.
			if (hero_contents.Count <= index) 
				break;
			// The flag is true when the viewer already owns a unit for this barrack item, which
			// makes the slot show its frame and mask.
			hero_contents[index++].show(barrack_item_id, GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id) != null);
		}
		
		gold_bonus.     initAward(AwardBaseUIFactory.getTaskAwardGold(BankModel.goldForLimitedOffer(offer_id)));
		// The crystal amount depends on the viewer's current VIP level, so the same offer can show
		// different totals.
		crystal_bonus.  initAward(AwardBaseUIFactory.getTaskAwardCrystal(BankModel.allCrystalsByLimitedOffer(offer_id, GlobalCache.p_viewer.vip_info.vip_level)));
		
		showIsBought(is_bought);
		tm_timer.gameObject.SetActive(!is_bought);
		if (!is_bought) 
		{
			// OnEnable may already have started the timer, and the check stops a second coroutine
			// writing to the same text. The end callback does nothing here, while
			// DlgConfirmPayments passes closeDlg.
			if (coroutine_update_time == null)
			coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_timer, BankModel.timeToEndLimitedOffer, () => {}));
		}
		else 
		{
			tm_bought.text = DialogsS.DLG_BANK_TIME_IS_BOUGHT;
		}
		
		tm_price.text  = CommonUIFuncs.getBankUsdFormat(usd);
		
		updateContent();
		
		// The offer is reported as shown only while the viewer's shown flag is still false.
		if (!GlobalCache.p_viewer.offers.isLimitedOfferShown()) 
			PaymentModel.limitedOfferShown();
	}
	
	private void showIsBought(bool is_bought) 
	{
		btn_ok.gameObject.SetActive(!is_bought);
		
		tm_bought.gameObject.SetActive(is_bought);
		tm_price.gameObject.SetActive(!is_bought);
	}
	
	/// <summary>
	/// The text is cleared for a bought offer. Otherwise the points are added to the viewer's
	/// current points to find the level they would reach. If that equals the current level, the
	/// point count is shown with "VIP" in yellow; if not, the new level name is shown.
	/// </summary>
	public void vipPointsString(int vip_points, bool is_bought) 
	{
		if (is_bought) 
		{
			tm_vip_bonus.text = string.Empty;
			return;
		}
		
		var vip = GlobalCache.p_viewer.vip_info;
		
		byte new_level = 0;
		byte cur_level = 0;
		
		new_level = VipModel.nextLevelWithPoints(vip_points, vip.vip_points, vip.vip_level);
		cur_level = vip.vip_level;
		
		if (new_level == cur_level)
		{
			tk2dTextMeshExpands.textWith2Colors(tm_vip_bonus, DialogsS.DLG_BUY_CRYSTAL_CONFIRM_VIP_POINTS, vip_points, TextGradient.YELLOW, "VIP");
		}
		else
		{
			tk2dTextMeshExpands.textWith2Colors(tm_vip_bonus, DialogsS.DLG_BUY_CRYSTAL_CONFIRM_NEW_VIP, TextGradient.YELLOW, CommonUIFuncs.vipLevel(new_level));
		}
	}
	
	protected override void onChangeLanguage()
	{
		// The title and VIP text are rebuilt from the stored fields, so they follow the new
		// language without calling show again.
		setSubtitle(DialogsS.DLG_CONFIRM_LIMITED_OFFER_SUBTITLE);
		
		updateContent();
	}
	
	private void updateContent() 
	{
		setTitle(OfferCommon.productName((ProductId)offer_id));
		
		vipPointsString(vip_points, is_bought);
	}
	
	private void OnEnable()
	{
		if (coroutine_update_time == null)
		coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_timer, BankModel.timeToEndLimitedOffer, () => {}));
	}
	
	private void OnDisable()
	{
		// Stops the countdown while the dialog is hidden, and OnEnable's null check then decides
		// whether a new one starts.
		MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
	}
	
	/// <summary>
	/// Holds the avatar, soul frame, mask and name of one hero slot.
	/// </summary>
	private class HeroContent 
	{
		private tk2dSlicedSprite spr_ava;
		private tk2dSlicedSprite spr_frame;
		private tk2dUIMask mask;
		private tk2dTextMesh hero_name;
		
		public HeroContent(Transform trans) 
		{
			spr_ava = trans.Find("SoulAva").GetComponent<tk2dSlicedSprite>();
			// GetComponentsInChildren includes SoulAva's own sprite, so the avatar is skipped and
			// the next sliced sprite is taken as the frame.
			spr_frame = trans.Find("SoulAva").GetComponentsInChildren<tk2dSlicedSprite>().FirstOrDefault(x => x != spr_ava);
			mask = trans.GetComponentInChildren<tk2dUIMask>();
			hero_name = trans.GetComponentInChildren<tk2dTextMesh>();
		}
		
		public void show(BarrackItemId id, bool is_soul = false) 
		{
			Managers.spriteHelper().setSpriteAvaFromBIId(spr_ava, id);
			hero_name.text = HeroStrings.getHeroInfo(id).name;
			// The frame and mask are visible only when is_soul is true.
			spr_frame.gameObject.SetActive(is_soul);
			mask     .gameObject.SetActive(is_soul);
		}
	}
}
