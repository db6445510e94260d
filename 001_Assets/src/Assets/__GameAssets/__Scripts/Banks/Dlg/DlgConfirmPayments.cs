/*
 * Shows a confirmation dialog for bank products of several kinds, and its arrows cycle through
 * products of the same family. init reads the product type and then sets the title, price, bought
 * state, tint and timer according to that type. The prev and next handlers step the numeric id,
 * wrap at the ends of the family, and call init again. Buying blocks the client GUI and subscribes
 * once to the payment-completed event. On completion it unblocks the GUI, closes this dialog or
 * all dialogs, and queues DlgPaymentComplete. closeDlg resets product_id to PI_DEFAULT, so
 * OnEnable runs init again only for a product that was not closed.
 */
using System;
using UnityEngine;

public class DlgConfirmPayments : DlgBase 
{
	private tk2dSlicedSprite ss_main_fon;
	
	private GameObject      go_arrows;
	
	private tk2dTextMesh    tm_price;
	private tk2dTextMesh    tm_bought;
	private tk2dTextMesh    tm_timer;
	
	private tk2dSlicedSprite    glow_0;
	private tk2dSlicedSprite    glow_1;
	
	private BankSuggestionsUI  bank_suggestions;
	
	/// <summary>
	/// Holds the time-to-end source for the countdown: the cheap source or the expensive source,
	/// chosen by the hot offer's type.
	/// </summary>
	private Func<TimeSpan> func_hot_offers;
	
	private Coroutine coroutine_update_time;
	
	private ProductId  product_id;
	private ProductType  product_type;
	
	/// <summary>
	/// Set only through showIsBought and passed on to the bank suggestions at the end of init.
	/// </summary>
	private bool             is_bought;
	
	protected override void Awake()
	{
		ss_main_fon 	     = transform.Find("ContentDlg")	            .GetComponent<tk2dSlicedSprite> ();
		go_arrows            	 = transform.Find("ContentDlg/Arrows").gameObject;
		tm_price  		    = transform.Find("ContentDlg/DownCont/Price")    .GetComponent<tk2dTextMesh> ();
		tm_bought 		    = transform.Find("ContentDlg/DownCont/IsBoughtText")     .GetComponent<tk2dTextMesh> ();
		tm_timer  		    = transform.Find("ContentDlg/DownCont/Time")     .GetComponent<tk2dTextMesh> ();
		
		glow_0 	 = CommonFuncsView.getChildrenByName(gameObject, "Glow_0").GetComponent<tk2dSlicedSprite> ();
		glow_1  = CommonFuncsView.getChildrenByName(gameObject, "Glow_1").GetComponent<tk2dSlicedSprite> ();
		
		bank_suggestions = GetComponentInChildren<BankSuggestionsUI>();
		
		btn_ok.action_click += onBuyItem;
		base.Awake();
	}
	
	private void OnEnable()
	{
		// If the dialog is reactivated without closeDlg, the last product is shown again with
		// fresh data. After closeDlg, the reset to PI_DEFAULT skips this step.
		if (product_id != ProductId.PI_DEFAULT)
			init(product_id);
	}
	
	/// <summary>
	/// init can run many times on the same instance through the arrows, so every branch sets the
	/// visible state again. The arrows are turned on first and are hidden again only in the
	/// subscription branch.
	/// </summary>
	public void init(ProductId product_id) 
	{
		this.product_id = product_id;
		
		product_type = BankModel.productType(product_id);
		
		setTitle(OfferCommon.productName(product_id));
		
		go_arrows.SetActive(true);
		
		if (product_type == ProductType.HOT_CHEAP_OFFER ||
		    product_type == ProductType.HOT_EXPENSIVE_OFFER) 
		{
			// This local shadows the field; the field is updated inside showIsBought.
			bool  is_bought = GlobalCache.p_viewer.offers.isHotOfferBought((HotOfferId)product_id);
			
			showIsBought(is_bought);
			
			tm_timer.gameObject.SetActive(!is_bought);
			if (!is_bought) 
			{
				func_hot_offers = product_type == ProductType.HOT_CHEAP_OFFER ? 
					(Func<TimeSpan>)BankModel.timeToEndHotCheapOffers : BankModel.timeToEndHotExpensiveOffers;
				// A new coroutine starts without checking for an old one. onNextOffer and
				// onPrevOffer stop the old timer before calling init, so only one countdown runs.
				// closeDlg is passed as the callback for when the countdown ends.
				coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_timer, func_hot_offers, closeDlg));
			}
			else 
			{
				tm_bought.text = DialogsS.DLG_BANK_TIME_IS_BOUGHT;
			}
			
