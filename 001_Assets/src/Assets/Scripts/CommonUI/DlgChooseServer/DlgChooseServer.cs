/*
 * Lists the known servers, lets the player pick one, then connects. init sorts the server infos by
 * descending id and spawns one row per server. It asks each server for its level; as each answer
 * arrives, its row is updated and the recommended server is re-selected. The OK button connects
 * directly or asks for confirmation first, depending on the server state. An added component
 * watches for a hidden sequence of screen-quadrant presses that offers a switch to the test
 * server.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DlgChooseServer : DlgBase 
{
	private tk2dTextMesh tm_head_name;
	private tk2dTextMesh tm_head_region;
	private tk2dTextMesh tm_head_ping;
	private tk2dTextMesh tm_head_lvl;
	private tk2dUIScrollableArea scroll;
	private GridLayout gl_cs;
	/// <summary>
	/// Filled in init in the same order as obtained_server_infos, so an index into one array also
	/// indexes the other.
	/// </summary>
	private ChooseServerUI[] cs_uis;
	private ChooseServerUI selected_cs_ui;
	private ChooseServerUI recommended_cs_ui;
	private ButtonScript bs_return_to_prod_server;
	private ServerInfo[] obtained_server_infos;

	protected override void Awake() 
	{
		// These lookups must run before base.Awake, which calls onChangeLanguage and writes to
		// these text meshes.
		tm_head_name = transform.Find ("ContentDlg/Content/Head/TextName").GetComponent<tk2dTextMesh >();
		tm_head_region = transform.Find ("ContentDlg/Content/Head/TextRegion").GetComponent<tk2dTextMesh >();
		tm_head_ping = transform.Find ("ContentDlg/Content/Head/TextPing").GetComponent<tk2dTextMesh >();
		tm_head_lvl = transform.Find ("ContentDlg/Content/Head/TextLvl").GetComponent<tk2dTextMesh >();

		scroll = transform.Find("ContentDlg/Content/ScrollContent").GetComponent<tk2dUIScrollableArea>();
		gl_cs = scroll.contentContainer.GetComponent<GridLayout>();

		bs_return_to_prod_server = transform.Find("ContentDlg/Content/BtnReturnToProdServer").GetComponent<ButtonScript>();
		bs_return_to_prod_server.action_click += onClickReturnToProdServer;

		gameObject.AddComponent<CipherForTestersComponent>();

		btn_ok.action_click += onClickBtnOk;
		btn_ok.onDownUIItem += onDownBtnOk;
		btn_cancel.action_click += onClickBtnCancel;
		btn_close.action_click += onCloseDlg;
		btn_cancel.beginInteractivityByTime(10f);

		base.Awake ();
	}

	void OnEnable()
	{
		bs_return_to_prod_server.gameObject.SetActive(ServerConnector.isConnectedToTestServerFromProd);
		// Stays true while the dialog is open; OnDisable sets it back to false.
		ServerConnector.system_called_disconnect = true;
	}
	
	void OnDisable()
	{
		// Unhooks every row before the rows go back to the pool, so reused rows don't call back
		// into this dialog.
		Array.ForEach(cs_uis,
		              (cs_ui) => { cs_ui.onDown -= onDownCsUI; });
		despawnItems(gl_cs);
		// OK stays disabled until a new row is selected.
		btn_ok.setInteractive(false);
		ServerConnector.system_called_disconnect = false;
	}

	public void init(List<ServerInfo> obtained_server_infos_list)
	{
		Dbg.logFormat("DlgChooseServer.init( List<ServerInfo> )");

		// The close button reconnects to the current server (onCloseDlg), so it only shows when
		// ServerChooser has a last server.
		btn_close.gameObject.SetActive(ServerChooser.hasLastServer);

		obtained_server_infos = obtained_server_infos_list.ToArray();

		// Sorts by descending server_id. With ids 1, 3 and 2 the rows come out as 3, 2, 1, and the
		// numbers passed to the rows' init count down from Length to 1.
		Array.Sort(obtained_server_infos, (cur, next) => { return next.server_id.CompareTo(cur.server_id); });

		cs_uis = new ChooseServerUI[obtained_server_infos.Length];
		for (int i = 0; i < obtained_server_infos.Length; i++) 
		{
			var server_info = obtained_server_infos[i];
			var choose_server_ui = spawnItem(ItemsUIIds.CHOOSE_SERVER, gl_cs.transform).GetComponent<ChooseServerUI>();
			choose_server_ui.onDown += onDownCsUI;
			choose_server_ui.init(server_info, obtained_server_infos.Length - i);
			cs_uis[i] = choose_server_ui;

			// server_info and choose_server_ui are declared inside the loop, so each callback
			// updates its own row. The update is wrapped in an Action for
			// ClientEventManagerBase.invoke rather than run inside the callback.
			server_info.onLevelAquired += () => 
			{
				Action act = () => {
					choose_server_ui.setLevel(server_info.level);
					choose_server_ui.setPing(server_info.ping_time);
					updateRecommended();
				};
				ClientEventManagerBase.invoke(act);
			};
			server_info.requestLevel();
		}
		// Runs once, after every row exists, so the layout and scroll length cover the whole list.
		gl_cs.updatePosAndContentLength(scroll);
	}

	private void onDownCsUI(int server_id)
	{
		var cs_ui = getChooseServerUIByServerId((ushort) server_id);
		// Pressing the row that is already selected changes nothing.
		if (cs_ui == selected_cs_ui) 
		{
			return;
		}

		updateSelected(cs_ui, server_id);
	}

	/// <summary>
	/// Runs each time a level arrives, so the selection moves to the current recommended server
	/// even if the player picked another row before then.
	/// </summary>
	private void updateRecommended()
	{
		var recommended_server_info = ServerChooser.getRecommendedServerInfo();
		if (recommended_server_info == null)
		{
			return;
		}

		var cs_ui = getChooseServerUIByServerId(recommended_server_info.server_id);
		if (cs_ui == null)
		{
			return;
		}

		updateSelected(cs_ui, recommended_server_info.server_id);

		// Clears the flag on the previous row so only one row shows as recommended.
		if (recommended_cs_ui != null)
		{
			recommended_cs_ui.setRecommended(false);
		}
		recommended_cs_ui = cs_ui;
		recommended_cs_ui.setRecommended(true);
	}

	/// <summary>
	/// Keeps a single selected row and enables OK once something is selected.
	/// </summary>
	private void updateSelected(ChooseServerUI new_selected_isi_ui, int server_id) 
	{
		if (selected_cs_ui != null)
		{
			selected_cs_ui.setSelected(false);
		}
		selected_cs_ui = new_selected_isi_ui;
		selected_cs_ui.setSelected(true);

		btn_ok.setInteractive (true);
	}

	/// <summary>
	/// Finds the info by id, then its position; because cs_uis shares the order, the caller can use
	/// that index directly.
	/// </summary>
	private int getIndexByServerId(ushort server_id)
	{
		var server_info = Array.Find(obtained_server_infos, 
		                             (server_info) => { return server_info.server_id == server_id; } );
		return Array.IndexOf(obtained_server_infos, server_info);
	}

	private ChooseServerUI getChooseServerUIByServerId(ushort server_id)
	{
		var index = getIndexByServerId(server_id);
		return cs_uis[index];
	}

	/// <summary>
	/// A server that isn't connected only flashes its status text. A server where the player
	/// already has a level connects and closes at once. Otherwise, overpopulated or closed servers
	/// always ask for confirmation. Any other status asks only if ServerChooser already has a
	/// started server.
	/// </summary>
	private void onClickBtnOk()
	{
		if (selected_cs_ui == null) 
		{
			return;
		}

		if(!selected_cs_ui.serverInfo.is_connected)
		{
			selected_cs_ui.tweenStatusText();
			return;
		}

		if (selected_cs_ui.serverInfo.hasLevel()) 
		{
			ServerChooser.connectToSelectedServer(selected_cs_ui.serverInfo.server_id);
			closeDlg();
		}
		else
		{
			// The confirmed path closes every dialog, including the confirmation opened below, not
			// just this one.
			Action act_confirmed = () => {
				ServerChooser.connectToSelectedServer(selected_cs_ui.serverInfo.server_id);
				Managers.dlgManager().CloseAllDlg();
			};

			switch (selected_cs_ui.serverInfo.serverStatus) 
			{
			case ServerInfo.ServerStatus.OVERPOPULATED:
				Managers.dlgManager().addDlgConfirmToChooseServer(DialogsS.DLG_CONFIRM_TO_CHOOSE_SERVER_TITLE, DialogsS.DLG_CONFIRM_TO_CHOOSE_SERVER_SUBTITLE, act_confirmed);
				break;

			case ServerInfo.ServerStatus.CLOSED:
				Managers.dlgManager().addDlgConfirmToChooseServer(DialogsS.DLG_CONFIRM_TO_CHOOSE_SERVER_TITLE, DialogsS.DLG_CONFIRM_TO_CHOOSE_SERVER_SUBTITLE, act_confirmed);
				break;

			default:
				if (ServerChooser.hasStartedServer()) 
				{
					Managers.dlgManager().addDlgConfirmToChooseServer(DialogsS.DLG_CONFIRM_TO_CHOOSE_SERVER_TITLE2, DialogsS.DLG_CONFIRM_TO_CHOOSE_SERVER_SUBTITLE2, act_confirmed);
				}
				else 
				{
					act_confirmed();
				}
				break;
			}
		}                                      
	}

	private void onDownBtnOk(tk2dUIItem uiitem)
	{
		Managers.tipManager().AddTooltipInfo(DialogsS.DLG_CHOOSE_SERVER_TYPE_BTN_OK_DOWN, uiitem);
	}

	private void onClickBtnCancel()
	{
		// Cancel fetches the server list again rather than closing the dialog.
		ServerChooser.getServerInfos();
	}

	private void onCloseDlg()
	{
		ServerChooser.connectToCurServer();
		closeDlg();
	}

	private void onClickReturnToProdServer()
	{
		setMeTester(false);
	}

	/// <summary>
	/// Static so the quadrant-code component can also call it. It closes every dialog, sets the
	/// flag and reconnects to main. It then saves ALPHA as the tester group when joining, or NONE
	/// when returning.
	/// </summary>
	public static void setMeTester(bool be_a_tester)
	{
		Managers.dlgManager().CloseAllDlg();
		ServerConnector.isConnectedToTestServerFromProd = be_a_tester;
		ServerConnector.tryConnectToMain();
		LocalSave.testerGroupId = be_a_tester? TesterGroupId.ALPHA : TesterGroupId.NONE;
	} 

	protected override void onChangeLanguage()
	{
		setTitle(DialogsS.DLG_CHOOSE_SERVER_TITLE);
		tm_head_name.text = DialogsS.DLG_CHOOSE_SERVER_NAME;
		tm_head_region.text = DialogsS.DLG_CHOOSE_SERVER_REGION;
		tm_head_ping.text = DialogsS.DLG_CHOOSE_SERVER_PING;
		tm_head_lvl.text = DialogsS.DLG_CHOOSE_SERVER_LEVEL;
		btn_ok.setName (DialogsS.DLG_CHOOSE_SERVER_BTN_NAME);
		btn_cancel.setName (DialogsS.DLG_CHOOSE_SERVER_BTN_NAME2);
		bs_return_to_prod_server.setName (DialogsS.DLG_CHOOSE_SERVER_BTN_NAME3);
	}

	/// <summary>
	/// Each new press records which screen quadrant the pointer is in. When the last twelve entries
	/// match the stored sequence, the history is cleared and a confirmation dialog offers to switch
	/// to the test server.
	/// </summary>
	class CipherForTestersComponent : MonoBehaviour
	{
		private enum CipherCodeAlphabet
		{
			LEFT_UPPER,
			RIGTH_UPPER,
			LEFT_DOWN,
			RIGTH_DOWN,
		}
		
		private CipherCodeAlphabet[] code_for_enter_test_server = 
		{
			CipherCodeAlphabet.LEFT_UPPER, 
			CipherCodeAlphabet.LEFT_DOWN, 
			CipherCodeAlphabet.LEFT_UPPER,
			CipherCodeAlphabet.LEFT_DOWN,
			CipherCodeAlphabet.RIGTH_UPPER, 
			CipherCodeAlphabet.RIGTH_DOWN, 
			CipherCodeAlphabet.RIGTH_UPPER,
			CipherCodeAlphabet.RIGTH_DOWN,
			CipherCodeAlphabet.LEFT_UPPER, 
			CipherCodeAlphabet.RIGTH_UPPER, 
			CipherCodeAlphabet.LEFT_DOWN,
			CipherCodeAlphabet.RIGTH_DOWN,
		};
		private List<CipherCodeAlphabet> input_storage = new List<CipherCodeAlphabet>();
		/// <summary>
		/// Edge detector: one entry per press, re-armed only once every touch or key is released.
		/// </summary>
		private bool can_update_pos = true;

		void OnEnable()
		{
			// Starts each opening of the dialog with an empty history.
			input_storage.Clear();
		}

		private void Update()
		{
			// Does nothing while already connected to the test server from production.
			if (ServerConnector.isConnectedToTestServerFromProd)
			{
				return;
			}

			if (Input.touchSupported)
			{
				if (Input.touchCount > 0)
				{
					if (can_update_pos == false)
					{
						return;
					}
					can_update_pos = false;
				}
				else
				{
					can_update_pos = true;
					return;
				}
			}
			else
			{
				// Input.anyKey also counts held mouse buttons, so clicks register on devices
				// without touch.
				if (Input.anyKey)
				{
					if (can_update_pos == false)
					{
						return;
					}
					can_update_pos = false;
				}
				else
				{
					can_update_pos = true;
					return;
				}
			}

			fillInputStorage();

			if (checkInputStorageForCode(code_for_enter_test_server))
			{	
				input_storage.Clear();

				Action act = () => { DlgChooseServer.setMeTester(true); };
				Managers.dlgManager().addDlgConfirmToChooseServer(DialogsS.DLG_SWITCH_TESTERS_SERVER_TITLE, DialogsS.DLG_SWITCH_TESTERS_SERVER_SUBTITLE, act);
			}
		}

		private bool checkInputStorageForCode(CipherCodeAlphabet[] code_for_enter_test_server)
		{
			// Compares the code backwards against the tail of the history. With 15 entries and a
			// 12-step code, k1 = 14 and k2 = 11, so code[11] meets entry 14 and code[0] meets
			// entry 3. Earlier entries are ignored.
			int k1 = input_storage.Count - 1;
			int k2 = code_for_enter_test_server.Length - 1;
			Dbg.logFormat("checkInputStorageForCode()   k1 {0}   k2 {1}", k1, k2);

			if (k2 > k1)
				return false;

			for (int i = k2, j; i >= 0; i--)
			{
				j = k1 - (k2 - i);
				if (code_for_enter_test_server[i] != input_storage[j])
				{
					return false;
				}
			}
			return true;
		}

		private void addToStorage(CipherCodeAlphabet value) 
		{
			Dbg.logFormat("DlgChooseServer.addToStorage( {0} )", value);
			input_storage.Add(value);
		}

		private void fillInputStorage()
		{
			// Unity screen y grows upward, so y below half the height is the lower half. A pointer
			// exactly on a midline counts as upper or right.
			if (Input.mousePosition.y < (Screen.height/2))
			{
				if (Input.mousePosition.x < (Screen.width/2))
				{
					addToStorage(CipherCodeAlphabet.LEFT_DOWN);
				}
				else
				{
					addToStorage(CipherCodeAlphabet.RIGTH_DOWN);
				}
			}
			else
			{
				if (Input.mousePosition.x < (Screen.width/2))
				{
					addToStorage(CipherCodeAlphabet.LEFT_UPPER);
				}
				else
				{
					addToStorage(CipherCodeAlphabet.RIGTH_UPPER);
				}
			}
		}
	}
}
