/*
 * Lets the player pick how many raid runs of a finished fight mission to launch, and sends that
 * count to the server. The count is kept in raids_count behind raidsCount, whose setter forces 1
 * below VIP level 2 and updates the counter text. updateContent sets each button's interactive
 * state from the count, the raid tickets and the VIP level, then clamps the count. It runs on
 * init, Start, OnEnable and every ticket-info event. After launch, battle results count the number
 * down until the last one opens the victory dialog.
 */
using UnityEngine;
using System;

public class DlgPrepareRaidBattle : DlgBase
{
	#region Constants

	private const byte BTN_DO_RAIDS_1_CNT = 10;
	/// <summary>
	/// Upper bound for one launch; the count is sent to the server as a byte, so this must stay
	/// under 256.
	/// </summary>
	private const byte RAIDS_MAX_CNT = 20;
	private const string STRING_MAX = "MAX";

	#endregion

	#region UI

	private ButtonScript btn_add_raids_count;
	private ButtonScript btn_minus_raids_count;
	private ButtonScript btn_do_raids_1;
	private ButtonScript btn_do_raids_2;
	private tk2dTextMesh txt_raid_tickets_cnt_title;
	private tk2dTextMesh txt_raids_cnt;
	private tk2dTextMesh txt_raids_cnt_title;
	private tk2dTextMesh txt_raid_description;

	#endregion

	#region Model
	//----------------PrepareBattleModel-----------------
	private MissionId mission_idx;
	private FightMissionDoneInfo m_state;
	//---------------------------------------------------
	private TicketAvaCountUI tacui;
	#endregion

	#region Logic

	private int raids_count = 1;
	/// <summary>
	/// OnEnable checks this so the first enable, which Unity runs before Start, leaves the refresh
	/// to Start.
	/// </summary>
	private bool is_started = false;

	#endregion

	#region Base

	protected override void Awake()
	{
		//UI
		btn_add_raids_count = transform.Find("ContentDlg/CountContent/CountSelector/BtnAddRaidsCount").GetComponent<ButtonScript>();
		btn_minus_raids_count = transform.Find("ContentDlg/CountContent/CountSelector/BtnMinusRaidsCount").GetComponent<ButtonScript>();
		btn_do_raids_1 = transform.Find("ContentDlg/CountContent/BtnDoRaids1").GetComponent<ButtonScript>();
		btn_do_raids_2 = transform.Find("ContentDlg/CountContent/BtnDoRaids2").GetComponent<ButtonScript>();
		txt_raid_tickets_cnt_title = transform.Find("ContentDlg/TextRaidTicketsCountTitile").GetComponent<tk2dTextMesh>();
		tacui = GetComponentInChildren<TicketAvaCountUI>();
		txt_raids_cnt = transform.Find("ContentDlg/CountContent/CountSelector/TextRaidsCount").GetComponent<tk2dTextMesh>();
		txt_raids_cnt_title = transform.Find("ContentDlg/CountContent/CountSelector/TextRaidsCountTitle").GetComponent<tk2dTextMesh>();
		txt_raid_description = transform.Find("ContentDlg/RaidDescriptionContent/DescriptionText").GetComponent<tk2dTextMesh>();
		//Logic
		btn_ok.action_click += onClickBtnBattle;
		btn_ok.onDownUIItem += onDownUIItemBtnOk;
		btn_add_raids_count.action_click += onClickBtnAddRaidsCount;
		btn_add_raids_count.onDownUIItem += onDownUIItemBtnRaidsCount;
		btn_minus_raids_count.action_click += onClickBtnMinusRaidsCount;
		btn_minus_raids_count.onDownUIItem += onDownUIItemBtnRaidsCount;
		btn_do_raids_1.action_click += () => setRaidCountTo(BTN_DO_RAIDS_1_CNT);
		btn_cancel.action_click += () => Managers.dlgManager().addDlgHelpItems(HelpChapterId.RESOURCES, HelpItemId.HELP_ITEM_4, true);
		btn_do_raids_1.onDownUIItem += onDownUIItemBtnDoRaids;
		// maxRaidsCount is read at click time, so this preset follows the current ticket count.
		btn_do_raids_2.action_click += () => setRaidCountTo(maxRaidsCount);
		btn_do_raids_2.onDownUIItem += onDownUIItemBtnDoRaids;
		sound_dlg_close = SoundUIId.NO_SOUND_ID;
		base.Awake();
	}

