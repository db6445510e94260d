/*
 * Three buttons store the ALPHA, BETAZERO or PROD tester group in LocalSave and then close the
 * dialog. The button labels are fixed strings, not localized text.
 */
using UnityEngine;

public class DlgChooseTestingMode : DlgBase 
{
	public ButtonScript btn_third;

	protected override void Awake() 
	{
		btn_ok.action_click += onBtnAlpha;
		btn_cancel.action_click += onBtnBetaZero;
		btn_third.action_click += onBtnProd;
		base.Awake ();
	}

	private void onBtnAlpha()
	{
		LocalSave.testerGroupId = TesterGroupId.ALPHA;
		closeDlg();
	}

	private void onBtnBetaZero()
	{
		LocalSave.testerGroupId = TesterGroupId.BETAZERO;
		closeDlg();
	}

	private void onBtnProd()
	{
		LocalSave.testerGroupId = TesterGroupId.PROD;
		closeDlg();
	}

	protected override void onChangeLanguage()
	{
		setTitle(DialogsS.DLG_CHOOSE_MODE_TITLE);
		setSubtitle(DialogsS.DLG_CHOOSE_MODE_SUBTITLE);
		btn_ok.setName ("Alpha");
		btn_cancel.setName ("BetaZero");
		btn_third.setName ("Production");
	}
}
