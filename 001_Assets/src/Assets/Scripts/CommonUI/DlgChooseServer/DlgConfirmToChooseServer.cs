/*
 * Confirmation dialog: init sets the text and the action that OK runs. OK calls that action
 * directly, so init must come before any OK click.
 */
using UnityEngine;
using System;

public class DlgConfirmToChooseServer : DlgBase 
{
	private Action click_action;

	protected override void Awake() 
	{
		btn_ok.action_click += onBtnOkClick;
		base.Awake();
	}

	public void init(string title, string sub_title, Action click_action) 
	{
		this.click_action = click_action;
		setSubtitle(sub_title);
		setTitle(title);
	}

	private void onBtnOkClick()
	{
		click_action();
	}

	protected override void onChangeLanguage()
	{
		btn_ok.setName(DialogsS.DLG_PORTAL_MISSION_BTN_GO);
		btn_cancel.setName(BaseS.CANCEL);
	}
}