	public void initPrepareRaidBattle(FightMissionDoneInfo m_state)
	{
		this.m_state = m_state;
		mission_idx = m_state.getMissionId();
		Dbg.logFormat("DlgPrepareRaidBattle.initPrepareRaidBattle( map_id {0}, mission_id {1} )", mission_idx.map_id, mission_idx.mission_id);

		updateContent();
	}

	private void Start()
	{
		is_started = true;
		updateContent();
	}

	private void OnEnable()
	{
		// A count left at 0 after a finished run with VIP is reset to 1 when the dialog reopens.
		if(!canDecrementRaidsCount)
		{
			raidsCount = 1;
		}
		ClientEventManagerMain.onPersonTicketsInfo += updateContent;
		if(is_started)
		{
			updateContent();
		}
	}

	private void OnDisable()
	{
		ClientEventManagerMain.onPersonTicketsInfo -= updateContent;
		Managers.tipManager().closeStaticTip();
	}

	private void updateContent()
	{
		if(mission_idx != null)
		{
			setTitle(MissionNames.getMissionName(mission_idx, true));
		}
		btn_ok.setInteractive(hasEnoughRaidTickets);
		btn_add_raids_count.setInteractive(hasVipForCountChange && canIncrementRaidsCount);
		btn_minus_raids_count.setInteractive(hasVipForCountChange && canDecrementRaidsCount);
		btn_do_raids_1.setInteractive(isBtnInteractive(BTN_DO_RAIDS_1_CNT));
		btn_do_raids_2.setInteractive(isBtnInteractive(maxRaidsCount));
		tacui.setRaidTickets();
		// Runs last so that falling tickets shrink the count: a count of 12 with 5 tickets left
		// becomes 5.
		raidsCount = Math.Min(raidsCount, maxRaidsCount);
	}

	private int maxRaidsCount
	{
		get{
			// 0 tickets gives 1, 7 gives 7 and 35 gives 20. Because of the floor of 1, the MAX
			// preset still names a valid count, and isBtnInteractive keeps it disabled when there
			// are no tickets.
			return Math.Max(1, Math.Min(currentRaidTickets, RAIDS_MAX_CNT));
		}
	}

	private bool hasVipForCountChange
	{
		get{
			return GlobalCache.p_viewer.vip_info.vip_level >= 2;
		}
	}

	private bool canIncrementRaidsCount
	{
		get{
			// With 15 tickets the count stops at 15; with 40 tickets it stops at RAIDS_MAX_CNT.
			return raidsCount < currentRaidTickets && raidsCount < RAIDS_MAX_CNT;
		}
	}

	private bool canDecrementRaidsCount{
		get{
			return raidsCount > 1;
		}
	}

	private int raidsCount
	{
		get{ return raids_count; }
		set{
			raids_count = value;
			// Below the VIP level every assignment collapses to 1, so the count buttons and
			// presets change nothing.
			if(!hasVipForCountChange)
			{
				raids_count = 1;
			}
			txt_raids_cnt.text = string.Format("{0:00}", raids_count);
		}
	}

	private int currentRaidTickets
	{
		get{ return (int) GlobalCache.p_viewer.person_tickets_info.raid_tickets; }
	}

    private bool hasEnoughRaidTickets
    {
        get { return raidsCount <= currentRaidTickets; }
	}

	private void setRaidCountTo(int raids_count)
	{
		// Ignores a target that the tickets cannot pay for.
		if(currentRaidTickets < raids_count)
		{
			return;
		}
		raidsCount = raids_count;
		updateContent();
	}

	/// <summary>
	/// 10 tickets enable the preset for 10; 9 tickets do not.
	/// </summary>
	private bool isBtnInteractive(int raids_count)
	{
		if(!hasVipForCountChange)
		{
			return false;
		}
		return raids_count > 0 && !(currentRaidTickets < raids_count);
	}

