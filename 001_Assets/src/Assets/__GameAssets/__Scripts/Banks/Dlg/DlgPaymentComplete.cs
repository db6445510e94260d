/*
 * Shows the purchase-complete message with bank suggestions for the bought product. init stores
 * whether the VIP level changed. Pressing OK closes this dialog and, only in that case, then
 * queues the VIP-level dialog.
 */
using System;
using UnityEngine;

public class DlgPaymentComplete : DlgBase 
{
	private bool vip_level_changed;
	BankSuggestionsUI bank_suggestion;
	
	protected override void Awake()
	{
		bank_suggestion = GetComponentInChildren<BankSuggestionsUI>();
		btn_ok.action_click += onBtnOk;
		
		base.Awake();
	}
	
	public void init(ProductId product_id, bool vip_level_changed) 
	{
		this.vip_level_changed = vip_level_changed;
		
		bank_suggestion.init(product_id, false, false);
		
		setSubtitle(String.Format(DialogsS.DLG_PURCHASE_COMPLETE, OfferCommon.productName(product_id)));
	}
	
	private void onBtnOk() 
	{
		closeDlg();
		
		if (vip_level_changed)
			Managers.dlgManager().addDlgVipLevelChanged();
	}
	
	protected override void onChangeLanguage()
	{
		setTitle(BaseS.CONGRATULATION);
		
		btn_ok.setName(BaseS.OK);
	}
}
