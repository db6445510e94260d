/*
 * Error dialog whose OK runs every action queued by initDlgError, then disables itself and closes.
 * The optional cancel button instead refetches the server list. OnDisable re-enables OK for the
 * dialog's next use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DlgError : DlgBase 
{
	/// <summary>
	/// Actions accumulate across initDlgError calls until OK runs them all or cancel discards them.
	/// </summary>
	private List<Action> actions_click = new List<Action>();

	protected override void Awake() 
	{
		btn_ok.action_click += onBtnClick;
		btn_cancel.action_click += onBtnCancelClick;
		base.Awake ();
	}

	public void initDlgError(string title, string message, string btn_name, Action action_click, bool show_choose_server_btn)
	{
		setTitle(title);
		setSubtitle(message);
		btn_ok.setName(btn_name);

		btn_cancel.gameObject.SetActive(show_choose_server_btn);
		// Shifts OK 160 units left when the cancel button is visible, and centres it otherwise.
		btn_ok.moveInsideAnchorX(show_choose_server_btn? -160 : 0);

		if (action_click != null) 
		{
			Dbg.logFormat("DlgError.initDlgError( title {0}, message {1}, action_click.name {2} )", title, message, action_click.Method.Name);
			actions_click.Add(action_click);
		}
		printSomeLogs();
	}

	private void onBtnClick()
	{
		foreach (var item in actions_click) 
		{
			item();
		}
		clear();
		closeDlg();
	}

	private void onBtnCancelClick()
	{
		clear();
		ServerChooser.getServerInfos();
	}

	private void clear()
	{
		btn_ok.setInteractive (false);
		actions_click.Clear();
	}

	private void OnDisable()
	{
		btn_ok.setInteractive (true);
	}

	protected override void onChangeLanguage()
	{
		btn_cancel.setName(DialogsS.DLG_ERROR_BTN_CANCEL);
	}

	void printSomeLogs()
	{
		MyTime.print();
	}
}