			tm_price.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForHotOffer((HotOfferId)product_id));
		}
		else 
		{
			tm_timer.gameObject.SetActive(false);
			if (product_type == ProductType.BASIC_DISPOSABLE_OFFER ||
			    product_type == ProductType.BASIC_OFFER)
			{
				// Basic and basic disposable offers always show as not bought, with the buy button
				// and price visible.
				showIsBought(false);
				
				tm_price.text = CommonUIFuncs.getBankUsdFormat(product_type == ProductType.BASIC_DISPOSABLE_OFFER ? 
					               BankModel.usdForBasicDisposable((BasicDisposableOfferId)product_id) :
					               BankModel.usdForBasicOffer((BasicOfferId)product_id));
			}
			else if (product_type == ProductType.DISPOSABLE_OFFER) 
			{
				// The label text is set before showIsBought, so it is already correct if the label
				// becomes visible.
				tm_bought.text = DialogsS.DLG_BANK_TIME_IS_BOUGHT;
				showIsBought(GlobalCache.p_viewer.offers.isDisposableBought((DisposableOfferId)product_id));
				
				tm_price.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForDisposableOffer((DisposableOfferId)product_id));
			}
			else if (product_type == ProductType.SUBSCRIPTION ||
			         product_type == ProductType.SUBSCRIPTION_HOT)
			{
				var is_hot      = BankModel.isHotSubscription((SubscriptionId)product_id);
				var is_bought   = BankModel.isSubscriptied((SubscriptionId)product_id, is_hot);
				
				// The arrows are shown only for a hot subscription that is not yet active.
				go_arrows.SetActive(is_hot && !is_bought);
				
				tm_price.text = CommonUIFuncs.getBankUsdFormat(BankModel.usdForSubscription((SubscriptionId)product_id));
				
				if (is_bought)
				{
					// Only whole days are shown; for example, 2 days and 20 hours left gives 2.
					var days = is_hot ? BankModel.timeToEndCurHotSubscriptions().Days : BankModel.timeToEndBaseSubscriptions().Days;                                                           
					tm_bought.text = string.Format(DialogsS.DLG_BUY_SUBSCRIPTION_CONFIRM_TIMELEFT, TimeStringFormatFactory.getDays(days));
				}
				
				showIsBought(is_bought);
			}
		}
		
		// is_bought here is the field, because the locals of the same name are scoped to their
		// blocks. If the product type matches no branch, showIsBought is not called and the field
		// keeps its previous value.
		bank_suggestions.init(product_id, true, is_bought);
	}
	
	/// <summary>
	/// Records the bought state and tints the background and both glows with one color. The color
	/// is the bought color if the product is bought, and the product's own color if it is not.
	/// </summary>
	private void showIsBought(bool is_bought) 
	{
		this.is_bought = is_bought;
		btn_ok.gameObject.SetActive(!is_bought);
		
		tm_bought.gameObject.SetActive(is_bought);
		
		var color = is_bought ? OfferCommon.boughtColor() : 
			         OfferCommon.getSpriteColor(product_id, false);
		
		ss_main_fon 	     .color = color;
		glow_0	 .color = color;
		glow_1	 .color = color;
		
		tm_price.gameObject.SetActive(!is_bought);
	}
	
	private void onBuyItem() 
	{
		if (PaymentModel.initiatePayment(product_id))
		{
			// The GUI stays blocked until onPaymentCompleted unblocks it.
			Managers.blockedGUI().blockClient();
			ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
			ClientEventManagerPayments.onPaymentCompleted += onPaymentCompleted;
		}
	}
	
	private void onPaymentCompleted(ProductId product_id, bool vip_level_changed) 
	{
		// The product id is not checked, so the first completion event of any product ends the
		// wait and unsubscribes.
		ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
		
		Managers.blockedGUI().unblockClient();
		
		// В оффере подписки - закрываем любые открытые окна
		if (BankModel.isProductHotSubscription(product_id))
			Managers.dlgManager().CloseAllDlg();
		else 
			closeDlg();
		
		// The VIP flag is passed on so the completion dialog can open the VIP-level dialog after
		// it closes.
		Managers.dlgManager().addDlgPaymentComplete(product_id, vip_level_changed);
	}
	
	protected override void onChangeLanguage()
	{
		btn_ok.setName(BaseS.BUY);
		setSubtitle(DialogsS.DLG_BANK_YOU_WILL_GET);
	}
	
	public void onNextOffer() 
	{
		// The running countdown is stopped before init starts a new one. Product types not listed
		// in the switch leave the dialog unchanged.
		MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
		
		switch (product_type)
		{
			case ProductType.BASIC_OFFER	:
			case ProductType.BASIC_DISPOSABLE_OFFER	:
				onNextBasicOffer();
				break;
			case ProductType.HOT_CHEAP_OFFER	:
			case ProductType.HOT_EXPENSIVE_OFFER	:
				onNextHotOffer();
				break;
			case ProductType.DISPOSABLE_OFFER	:
				onNextDisposableOffer();
				break;
			case ProductType.SUBSCRIPTION_HOT:
			case ProductType.SUBSCRIPTION	:
				onNextSubscription();
				break;
		}
	}
	
	public void onPrevOffer() 
	{
		MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
		
		switch (product_type)
		{
			case ProductType.BASIC_OFFER	:
			case ProductType.BASIC_DISPOSABLE_OFFER	:
				onPrevBasicOffer();
				break;
			case ProductType.HOT_CHEAP_OFFER	:
			case ProductType.HOT_EXPENSIVE_OFFER	:
				onPrevHotOffer();
				break;
			case ProductType.DISPOSABLE_OFFER	:
				onPrevDisposableOffer();
				break;
			case ProductType.SUBSCRIPTION_HOT:
			case ProductType.SUBSCRIPTION	:
				onPrevSubscription();
				break;
		}
	}
	
	/// <summary>
	/// Steps back through the hot subscriptions only, wrapping from SI_HOT_1 to SI_HOT_4.
	/// </summary>
	private void onPrevSubscription() 
	{
		SubscriptionId subscription_id = (SubscriptionId)product_id;
		
		subscription_id = (SubscriptionId)((ushort)subscription_id - 1);
		
		if ((ushort)subscription_id < (ushort)SubscriptionId.SI_HOT_1)
		{
			subscription_id = SubscriptionId.SI_HOT_4;
		}
		
		init((ProductId)subscription_id);
	}
	
	private void onNextSubscription() 
	{
		SubscriptionId subscription_id = (SubscriptionId)product_id;
		
		subscription_id = (SubscriptionId)((ushort)subscription_id + 1);
		
		if ((ushort)subscription_id > (ushort)SubscriptionId.SI_HOT_4)
		{
			subscription_id = SubscriptionId.SI_HOT_1;
		}
		
		init((ProductId)subscription_id);
	}
	
	/// <summary>
	/// Navigation works in basic disposable ids. A basic offer is first mapped to its disposable
	/// counterpart, then the id is stepped by one and wraps from BDOI_6 to BDOI_2. The disposable
	/// offer is shown if it is not yet bought, and the matching basic offer is shown if it is. For
	/// example, next from BDOI_6 gives BDOI_2; if BDOI_2 is bought, the basic offer mapped from it
	/// is shown.
	/// </summary>
	private void onNextBasicOffer() 
	{
		var is_product_basic_disposable = BankModel.isProductBasicDisposable(product_id);
		
		BasicDisposableOfferId basic_disposable_offer_id = (BasicDisposableOfferId)(is_product_basic_disposable ? 
			                                                                            product_id : (ProductId)BankModel.getBasicDisposableByBasic((BasicOfferId)product_id));
		
		basic_disposable_offer_id = (BasicDisposableOfferId)((ushort)basic_disposable_offer_id + 1);
		if ((ushort)basic_disposable_offer_id > (ushort)BasicDisposableOfferId.BDOI_6) 
		{
			basic_disposable_offer_id = BasicDisposableOfferId.BDOI_2;
		}
		
		if (!GlobalCache.p_viewer.offers.isBasicDisposableBought((BasicDisposableOfferId)basic_disposable_offer_id))
		{
			init((ProductId)(basic_disposable_offer_id));
		}
		else
		{
			init((ProductId)BankModel.getBasicByBasicDisposable((BasicDisposableOfferId)basic_disposable_offer_id));
		}
	}
	
	/// <summary>
	/// This mirrors onNextBasicOffer, stepping down and wrapping from BDOI_2 to BDOI_6.
	/// </summary>
	private void onPrevBasicOffer() 
	{
		var is_product_basic_disposable = BankModel.isProductBasicDisposable(product_id);
		
		BasicDisposableOfferId basic_disposable_offer_id = (BasicDisposableOfferId)(is_product_basic_disposable ? 
			                                                                            product_id : (ProductId)BankModel.getBasicDisposableByBasic((BasicOfferId)product_id));
		
		basic_disposable_offer_id = (BasicDisposableOfferId)((ushort)basic_disposable_offer_id - 1);
		if ((ushort)basic_disposable_offer_id < (ushort)BasicDisposableOfferId.BDOI_2) 
		{
			basic_disposable_offer_id = BasicDisposableOfferId.BDOI_6;
		}
		
		if (!GlobalCache.p_viewer.offers.isBasicDisposableBought((BasicDisposableOfferId)basic_disposable_offer_id))
		{
			init((ProductId)(basic_disposable_offer_id));
		}
		else
		{
			init((ProductId)BankModel.getBasicByBasicDisposable((BasicDisposableOfferId)basic_disposable_offer_id));
		}
	}
	
	/// <summary>
	/// Disposable offers cycle DOI_1 to DOI_3 whether bought or not, and init shows the bought
	/// state.
	/// </summary>
	private void onPrevDisposableOffer() 
	{
		DisposableOfferId disposable_offer_id = (DisposableOfferId)product_id;
		
		disposable_offer_id = (DisposableOfferId)((ushort)disposable_offer_id - 1);
		if ((ushort)disposable_offer_id < (ushort)DisposableOfferId.DOI_1) 
		{
			disposable_offer_id = DisposableOfferId.DOI_3;
		}
		
		init((ProductId)disposable_offer_id);
	}
	
	private void onNextDisposableOffer() 
	{
		DisposableOfferId disposable_offer_id = (DisposableOfferId)product_id;
		
		disposable_offer_id = (DisposableOfferId)((ushort)disposable_offer_id + 1);
		if ((ushort)disposable_offer_id > (ushort)DisposableOfferId.DOI_3) 
		{
			disposable_offer_id = DisposableOfferId.DOI_1;
		}
		
		init((ProductId)disposable_offer_id);
	}
	
	/// <summary>
	/// Wrapping uses the bounds of the current family, so cheap offers cycle 1 to 4 and expensive
	/// offers cycle 1 to 4 without crossing into each other.
	/// </summary>
	private void onPrevHotOffer() 
	{
		HotOfferId hot_offer_id = (HotOfferId)product_id;
		
		hot_offer_id = (HotOfferId)((ushort)hot_offer_id - 1);
		
		if (product_type == ProductType.HOT_CHEAP_OFFER)
		{
			if ((ushort)hot_offer_id < (ushort)HotOfferId.HOI_CHEAP_1) 
			{
				hot_offer_id = HotOfferId.HOI_CHEAP_4;
			}
		}
		else 
		{
			if ((ushort)hot_offer_id < (ushort)HotOfferId.HOI_EXPENSIVE_1) 
			{
				hot_offer_id = HotOfferId.HOI_EXPENSIVE_4;
			}
		}
		
		init((ProductId)hot_offer_id);
	}
	
	private void onNextHotOffer() 
	{
		HotOfferId hot_offer_id = (HotOfferId)product_id;
		
		hot_offer_id = (HotOfferId)((ushort)hot_offer_id + 1);
		
		if (product_type == ProductType.HOT_CHEAP_OFFER)
		{
			if ((ushort)hot_offer_id > (ushort)HotOfferId.HOI_CHEAP_4) 
			{
				hot_offer_id = HotOfferId.HOI_CHEAP_1;
			}
		}
		else 
		{
			if ((ushort)hot_offer_id > (ushort)HotOfferId.HOI_EXPENSIVE_4) 
			{
				hot_offer_id = HotOfferId.HOI_EXPENSIVE_1;
			}
		}
		
		init((ProductId)hot_offer_id);
	}
	
	public override void closeDlg()
	{
		// Clearing the id stops OnEnable from showing a closed product again, so the next caller
		// must call init.
		product_id = ProductId.PI_DEFAULT;
		
		base.closeDlg();
	}
	
	private void OnDisable()
	{
		// Unsubscribing here means a hidden dialog does not react to completion events, and the
		// countdown stops with it.
		ClientEventManagerPayments.onPaymentCompleted -= onPaymentCompleted;
		MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_update_time);
	}
}