	/// <summary>
	/// Runs once per battle result, and the count doubles as the number of results still expected.
	/// For 3 raids it goes 3, 2, 1, and the result seen at 1 unblocks the client, unsubscribes and
	/// opens the victory dialog.
	/// </summary>
	private void onBattleMainResult()
	{
		if(raidsCount == 1)
		{
			Managers.blockedGUI().unblockClient();
			desubscribe();
			Managers.dlgManager().addDlgVictoryRaid(CurState.last_raid_result, CurState.last_raid_awards);
		}
		raidsCount--;
	}

	/// <summary>
	/// Also hooked to breakConnection, so a lost connection removes both handlers.
	/// </summary>
	private void desubscribe()
	{
		ClientEventManagerBattle.onBattleMainResult -= onBattleMainResult;
		ClientEventManagerConnect.breakConnection -= desubscribe;
	}

	#endregion

	#region UiEvents

	private void onClickBtnAddRaidsCount()
	{
		if(!canIncrementRaidsCount)
		{
			return;
		}
		raidsCount++;
		updateContent();
	}

	/// <summary>
	/// The client stays blocked until onBattleMainResult sees the last result; the handlers are
	/// subscribed before the request goes out.
	/// </summary>
	private void onClickBtnBattle()
	{
		Managers.blockedGUI().blockClient();
		Managers.dlgManager().CloseAllDlg();
		Managers.mainCameraManager().setBlockMove(true, false);
		ClientEventManagerBattle.onBattleMainResult += onBattleMainResult;
		ClientEventManagerConnect.breakConnection += desubscribe;
		MissionModel.raidMissionBattle(m_state.fightMission.mapId, m_state.fightMission.missionId, (byte) raidsCount);
	}

	private void onClickBtnMinusRaidsCount()
	{
		if(!canDecrementRaidsCount)
		{
			return;
		}
		raidsCount--;
		updateContent();
	}

	/// <summary>
	/// Press handlers only give feedback: a VIP offer below level 2, or a tooltip when the tickets
	/// do not cover the current count. The click handlers are what change the count.
	/// </summary>
	private void onDownUIItemBtnDoRaids(tk2dUIItem uiitem)
	{
		if (!hasVipForCountChange) {
			Managers.dlgManager().AddDlgNeedVip(2, DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_VIP, DlgNeedMoney.VipDlgId.DEFAULT);
			return;
		}
		if (raidsCount <= 0 || currentRaidTickets < raidsCount) {
			Managers.tipManager().AddTooltipInfo(DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_TICKETS, uiitem);
			return;
		}
	}

	private void onDownUIItemBtnOk(tk2dUIItem uiitem)
	{
		if(!hasEnoughRaidTickets)
		{
			Managers.tipManager().AddTooltipInfo(DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_TICKETS, uiitem);
			return;
		}
	}

	private void onDownUIItemBtnRaidsCount(tk2dUIItem uiitem)
	{
		if(!hasVipForCountChange)
		{
			Managers.dlgManager().AddDlgNeedVip(2, DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_MISSING_VIP, DlgNeedMoney.VipDlgId.DEFAULT);
			return;
		}
	}

	/// <summary>
	/// Also closes any tooltip a press handler may have left open.
	/// </summary>
	public override void closeDlg()
	{
		base.closeDlg();
		Managers.tipManager().closeStaticTip();
	}

	#endregion

	protected override void onChangeLanguage()
	{
		btn_ok.setName(BaseS.TO_BATTLE);
		setSubtitle(DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_SUBTITLE);
		btn_do_raids_2.setName(STRING_MAX);
		txt_raids_cnt_title.text = DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_COUNT_TITLE;
		txt_raid_description.text = DialogsS.DLG_PREPARE_RAID_BATTLE_RAIDS_DESCRIPTION;
		txt_raid_tickets_cnt_title.text = DialogsS.DLG_PREPARE_RAID_BATTLE_RAID_TICKETS;
	}

}
