/*
 * Creates, stacks, hides and re-shows the game's modal dialogs, and runs one shared blackout
 * sprite behind the topmost of them. Each public Add method calls AddDlg with a prefab loaded in
 * LoadPrefab and then initialises the returned component with its own arguments. AddDlg either
 * brings an already open dialog of the same name to the top or spawns a new one from the "Dlg"
 * pool. It then assigns the sorting layer and z depth for the dialog's stack position and moves
 * the blackout just behind it. dlg_show is the stack, with the top dialog last, and dlg_hide
 * records dialogs set aside by hideAllDlg until checkHideDlg restores them. Awake must run first,
 * because it loads the prefabs, finds the two scene containers and subscribes RemoveDlg to the
 * close event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DlgManager : MonoBehaviour {
	public DlgManager() {}

	/// <summary>
	/// Alpha the blackout colour is set to at the zero end of each tween in setBlackout; the other
	/// end uses the caller's alpha.
	/// </summary>
	private const float BLACKOUT_MIN_ALPHA = 0.0f;

	/// <summary>
	/// Scene object named "BlackoutCont", found in Awake. It is switched on and off, re-layered and
	/// moved in z to sit behind the top dialog.
	/// </summary>
	private GameObject gBlackoutCont;
	/// <summary>
	/// Sliced sprite on the blackout object; setBlackout reads its colour and tweens its alpha.
	/// </summary>
	private tk2dSlicedSprite slicedBlackoutCont;
	/// <summary>
	/// Scene object named "DialogsCont"; every Add method passes it to AddDlg as the parent for
	/// spawned dialogs.
	/// </summary>
	private GameObject gDialogsCont;

	/// <summary>
	/// Stack of open dialogs, with the top one last. A dialog stays in this list while it is
	/// deactivated by hideAllDlg, and leaves it only through RemoveDlg or CloseAllDlg.
	/// </summary>
	private List<DlgBase>  dlg_show = new List<DlgBase>();
	/// <summary>
	/// Hide records pushed by hideAllDlg, one per call that found dialogs open. checkHideDlg uses
	/// the last record and removes it once its dialog is back on top.
	/// </summary>
	private List<HideDlgStruct> dlg_hide = new List<HideDlgStruct>();

	/// <summary>
	/// Screen position of the last left mouse press, written by Update. AddDlg converts it to a
	/// world close position for dialogs and then resets it to zero.
	/// </summary>
	private Vector3 pos_close_dlg = Vector3.zero;
	/// <summary>
	/// One-shot override set by setCustomPosCloseDlg. AddDlg uses it instead of the mouse position
	/// for the next dialog opened with is_close_to_position.
	/// </summary>
	private Vector3 pos_close_dlg_custom = Vector3.zero;

	/// <summary>
	/// Depth step per stack slot. The dialog in slot n (1-based) gets z = -30 * n, so the third
	/// dialog sits at z = -90.
	/// </summary>
	private const int DLG_Z_DEPTH = -30;

	/// <summary>
	/// Scratch value shared by changeSortingLayer and setBlackout; each overwrites it before use,
	/// so it holds no lasting state.
	/// </summary>
	private int z_depth;

	/// <summary>
	/// True whenever the stack is non-empty, including while hideAllDlg has every dialog
	/// deactivated. Compare anyDlgShown.
	/// </summary>
	public bool AnyDlgOpened {
		get { return dlg_show.Count > 0; }
	}

	// Returns true if any dlg is shown, false if there are no dialogs or if all of them are already hidden
	public bool anyDlgShown {
		get { return dlg_show.Count > 0 && dlg_show[dlg_show.Count-1].gameObject.activeSelf;}
	}
	
	/// <summary>
	/// Fixed depths for dialogs placed on the "SystemMessages" layer by locateSystemDlg. They are
	/// whole multiples of DLG_Z_DEPTH: -270 is nine steps and -390 is thirteen.
	/// </summary>
	private const float DLG_EXIT_GAME_Z_DEPTH = -360.0f;
	private const float DLG_ERROR_Z_DEPTH = -330.0f;
	private const float DLG_CHOOSE_SERVER_Z_DEPTH = -300.0f;
	private const float DLG_SWITCH_TEST_SERVER_Z_DEPTH = -390.0f;
	private const float DLG_SETTING_Z_DEPTH = -270.0f;

	//////////////////////////////////////////////
	public void AddDlgSetting(int open_tab = 0) {
		// Opened with a close position. The cast below assumes that the prefab's DlgBase is a
		// DlgSetting.
		DlgBase new_dlg = AddDlg(prDlgSetting, gDialogsCont, true);

		if (new_dlg == null) {
			return;
		}

		// Only during the first tutorial stage is the settings dialog lifted onto the
		// system-messages layer at a fixed depth, instead of keeping its stack slot.
		if (Managers.tutorialManager().isFirstStageTutorial()) {
			locateSystemDlg(new_dlg, DLG_SETTING_Z_DEPTH);
		}

		(new_dlg as DlgSetting).changeTabs(open_tab);
	}

	public void AddDlgPrepareSetting() {
		AddDlg(prDlgPrepareSetting, gDialogsCont, false);
	}

	public void AddDlgAlchemy() {
		AddDlg(prDlgAlchemy, gDialogsCont, true);
	}

	public void AddDlgBuyOffersBasic() {
		AddDlgBuyOffers(DlgBuyOffersBasic.BuyOffersTabs.BasicOffers);
	}

	public void AddDlgBuyOffers(DlgBuyOffersBasic.BuyOffersTabs tab) {
		// The offers dialog is not opened at all below player level 3; the call simply does
		// nothing.
		if (!GlobalCache.p_viewer.hasNeededLevel(3)) {
			return;
		}

		// The in-app purchase manager is initialised before the dialog is spawned, so it is set up
		// by the time the dialog's init code runs.
		MyIAPManager.initialize();
		DlgBase new_dlg = AddDlg( prDlgBuyOffersBasic, gDialogsCont, true );
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgBuyOffersBasic).showTab(tab);
	}

	public void AddDlgConfirmPayments(ProductId product_id) {
		DlgBase new_dlg = AddDlg(prDlgConfirmPayments, gDialogsCont, true);

		if (new_dlg == null) {
			return;
		}

		(new_dlg as DlgConfirmPayments).init(product_id);
	}

	public void addDlgPaymentComplete(ProductId product_id, bool vip_level_changed) {
		DlgBase new_dlg = AddDlg(prDlgPaymentComplete, gDialogsCont, true);

		if (new_dlg == null) {
			return;
		}

		(new_dlg as DlgPaymentComplete).init(product_id, vip_level_changed);
	}

	public void addDlgConfirmLimitedOffer(LimitedOfferId offer_id) {
		MyIAPManager.initialize();
		DlgBase new_dlg = AddDlg( prDlgConfirmLimitedOffer, gDialogsCont, true );
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgConfirmLimitedOffer).show(offer_id);
	}

	public void addDlgVipInfo() {
		AddDlg( prDlgVipInfo, gDialogsCont, true );
	}

	public void addDlgVipLevelChanged() {
		AddDlg( prVipLevelChanged, gDialogsCont, true );
	}

	public void AddDlgCommon(string title, string message) {
		DlgBase new_dlg = AddDlg( prDlgCommon, gDialogsCont, true );
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgCommon).initDlgCommon(title, message);
	}

	public void addDlgErrorReconect(string title, string message, Action action_click = null, bool isContinue = false) {
		// Only one DlgError at a time: if one is already on the stack, this request is dropped.
		// The check uses the exact type.
		if (isDlgOpen(typeof(DlgError))) {
			return;
		}

		// The error dialog is opened without a close position. The "as" cast yields null if the
		// component is not a DlgError, and the null check then stops the method.
		DlgError new_dlg = AddDlg(prDlgError, gDialogsCont) as DlgError;
		if(new_dlg == null){
			return;
		}

		// Error dialogs leave their stack slot and go on the system-messages layer at z -330.
		locateSystemDlg(new_dlg, DLG_ERROR_Z_DEPTH);

		new_dlg.initDlgError(title, message, DialogsS.DLG_ERROR_BTN_OK, action_click, isContinue);
		// The OK button's timed interactivity is started with 10 seconds here, while AddDlgError
		// ends it instead. This is the only behaviour that differs between the two error paths
		// apart from the fixed button label.
		new_dlg.btn_ok.beginInteractivityByTime(10f);
	}

	public void AddDlgError(string title, string message, string btn_name, Action action_click = null, bool isContinue = false) {
		if (isDlgOpen(typeof(DlgError))) {
			return;
		}

		DlgError new_dlg = AddDlg(prDlgError, gDialogsCont) as DlgError;
		if(new_dlg == null){
			return;
		}

		locateSystemDlg(new_dlg, DLG_ERROR_Z_DEPTH);

		new_dlg.initDlgError(title, message, btn_name, action_click, isContinue);
		// Ends any timed interactivity a reused error dialog instance might still carry from
		// addDlgErrorReconect.
		new_dlg.btn_ok.endInteractivityByTime();
	}

	public void AddDlgNewLevel(LevelBase level_base, short last_level, int gold_count, int crystal_count) {
		DlgBase new_dlg = AddDlg(prDlgNewLevel, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgNewLevel).initDlgNewLevel(level_base, last_level, gold_count, crystal_count);
	}

	public void AddDlgNeedLevel(int need_level, int cur_level = -1, bool is_hero_level = false) {
		DlgBase new_dlg = AddDlg(prDlgNeeedLevel, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgNeedLevel).initDlgNeedLevel(need_level, cur_level, is_hero_level);
	}

	public void AddDlgNeedMoney(int need_gold = 0, int need_crystal = 0, bool can_close_when_go_bank = true) {
		DlgBase new_dlg = AddDlg(prDlgNeeedMoney, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgNeedMoney).initDlgNeedMoney(need_gold, need_crystal, can_close_when_go_bank);
	}

	public void AddDlgNeedVip(byte need_vip, string for_what_vip, DlgNeedMoney.VipDlgId vip_dlg_id = DlgNeedMoney.VipDlgId.DEFAULT) {
		// VIP levels above 15 are ignored, so 0 to 15 are the only accepted values.
		if (need_vip > 15) {
			return;
		}

		// Uses the same prefab as AddDlgNeedMoney. Because AddDlg matches open dialogs by name,
		// calling either method while the other's dialog is open reuses that instance and
		// re-initialises it.
		DlgBase new_dlg = AddDlg(prDlgNeeedMoney, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgNeedMoney).initNeedVip(need_vip, for_what_vip, true, vip_dlg_id);
	}

	public void addDlgViewAnotherPerson(HumanPerson another_person) {
		DlgBase new_dlg = AddDlg(prDlgViewAnotherPerson, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgViewAnotherPerson).init(another_person);
	}

	public void addDlgRankForRateView(RateRank rate_rank){
		DlgBase new_dlg = AddDlg(prDlgRankForRateView, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}
		
		(new_dlg as DlgRankForRateView).init(rate_rank);
	}

	public void addDlgEnterNickname() {
		DlgBase new_dlg = AddDlg(prDlgEnterNickname, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgEnterNickname).init();
	}

	public void addDlgChestPrize() {
		AddDlg(prDlgChestPrize, gDialogsCont, true);
	}

	public void addDlgChestPrizeOrder(List<TaskAwardBase> chest_prizes, ChestGeneralType type) {
		DlgBase new_dlg = AddDlg(prDlgChestPrizeOrder, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgChestPrizeOrder).init(chest_prizes, type);
	}

	public void AddDlgHallOfGlory() {
		AddDlg(prDlgHallOfGlory, gDialogsCont, true);
	}

	public void addDlgTasks() {
		DlgBase new_dlg = AddDlg(prDlgTasks, gDialogsCont, true);
		if(new_dlg == null){ 
			return;
		}

		(new_dlg as DlgTasks).init();
	}

	public void addNewAwards(List<AwardIdAndLevel> new_awards) {
		DlgBase new_dlg = AddDlg(prDlgNewAwards, gDialogsCont);
		if(new_dlg == null){ 
			return;
		}

		(new_dlg as DlgNewAwards).init(new_awards);
	}

	public void addDlgDailyQuestInfo(){
		AddDlg(prDlgDailyQuestInfo, gDialogsCont);
	}

	public void addDlgTasksQuest(int open_tab = 0) {
		DlgBase new_dlg = AddDlg(prDlgTasksQuest, gDialogsCont, true);
		if(new_dlg == null){ 
			return;
		}

		(new_dlg as DlgTasksQuest).changeTabs(open_tab);
	}

	public void AddDlgCallHero(BarrackItemId barrack_item_id, int gold_cost, byte color_level) {
		DlgBase new_dlg = AddDlg(prDlgCallUnit, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgCallHero).setCallHero(barrack_item_id, gold_cost, color_level);
	}

	public void AddDlgCallHeroForPayments(BarrackItemId barrack_item_id) {
		DlgBase new_dlg = AddDlg(prDlgCallUnit, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgCallHero).setCallHero(barrack_item_id, 0, 1, true);
	}

	public void AddDlgNewHero(BarrackItemId barrack_item_id) {
		DlgBase new_dlg = AddDlg(prDlgNewUnit, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgNewHero).setHero(barrack_item_id);
	}

	public void AddDlgSlotBuy(UnitHero unit) {
		DlgBase new_dlg = AddDlg(prDlgSlotBuy, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgBuySlot).setUnitHero(unit);
	}

	public void AddDlgBuyItem(ShopItem si, bool buy_to_unit, ShopChestUI shop_chest) {
		// The item dialogs pass time_alpha 0.5 and alpha 0.65, so their blackout tweens over 0.5
		// seconds and ends darker than the default 0.5. They are opened without a close position.
		DlgBase new_dlg = AddDlg(prDlgBuyItem, gDialogsCont, false, 0.5f, 0.65f);
		if ( new_dlg == null ) {
			return;
		}  

		(new_dlg as DlgBuyItem).init(si, buy_to_unit, shop_chest);
	}

	public void AddDlgCraftItem(ShopItem si, bool buy_to_unit, ShopChestUI shop_chest) {
		DlgBase new_dlg = AddDlg(prDlgCraftItem, gDialogsCont, false, 0.5f, 0.65f);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DLGCraftItem).init(si, buy_to_unit, shop_chest);
	}

	public void addDlgChangeOwner(UserItem user_item) {
		DlgBase new_dlg = AddDlg(prDlgChangeOwner, gDialogsCont, false, 0.5f, 0.65f);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgChangeOwner).init(user_item);
	}

	public void addDlgReqItemForCraftItems(ShopItem si) {
		DlgBase new_dlg = AddDlg(prDlgReqItemForCraftItems, gDialogsCont, false, 0.5f, 0.65f);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgReqItemForCraftItems).init(si);
	}

	public void AddDlgImproveWear(UserItem item_content, ShopChestUI chop_chest) {
		DlgBase new_dlg = AddDlg(prDlgImproveWear, gDialogsCont, false, 0.5f, 0.65f);
		if ( new_dlg == null ) {
			return;
		}  

		(new_dlg as DlgImproveWear).init(item_content, chop_chest);
	}

	public void AddDlgImproveWear(UserItem item_content, InventoryUI inventory_ui) {
		DlgBase new_dlg = AddDlg(prDlgImproveWear, gDialogsCont, false, 0.5f, 0.65f);
		if ( new_dlg == null ) {
			return;
		}  

		(new_dlg as DlgImproveWear).init(item_content, inventory_ui);
	}

	public void AddDlgIncItemLevel(UserItem user_item, GameObject go, Vector3 close_to_pos) {
		DlgBase new_dlg = AddDlg(prDlgImproveUserItem, gDialogsCont, true, 0.5f, 0.65f);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgImproveUserItem).init(user_item, go);
		new_dlg.setClosePosition(close_to_pos);
	}

	public void addDlgRunesChest(DlgTrophies.TrophiesTab tab_id = DlgTrophies.TrophiesTab.TT_RUNES) {
		DlgBase new_dlg = AddDlg(prDlgRunesChest, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}  

		(new_dlg as DlgTrophies).setTabTo(tab_id);
	}

	public void addDlgRuneItem(RuneItem ri, byte runeset_idx = 0, UnitHero unit = null) {
		DlgBase new_dlg = AddDlg(prDlgRuneItem, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}  

		(new_dlg as DlgRuneItem).initRuneItem(ri, runeset_idx, unit);
	}

	public void addDlgFindSoul(BarrackItemId barrack_item_id) {
		DlgBase new_dlg = AddDlg(prDlgFindSoul, gDialogsCont);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgFindSoul).init(barrack_item_id);
	}

	public void AddDlgInvictusArmor() {
		DlgBase new_dlg = AddDlg(prDlgInvictusArmor, gDialogsCont);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgInvictusArmor).initInvictusArmor();
	}

	public void addDlgMissionEnter(FightMissionDoneInfo m_state) {
		DlgBase new_dlg = AddDlg(prDlgMissionEnter, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgMissionEnter).initMissionEnter(m_state);
	}

	public void addDlgPortalEnter(PortalMissionDoneInfo m_state) {
		DlgBase new_dlg = AddDlg(prDlgPortalEnter, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgPortalMission).setMission(m_state);
	}

	public void addDlgTaskEnter(TaskMissionDoneInfo m_state) {
		DlgBase new_dlg = AddDlg(prDlgTaskEnter, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgTaskMission).init(m_state);
	}

	public void addDlgPrepareBattle(FightMissionDoneInfo m_state) {
		DlgBase new_dlg = AddDlg(prDlgPrepareBattle, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgPrepareBattle).initPrepareBattle(m_state);
	}

	public void addDlgPrepareRaid(FightMissionDoneInfo m_state) {
		DlgBase new_dlg = AddDlg(prDlgPrepareRaidBattle, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgPrepareRaidBattle).initPrepareRaidBattle(m_state);
	}

	public void AddDlgBattleMenu() {
		AddDlg(prDlgBattleMenu, gDialogsCont);
	}

	public void AddDlgEndCrusadersBattle() {
		AddDlg(prDlgEndCrusadersBattle, gDialogsCont);
	}

	public void AddDlgEndArenaBattle() {
		AddDlg(prDlgEndArenaBattle, gDialogsCont);
	}
		
	public void AddDlgEnemySurrendered(BigUid uid) {
		DlgBase new_dlg = AddDlg(prDlgEnemySurrendered, gDialogsCont);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgEnemySurrendered).init(uid);
	}

	public void addDlgVictoryRaid(List<BattleResult> battle_results, List<List<TaskAwardBase>> raid_awards) {
		DlgBase new_dlg = AddDlg(prDlgVictoryRaidMission, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgVictoryRaidMission).setBattleResults(battle_results, raid_awards);
	}

	public void addDlgVictory(BattleResult battle_result, BattleType battle_type) {
		// Two steps: pick the prefab for the battle type, then call that type's setBattleResult.
		// Battle types without a case get no dialog.
		DlgBase new_dlg = addDlgVictory(battle_type);
		if(new_dlg == null){
			return;
		}
		initDlgVictory(new_dlg, battle_result, battle_type);
	}

	/// <summary>
	/// Any case added here needs a matching case in initDlgVictory, otherwise the dialog opens
	/// without its result.
	/// </summary>
	private DlgBase addDlgVictory(BattleType battle_type) {
		switch(battle_type){
		case BattleType.ARENA_OFFLINE_BATTLE:
			return AddDlg(prDlgVictoryArenaOffline, gDialogsCont, true);
		case BattleType.ARENA_REALTIME_BATTLE_1x1:
			return AddDlg(prDlgVictoryArena1x1, gDialogsCont, true);
		case BattleType.CRUSADE_BATTLE:
			return AddDlg(prDlgVictoryCrusade, gDialogsCont, true);
		case BattleType.MISSION_BATTLE:
			return AddDlg(prDlgVictoryMission, gDialogsCont, true);
		default:
			return null;
		}
	}

	/// <summary>
	/// Each cast must match the prefab chosen for the same battle type in addDlgVictory. A
	/// mismatched cast gives null.
	/// </summary>
	private void initDlgVictory(DlgBase dlg, BattleResult battle_result, BattleType battle_type) {
		switch(battle_type){
		case BattleType.ARENA_OFFLINE_BATTLE:
			(dlg as DlgVictoryArenaOffline).setBattleResult(battle_result);
			break;
		case BattleType.ARENA_REALTIME_BATTLE_1x1:
			(dlg as DlgVictoryArena1x1).setBattleResult(battle_result);
			break;
		case BattleType.CRUSADE_BATTLE:
			(dlg as DlgVictoryCrusade).setBattleResult(battle_result);
			break;
		case BattleType.MISSION_BATTLE:
			(dlg as DlgVictoryMission).setBattleResult(battle_result);
			break;
		default:
			break;
		}
	}

	public void AddDlgBattleStatistics(List<UnitResult> units_results) {
		DlgBase new_dlg = AddDlg(prDlgBattleStatistics, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgBattleStatistic).initBattleStatistic(units_results);
	}

	public void AddDlgBuyWorkshopSlot() {
		AddDlg(prDlgBuyWorkshopSlot, gDialogsCont, true);
	}

	public void AddDlgSpeedUpWork(Work work) {
		DlgBase new_dlg = AddDlg(prDlgSpeedUpWork, gDialogsCont, true);
		if ( new_dlg == null ) {
			return;
		}

		(new_dlg as DlgSpeedUpWork).init(work);
	}

	public void AddDlgNewStones(StoneType stone_type) {
		DlgBase new_dlg = AddDlg(prDlgNewStones, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgNewStones).init(stone_type);	
	}

	public void AddDlgNeedStones(StoneType stone_type, int need_count) {
		DlgBase new_dlg = AddDlg(prDlgNeedStones, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgNeedStones).init(stone_type, need_count);	
	}

	public void AddDlgOrderStone(StoneType stone_type, int need_count) {
		DlgBase new_dlg = AddDlg( prDlgOrderStone, gDialogsCont, true );
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgOrderStone).init(stone_type, need_count);	
	}

	public void AddDlgChangeDefTeam() {
		AddDlg(prDLGChangeDefTeam, gDialogsCont, true) ;
	}

	public void AddDlgArenaBattleConfirm(Action start_fight) {
		DlgBase new_dlg = AddDlg(prDlgArenaBattleConfirm, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		(new_dlg as DlgArenaBattleConfirm).init(start_fight);
	}

	public void AddDlgWonYouList(WonYouList won_you_list) {
		DlgBase new_dlg = AddDlg(prDlgWonYouList, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgWonYouList).init(won_you_list);
	}

	public void addDlgBuyArena1x1Rate() {
		AddDlg( prDlgBuyArena1x1Rate, gDialogsCont, true);
	}

	public void addDlgPrepareBossBattle(byte mission_id) {
		DlgBase new_dlg = AddDlg( prDlgPrepareBossBattle, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgPrepareBossBattle).initPrepareBattle(mission_id);
	}

	public void addDlgBossPrize(byte bosses_won_count) {
		DlgBase new_dlg = AddDlg(prDlgBossPrize, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		(new_dlg as DlgBossPrize).initBossPrize(bosses_won_count);	
	}

	public void addDlgBossRules() {
		AddDlg( prDlgBossRules, gDialogsCont, true);
	}

	public void addDlgChangeCrusadeTeam() {
		AddDlg( prDlgChangeCrusadeTeam, gDialogsCont, true);
	}

	public void AddDlgCrusadeCompleted(bool is_defeated = false) {
		DlgBase new_dlg = AddDlg(prDlgCrusadeEnd, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgCrusadeEnd).initCrusadeCompleted(is_defeated);
	}

	public void AddDlgStartNewCrusade() {
		AddDlg(prDlgStartNewCrusade, gDialogsCont, true);
	}

	public void AddDlgCrusadeRules() {
		AddDlg(prDlgCrusadeRules, gDialogsCont, true);
	}
	
	public void addDlgUsePotions(PotionType potion_type) {
		DlgBase new_dlg = AddDlg(prDlgUsePotions, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgUsePotions).init(potion_type);
	}

	public void addDlgBuyEnergy() {
		AddDlg(prDlgBuyEnergy, gDialogsCont, true);
	}

	public void addDlgBuySkillPoints() {
		AddDlg(prDlgBuySkillPoints, gDialogsCont, true);
	}

	public void addDlgAwardToHero(TaskAwardShopItem task_award) {
		// All eight award methods share prDlgAwardCommon and differ only in the init overload. A
		// second award request while one is open reuses the same dialog and re-initialises it.
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if (new_dlg == null) {
			return;
		}

		(new_dlg as DlgAwardCommon).init(task_award);
	}

	public void addDlgAwardToHero(AwardId award_id, byte award_level, TaskAwardShopItem task_award) {
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgAwardCommon).init(award_id, award_level, task_award);
	}

	public void addDlgAwardTask(AwardId award_id, byte award_level, AwardStaticInfo asi){
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgAwardCommon).init(award_id, award_level, asi);
	}

	public void addDlgAwardTaskMission(TaskMissionDoneInfo m_state){
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgAwardCommon).init(m_state);
	}

	public void addDlgAwardPassedMap(byte map_id, byte for_stars) {
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgAwardCommon).init(map_id, for_stars);
	}

	public void addDlgAwardPassedMission(MissionId mission_idx, byte for_stars, int crystal_count) {
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgAwardCommon).init(mission_idx, for_stars, crystal_count);
	}

	public void AddDlgAwardCrusadeMap(NicePrize crusade_awards, byte last_crusade_mission_id) {
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgAwardCommon).init(crusade_awards, last_crusade_mission_id);
	}

	public void addDlgAwardInvictusArmor(InvictusArmorParts invictus_armor){
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}
		
		(new_dlg as DlgAwardCommon).init(invictus_armor);
	}

	public void addDlgAward(List<TaskAwardBase> awards, string descr, System.Action callback = null) {
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgAwardCommon).init(awards, descr, callback);
	}

	public void addDlgAwardRateRank(RateRank rate_rank, RankForRate old_rank, SByte old_rank_lvl) {
		DlgBase new_dlg = AddDlg(prDlgAwardCommon, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgAwardCommon).init(rate_rank, old_rank, old_rank_lvl);
	}

	/// <summary>
	/// Returns the dialog so the caller can work with it directly, or null when AddDlg refused, for
	/// example during a reconnect.
	/// </summary>
	public DlgExitFromGame addDlgExitFromGame() {
		DlgBase new_dlg = AddDlg(prDlgExitFromGame, gDialogsCont);
		if(new_dlg == null){
			return null;
		}
		locateSystemDlg(new_dlg, DLG_EXIT_GAME_Z_DEPTH);
		return new_dlg as DlgExitFromGame;
	}

	public void addDlgRateGame() {
		AddDlg(prDlgRateGame, gDialogsCont);
	}

	public void addDlgChooseServer(List<ServerInfo> obtained_server_infos_list) {
		DlgBase new_dlg = AddDlg(prDlgChooseServer, gDialogsCont);
		if(new_dlg == null){
			return;
		}

		locateSystemDlg(new_dlg, DLG_CHOOSE_SERVER_Z_DEPTH);
		(new_dlg as DlgChooseServer).init(obtained_server_infos_list);
	}

	public void addDlgConfirmToChooseServer(string title, string subtitle, Action click_action) {
		// init runs before locateSystemDlg here, the opposite order to the other system dialogs.
		// The layer and position are still set before the method returns.
		DlgConfirmToChooseServer new_dlg = AddDlg(prDlgConfirmToChooseServer, gDialogsCont) as DlgConfirmToChooseServer;
		if (new_dlg == null) {
			return;
		}
		new_dlg.init(title, subtitle, click_action);

		locateSystemDlg(new_dlg, DLG_SWITCH_TEST_SERVER_Z_DEPTH);
	}
	
	public void addDlgChooseTestingMode() {
		AddDlg(prDlgChooseTestingMode, gDialogsCont);
	}

	public void addDlgHelpChapters() {
		AddDlg(prDlgHelpChapters, gDialogsCont, true);
	}

	public void addDlgHelpItems(HelpChapterId chapter_id, HelpItemId help_item_id = HelpItemId.HELP_ITEM_0, bool from_dlg_help_chapers = true) {
		DlgBase new_dlg = AddDlg(prDlgHelpItems, gDialogsCont, true);
		if(new_dlg == null){
			return;
		}

		(new_dlg as DlgHelpItems).init(chapter_id, help_item_id, from_dlg_help_chapers);
	}

	public void addDlgPrizeCalendar() {
		AddDlg(prDlgPrizeCalendar, gDialogsCont, true);
	}

	public void addDlgPost() {
		AddDlg(prDlgPost, gDialogsCont, true);
	}

	public void addDlgChat() {
		AddDlg(prDlgChat, gDialogsCont, true);
	}

	/// <summary>
	/// Shares the prDlgChat prefab with addDlgChat, so an already open chat dialog is reused and
	/// switched to the given channel.
	/// </summary>
	public void addDlgChatWithChannel(IChatChannel channel) {
		DlgBase new_dlg = AddDlg(prDlgChat, gDialogsCont, true);
		if (new_dlg == null) {
			return;
		}

		(new_dlg as DlgChat).switchChannel(channel);
	}

	public void addDlgTechSupport() {
		AddDlg(prDlgTechSupport, gDialogsCont, true);
	}

	// LIFE_CYCLE
	//////////////////////////////////////////////
	void Awake() {
		// Prefabs must be loaded before anything can call an Add method.
		LoadPrefab();

		// The static close event reaches RemoveDlg, which is how a closing dialog leaves the
		// stack. OnDestroy removes this subscription.
		SkyViewEventManager.closeDlg += RemoveDlg;

		// Both containers are looked up by exact object name, and the code after this assumes both
		// exist in the scene.
		gBlackoutCont  = GameObject.Find("BlackoutCont");
		gDialogsCont = GameObject.Find("DialogsCont");
      
		slicedBlackoutCont = gBlackoutCont.GetComponent<tk2dSlicedSprite>();

		// The blackout is made active at start, and the deferred call below decides whether it
		// stays active.
		setBlackoutEnable(true);
		// A zero-delay coroutine defers disableBlackoutResize until after Awake.
		StartCoroutine(TweenUI.waitAndDo( 0.0f, disableBlackoutResize ));
	}

	/// <summary>
	/// Turns the blackout off unless a dialog is already visible, then removes its InsideAnchor
	/// component, so that component stops acting on the blackout from here on.
	/// </summary>
	private void disableBlackoutResize() {
		if (!anyDlgShown) {
			setBlackoutEnable(false);
		}
		Destroy(gBlackoutCont.GetComponent<InsideAnchor>());
	}

	/// <summary>
	/// Central open routine used by every Add method. It returns null during a reconnect; otherwise
	/// it returns the DlgBase now on top of the stack, either reused or newly spawned.
	/// </summary>
	private DlgBase AddDlg(GameObject _dlg, GameObject _root, bool is_close_to_position = false, float time_alpha = 0.0f, float alpha = 0.5f) {
		// While a reconnect is in progress no dialog opens, and every caller's null check turns
		// the request into a no-op.
		if (NetworkErrorProcessor.isNowReconnect) {
			return null;
		}

		// onAddDlg fires before the reuse check, so it fires for reused dialogs as well as new
		// ones.
		SkyViewEventManager.onAddDlg();

		DlgBase dlg_base = null;

		// Dialogs are matched by GameObject name, which is set to the prefab's name at spawn. So
		// each prefab can have at most one instance on the stack.
		for (int i = 0; i <  dlg_show.Count; ++i) {
			if (dlg_show[i].name == _dlg.name) {
				// The requested dialog is already on top, so it is returned unchanged. Its layer,
				// close position and the blackout are left as they are, and only the open event is
				// raised again.
				if(i == dlg_show.Count-1) {       // Open dlg previous time but not show 
					dlg_base = dlg_show[i];
					// dlgOpen is raised through a zero-delay coroutine, which lets the caller's
					// init code run first.
					StartCoroutine(TweenUI.waitAndDo(0f, () => {
						UIEventManager.dlgOpen(dlg_base);
					}));

					Dbg.logFormat("DLGManager.RestoreDlg( dlg_base {0} )", dlg_base.name);

					return dlg_base;                       
				} else {
					// The requested dialog is lower in the stack: swapDlg exchanges it with the
					// top one. Example: [A,B,C] with A requested becomes [C,B,A].
					dlg_base = swapDlg(i);
					StartCoroutine(TweenUI.waitAndDo(0f, () => {
						UIEventManager.dlgOpen(dlg_base);
					}));

					Dbg.logFormat("DLGManager.AddDlgUsePool( dlg_base {0} )", dlg_base.name);

					return dlg_base;
				}
			}
		}

		// Only a newly spawned dialog closes an open tip. The reuse paths above return before this
		// line.
		Managers.tipManager().closeTip();

		// New dialogs come from the "Dlg" pool under _root. SetParent with false then keeps the
		// spawned object's local transform values under the parent.
		GameObject gDlg = PoolManager.Pools["Dlg"].Spawn(_dlg, Vector3.zero, Quaternion.identity, _root.transform);
		gDlg.transform.SetParent(_root.transform, false);
		// The name is reset to the prefab's name so that the name match above finds this instance
		// next time.
		gDlg.name = _dlg.name;

		dlg_base = gDlg.GetComponent<DlgBase>();
		// The new dialog is pushed on top, so its 1-based slot is dlg_show.Count.
		dlg_show.Add(dlg_base);

		// When requested, the close position is the last mouse press or, if set, the one-shot
		// custom position. It is converted from screen to world coordinates through the tk2d
		// screen camera.
		if (is_close_to_position) {
			if (close_dlg_custom_pos) {
				pos_close_dlg = pos_close_dlg_custom;
			}
			dlg_base.setClosePosition(Managers.tk2dCamera().ScreenCamera.ScreenToWorldPoint(pos_close_dlg) );

			// Both the mouse position and the custom flag are reset after use. A later dialog
			// without a fresh press therefore converts screen point (0,0,0).
			pos_close_dlg = Vector3.zero;
			close_dlg_custom_pos = false;
		}

		// Example: with two dialogs already open, the new one is third and gets layer "DLGLayer2"
		// at z -90.
		changeSortingLayer(dlg_base, dlg_show.Count);
		
		// Every dialog below the new top that is flagged hide_of_another_dlg_open is deactivated;
		// the others stay visible behind the blackout.
		for (int i = 0; i < dlg_show.Count - 1; ++i) {
			setblackoutPrevDlg(dlg_show[i], false);
		}

		// Moves the blackout under the new top dialog and tweens it using this call's timing and
		// alpha.
		setBlackout(true, dlg_base, time_alpha, alpha);


		StartCoroutine( TweenUI.waitAndDo(0f, () => {
			UIEventManager.dlgOpen(dlg_base);
		}));

		Dbg.logFormat("DLGManager.AddDlgFirstTime( dlg_base {0} )", dlg_base.name);

		return dlg_base;
	}

	/// <summary>
	/// Runs when the static close event fires. The dialog leaves the stack, and the new top dialog,
	/// if there is one, is re-shown through checkHideDlg.
	/// </summary>
	private void RemoveDlg(DlgBase dlg_base) {
		Dbg.logFormat("DLGManager.RemoveDlg( dlg_base {0} )", dlg_base.name);

		dlg_show.Remove(dlg_base);

		// When the last dialog closes, the all-closed event fires and the blackout is switched off
		// and moved to its own layer.
		if (dlg_show.Count == 0) {
			SkyViewEventManager.allDlgsClosed();
			setBlackout(false);
		} else {
			// from_dlg is true here, so a pending hide record that was not reopened from another
			// dialog keeps the rest hidden and turns the blackout off.
			checkHideDlg(true);
		}

		Managers.tipManager().closeTip();
	}

	/// <summary>
	/// Asks every open dialog to close, then empties both the stack and all hide records, whatever
	/// the close calls did.
	/// </summary>
	public void CloseAllDlg() {
		Dbg.logFormat("DlgManager.CloseAllDlg()  dlg_show.Count {0}  dlg_hide.Count {1}", dlg_show.Count, dlg_hide.Count);
	
		// The loop runs over a copy because a foreach over dlg_show itself would throw if a
		// closeDlg call led to RemoveDlg changing the list.
		List<DlgBase> listDlgShow = new List<DlgBase>(dlg_show);

		foreach (DlgBase dlg in listDlgShow) {
			dlg.closeDlg();
		}

		dlg_show.Clear();
		dlg_hide.Clear();
	}

	/// <summary>
	/// Exact type comparison: a dialog whose class derives from the given type does not count as
	/// open.
	/// </summary>
	public bool isDlgOpen(System.Type type) {
		foreach (DlgBase dlg in dlg_show) {
			if (dlg.GetType() == type) {
				return true; 
			}
		}

		return false;
	}

	/// <summary>
	/// Seven dialog classes that count as bank dialogs for isAnyBankDlgOpen. Adding a bank dialog
	/// type means listing it here.
	/// </summary>
	private List<System.Type> bank_dlg_types = new List<Type> {
		typeof(DlgVipInfo),
		typeof(DlgVipLevelChanged),
		typeof(DlgAlchemy),
		typeof(DlgBuyOffersBasic),
		typeof(DlgConfirmPayments),
		typeof(DlgPaymentComplete),
		typeof(DlgConfirmLimitedOffer), 
	};

	/// <summary>
	/// True as soon as one listed type is on the stack, including dialogs that hideAllDlg has
	/// deactivated.
	/// </summary>
	public bool isAnyBankDlgOpen() {
		foreach (Type type in bank_dlg_types) {
			if (isDlgOpen(type)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Hides every dialog without removing it from the stack, and records the top one so
	/// checkHideDlg can bring it back later.
	/// </summary>
	public void hideAllDlg(bool reopened_from_another_dlg = true) {
		Dbg.log("DlgManager.hideAllDlg()");

		int dlg_counts = dlg_show.Count;

		if (dlg_counts > 0) {
			// The record keeps the top dialog, the caller's flag and the scene view location at
			// the moment of hiding; checkHideDlg restores that location.
			dlg_hide.Add(new HideDlgStruct(dlg_show[dlg_counts-1], reopened_from_another_dlg, Managers.scnManager().view_location));
		
			// Every dialog on the stack is deactivated, not only the top one, so anyDlgShown
			// becomes false.
			for (int i = 0; i < dlg_counts; ++i) {
				dlg_show[i].gameObject.SetActive(false);
			}
		}
		// The blackout is turned off even when no dialogs were open, in which case no record is
		// pushed.
		setBlackout(false);
	}

	/// <summary>
	/// Re-shows the top dialog and puts the blackout behind it, consuming the latest hide record
	/// when that record belongs to the top dialog. Does nothing when the stack is empty.
	/// </summary>
	public void checkHideDlg(bool from_dlg = false) {
		int dlg_counts = dlg_show.Count;

		if (dlg_counts <= 0) {
			return;
		}
		
		// The current top of the stack is the dialog to re-show.
		DlgBase prev_dlg = dlg_show[dlg_counts-1];

		if (dlg_hide.Count > 0) {
			HideDlgStruct hide_dlg = dlg_hide[dlg_hide.Count-1];

			// A close coming from a dialog (RemoveDlg) while the latest hide was not reopened from
			// another dialog keeps everything hidden. It fires allDlgsHide and removes the
			// blackout instead.
			if (from_dlg && !hide_dlg.reopened_from_another_dlg) {
				SkyViewEventManager.allDlgsHide();
				setBlackout(false);

				return;
			}

			// The record is consumed only when its dialog is on top again. Otherwise it stays for
			// a later call, and only the top dialog is re-shown below.
			if (hide_dlg.hide_dlg == prev_dlg) {
				// Switches the scene view back to the location stored when the dialogs were
				// hidden.
				Managers.scnManager().setViewScene(hide_dlg.last_location, SceneLocationId.LOC_MAINMENU);
				// When the restored dialog is not one that hides others, the dialog directly
				// beneath it is also reactivated. Example: stack [A,B] with B restored makes A
				// active too.
				if (!hide_dlg.hide_dlg.hide_of_another_dlg_open) {
					if (dlg_show.Count > 1) {
						dlg_show[dlg_counts-2].gameObject.SetActive(true);
					}
				}
				dlg_hide.Remove(hide_dlg);
			}
		}
		
		// Reactivates the top dialog and raises the reopen events, then moves the blackout behind
		// it using the default timing and alpha.
		setblackoutPrevDlg(prev_dlg);
		setBlackout(true, prev_dlg);
	}

	/// <summary>
	/// With enabled true, activates the dialog and raises both reopen events. With false,
	/// deactivates it only if its hide_of_another_dlg_open flag is set.
	/// </summary>
	private void setblackoutPrevDlg(DlgBase prev_dlg, bool enabled = true) {
		if (enabled) {
			prev_dlg.gameObject.SetActive(true);
			SkyViewEventManager.onDlgReopened(prev_dlg.gameObject);
			UIEventManager.dlgReOpened(prev_dlg);

		} else {
			if (prev_dlg.hide_of_another_dlg_open) {
				prev_dlg.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Enables or disables the blackout, tweens its alpha, and places it behind the top dialog. It
	/// runs on every add, close, hide and re-show that changes the blackout.
	/// </summary>
	private void setBlackout(bool enabled, DlgBase new_dlg = null, float time = 0.0f, float alpha = 0.5f) {
		// Depth of the current top slot. With two dialogs this is -60.
		z_depth = DLG_Z_DEPTH * dlg_show.Count;

		setBlackoutEnable(enabled);
		Color start_color = slicedBlackoutCont.color;
		Color end_color = slicedBlackoutCont.color;

		// Both colours keep the sprite's current RGB; only the alpha differs. The zero-alpha
		// colour is passed to tweenColor first and the target alpha second, over "time" seconds.
		start_color.a = alpha;
		end_color.a = BLACKOUT_MIN_ALPHA;

		// The tween also runs when enabled is false; with time 0 it takes no duration.
		StartCoroutine( TweenUI.tweenColor(slicedBlackoutCont, end_color, start_color, time) );

		// With a dialog, the blackout shares that dialog's sorting layer. Otherwise it returns to
		// its own "BlackoutCont" layer.
		if (enabled && new_dlg != null) {
			LayersManager.changeSortingLayer(gBlackoutCont, new_dlg.sorting_layer_name);
			// z + 10 puts the blackout 10 units toward positive z from the top dialog. Example
			// with two dialogs: top at -60, blackout at -50, first dialog at -30.
			gBlackoutCont.transform.localPosition = new Vector3(0f, 0f, z_depth+10);
		} else {
			LayersManager.changeSortingLayer(gBlackoutCont, "BlackoutCont");
			gBlackoutCont.transform.localPosition = new Vector3(0f, 0f, z_depth+10);
		}

		// Each layout change in this class ends with setFastMenu, here and in swapDlg.
		Managers.scnManager().setFastMenu();
	}

	/// <summary>
	/// Moves the dialog at dlg_id to the top by exchanging it with the current top, and updates
	/// only those two dialogs' layers and depths. The blackout is not touched here.
	/// </summary>
	private DlgBase swapDlg(int dlg_id) {
		DlgBase next_dlg = dlg_show[dlg_id];
		DlgBase prev_dlg = dlg_show[dlg_show.Count-1];

		// Example with [A,B,C] and dlg_id 0: A gets "DLGLayer2" at z -90, and C gets "DLGLayer0"
		// at z -30.
		changeSortingLayer(next_dlg, dlg_show.Count);
		changeSortingLayer(prev_dlg, dlg_id  +1);

		// After the swap the list order matches the new layers; dialogs between the two keep their
		// slots.
		dlg_show[dlg_id] = prev_dlg;
		dlg_show[dlg_show.Count-1] = next_dlg;

		next_dlg.gameObject.SetActive(true);
		
		// The dialog pushed down is hidden only if it is flagged to hide when another dialog
		// opens.
		if (prev_dlg.hide_of_another_dlg_open) {
			prev_dlg.gameObject.SetActive(false);
		}

		Managers.scnManager().setFastMenu();

		return next_dlg;
	}

	/// <summary>
	/// idx_dlg is the 1-based slot. The layer name uses idx_dlg - 1, so slot 1 is "DLGLayer0" at z
	/// -30.
	/// </summary>
	private void changeSortingLayer(DlgBase dlg_base, int idx_dlg) {
		z_depth = DLG_Z_DEPTH * idx_dlg;
		// Sorting layers "DLGLayer0", "DLGLayer1" and so on must exist in the project's layer
		// settings for each stack depth reached.
		dlg_base.changeSortingLayer(string.Format("DLGLayer{0}", idx_dlg - 1));
		dlg_base.transform.position = new Vector3(0f, 0f, z_depth);
	}

	/// <summary>
	/// Takes a dialog out of the slot scheme: a fixed layer plus one of the fixed depth constants.
	/// The blackout still follows the stack slot, not this depth.
	/// </summary>
	private void locateSystemDlg(DlgBase dlg_base, float depth) {
		dlg_base.changeSortingLayer("SystemMessages");
		dlg_base.transform.position = new Vector3(0f, 0f, depth);
	}

	/// <summary>
	/// Only calls SetActive when the state actually changes.
	/// </summary>
	public void setBlackoutEnable(bool enabled) {
		if (gBlackoutCont.activeSelf != enabled) { 
			gBlackoutCont.SetActive(enabled);
		}
	}
	
	/// <summary>
	/// Set by setCustomPosCloseDlg and cleared by the next AddDlg that uses a close position.
	/// </summary>
	private bool close_dlg_custom_pos = false;

	/// <summary>
	/// Call this just before an Add method that uses a close position; the value is used once and
	/// then dropped.
	/// </summary>
	public void setCustomPosCloseDlg(Vector3 pos) {
		close_dlg_custom_pos = true;
		pos_close_dlg_custom = pos;
	}

	/// <summary>
	/// Keeps the screen position of the latest left mouse press, which AddDlg uses as the default
	/// close position.
	/// </summary>
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			pos_close_dlg = Input.mousePosition;
		}
	}

	#region Prefabs
	/// <summary>
	/// Prefab templates filled once by LoadPrefab. AddDlg matches open dialogs by these prefabs'
	/// names, so methods that pass the same field share one dialog instance.
	/// </summary>
	private GameObject prDlgSetting;
	private GameObject prDlgPrepareSetting;

	private GameObject prDlgVipInfo;
	private GameObject prVipLevelChanged;
	private GameObject prDlgAlchemy;
	private GameObject prDlgBuyOffersBasic;
	private GameObject prDlgConfirmPayments;
	private GameObject prDlgPaymentComplete;
	private GameObject prDlgConfirmLimitedOffer;

	private GameObject prDlgCommon;
	private GameObject prDlgError;

	private GameObject prDlgNewLevel;
	private GameObject prDlgNeeedLevel;

	private GameObject prDlgNeeedMoney;

	private GameObject prDlgViewAnotherPerson;
	private GameObject prDlgRankForRateView;

	private GameObject prDlgEnterNickname;

	private GameObject prDlgChestPrize;
	private GameObject prDlgChestPrizeOrder;

	private GameObject prDlgHallOfGlory;

	private GameObject prDlgTasks;
	private GameObject prDlgTasksQuest;
	private GameObject prDlgNewAwards;
	private GameObject prDlgDailyQuestInfo;

	private GameObject prDlgCallUnit;
	private GameObject prDlgNewUnit;
	private GameObject prDlgSlotBuy;

	private GameObject prDlgBuyItem;
	private GameObject prDlgImproveWear;
	private GameObject prDlgImproveUserItem;
	private GameObject prDlgCraftItem;
	private GameObject prDlgReqItemForCraftItems;
	private GameObject prDlgChangeOwner;
		
	private GameObject prDlgRunesChest;
	private GameObject prDlgRuneItem;
	
	private GameObject prDlgFindSoul;

	private GameObject prDlgInvictusArmor;

	private GameObject prDlgMissionEnter;
	private GameObject prDlgPortalEnter;
	private GameObject prDlgTaskEnter;
	private GameObject prDlgPrepareBattle;
	private GameObject prDlgPrepareRaidBattle;
	private GameObject prDlgBattleMenu;
	private GameObject prDlgEndCrusadersBattle;
	private GameObject prDlgEndArenaBattle;
	private GameObject prDlgEnemySurrendered;

	private GameObject prDlgVictoryMission;
	private GameObject prDlgVictoryArenaOffline;
	private GameObject prDlgVictoryArena1x1;
	private GameObject prDlgVictoryCrusade;
	private GameObject prDlgBattleStatistics;
	private GameObject prDlgVictoryRaidMission;

	private GameObject prDlgBuyWorkshopSlot;
	private GameObject prDlgSpeedUpWork;
	private GameObject prDlgNewStones;
	private GameObject prDlgNeedStones;
	private GameObject prDlgOrderStone;


	private GameObject prDLGChangeDefTeam;
	private GameObject prDlgArenaBattleConfirm;
	private GameObject prDlgWonYouList;
	private GameObject prDlgBuyArena1x1Rate;

	private GameObject prDlgPrepareBossBattle;
	private GameObject prDlgBossPrize;
	private GameObject prDlgBossRules;
	private GameObject prDlgChangeCrusadeTeam;
	private GameObject prDlgCrusadeEnd;
	private GameObject prDlgStartNewCrusade;
	private GameObject prDlgCrusadeRules;


	private GameObject prDlgUsePotions;
	private GameObject prDlgBuyEnergy;
	private GameObject prDlgBuySkillPoints;

	private GameObject prDlgAwardCommon;

	private GameObject prDlgExitFromGame;
	private GameObject prDlgRateGame;

	private GameObject prDlgChooseServer;
	private GameObject prDlgConfirmToChooseServer;
	private GameObject prDlgChooseTestingMode;

	private GameObject prDlgHelpChapters;
	private GameObject prDlgHelpItems;

	private GameObject prDlgPrizeCalendar;
	
	private GameObject prDlgPost;

	private GameObject prDlgChat;
	private GameObject prDlgTechSupport;
	
	/// <summary>
	/// Each path is relative to a Resources folder. Resources.Load returns null when no asset is
	/// found at a path, so every Add method depends on its asset being present under that name.
	/// </summary>
	private void LoadPrefab() {
		prDlgSetting = (GameObject)Resources.Load("UIPrefabs/Dialogs/Setting/DLGSettingLit");
		prDlgPrepareSetting = (GameObject)Resources.Load("UIPrefabs/Dialogs/Setting/DLGPrepareSettingLit"); 

		prDlgVipInfo = (GameObject)Resources.Load("UIPrefabs/Dialogs/Bank/DLGVipInfo");
		prVipLevelChanged = (GameObject)Resources.Load("UIPrefabs/Dialogs/Bank/DLGVipLevelChanged");
		prDlgAlchemy = (GameObject)Resources.Load("UIPrefabs/Dialogs/Bank/DLGAlchemy");
		prDlgBuyOffersBasic = (GameObject)Resources.Load("UIPrefabs/Dialogs/Bank/DLGBuyOffersBasic");
		prDlgConfirmPayments = (GameObject)Resources.Load("UIPrefabs/Dialogs/Bank/DLGConfirmPayments");
		prDlgPaymentComplete = (GameObject)Resources.Load("UIPrefabs/Dialogs/Bank/DLGPaymentComplete");
		prDlgConfirmLimitedOffer = (GameObject)Resources.Load("UIPrefabs/Dialogs/Bank/DLGConfirmLimitedOffer");

		prDlgCommon = (GameObject)Resources.Load("UIPrefabs/Dialogs/Common/DLGCommonLit");
		prDlgError = (GameObject)Resources.Load("UIPrefabs/Dialogs/Common/DLGErrorLit");

		prDlgNewLevel = (GameObject)Resources.Load("UIPrefabs/Dialogs/Level/DLGNewLevelLit");
		prDlgNeeedLevel = (GameObject)Resources.Load("UIPrefabs/Dialogs/Level/DLGNeedLevelLit");

		prDlgNeeedMoney = (GameObject)Resources.Load("UIPrefabs/Dialogs/Money/DLGNeedMoneyLit");

		prDlgViewAnotherPerson = (GameObject)Resources.Load("UIPrefabs/Dialogs/Person/DLGViewAnotherPerson");
		prDlgRankForRateView = (GameObject)Resources.Load("UIPrefabs/Dialogs/Person/DLGRankForRateView");

		prDlgEnterNickname = (GameObject)Resources.Load("UIPrefabs/Dialogs/Nickname/DLGEnterNicknameLit");

		prDlgChestPrize = (GameObject)Resources.Load("UIPrefabs/Dialogs/ChestPrize/DLGChestPrizeLit");
		prDlgChestPrizeOrder = (GameObject)Resources.Load("UIPrefabs/Dialogs/ChestPrize/DLGChestPrizeOrderLit");

		prDlgHallOfGlory = (GameObject)Resources.Load("UIPrefabs/Dialogs/HallOfGlory/DLGHallOfGloryLit");

		prDlgTasks = (GameObject)Resources.Load("UIPrefabs/Dialogs/Task/DLGTasksLit");
		prDlgTasksQuest = (GameObject)Resources.Load("UIPrefabs/Dialogs/Task/DLGTasksQuestLit");
		prDlgNewAwards = (GameObject)Resources.Load("UIPrefabs/Dialogs/Task/DLGNewAwards");
		prDlgDailyQuestInfo = (GameObject)Resources.Load("UIPrefabs/Dialogs/Task/DLGDailyQuestInfo");

		prDlgCallUnit = (GameObject)Resources.Load("UIPrefabs/Dialogs/Unit/DLGCallUnitLit");
		prDlgNewUnit = (GameObject)Resources.Load("UIPrefabs/Dialogs/Unit/DLGNewUnitLit"); 
		prDlgSlotBuy = (GameObject)Resources.Load("UIPrefabs/Dialogs/Unit/DLGBuySlotLit");

		prDlgBuyItem = (GameObject)Resources.Load("UIPrefabs/Dialogs/Item/DLGBuyItemLit");
		prDlgImproveWear = (GameObject)Resources.Load("UIPrefabs/Dialogs/Item/DLGImproveWearLit");
		prDlgImproveUserItem = (GameObject)Resources.Load("UIPrefabs/Dialogs/Item/DLGImproveUserItem");
		prDlgCraftItem = (GameObject)Resources.Load("UIPrefabs/Dialogs/Item/DLGCraftItemLit");
		prDlgReqItemForCraftItems = (GameObject)Resources.Load("UIPrefabs/Dialogs/Item/DLGReqItemForCraftItems");
		prDlgChangeOwner = (GameObject)Resources.Load("UIPrefabs/Dialogs/Item/DLGChangeOwner");

		prDlgRunesChest = (GameObject)Resources.Load("UIPrefabs/Dialogs/Trophies/DLGTrophies");
		prDlgRuneItem = (GameObject)Resources.Load("UIPrefabs/Dialogs/Rune/DLGRuneItemLit");

		prDlgFindSoul = (GameObject)Resources.Load("UIPrefabs/Dialogs/Soul/DLGFindSoulLit");

		prDlgInvictusArmor = (GameObject)Resources.Load("UIPrefabs/Dialogs/InvictusArmor/DLGInvictusArmor");

		prDlgMissionEnter = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattlePrepare/DLGMissionEnterLit");
		prDlgPortalEnter = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattlePrepare/DLGPortalEnterLit");
		prDlgTaskEnter = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattlePrepare/DLGTaskEnterLit");
		prDlgPrepareBattle = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattlePrepare/DLGPrepareBattleLit");
		prDlgPrepareRaidBattle = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattlePrepare/DLGPrepareRaidBattleLit");
		prDlgBattleMenu = (GameObject)Resources.Load("UIPrefabs/Dialogs/Battle/DLGBattleMenuLit");
		prDlgEndCrusadersBattle = (GameObject)Resources.Load("UIPrefabs/Dialogs/Battle/DLGEndCrusadersBattle");
		prDlgEndArenaBattle = (GameObject)Resources.Load("UIPrefabs/Dialogs/Battle/DLGEndArenaBattle");
		prDlgEnemySurrendered = (GameObject)Resources.Load("UIPrefabs/Dialogs/Battle/DLGEnemySurrendered");

		prDlgVictoryMission = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattleResult/DlgVictoryMission");
		prDlgVictoryArenaOffline = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattleResult/DlgVictoryArenaOffline");
		prDlgVictoryArena1x1 = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattleResult/DLGVictoryArena1x1");
		prDlgVictoryCrusade = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattleResult/DLGVictoryCrusade");
		prDlgBattleStatistics = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattleResult/DLGBattleStatisticsLit");
		prDlgVictoryRaidMission = (GameObject)Resources.Load("UIPrefabs/Dialogs/BattleResult/DLGVictoryRaidMission");

		prDlgBuyWorkshopSlot = (GameObject)Resources.Load("UIPrefabs/Dialogs/Workshop/DLGBuyWorkshopSlot"); 
		prDlgSpeedUpWork = (GameObject)Resources.Load("UIPrefabs/Dialogs/Workshop/DLGSpeedUpWork");
		prDlgNewStones = (GameObject)Resources.Load("UIPrefabs/Dialogs/Workshop/DLGNewStones");
		prDlgNeedStones = (GameObject)Resources.Load("UIPrefabs/Dialogs/Workshop/DLGNeedStones");
		prDlgOrderStone = (GameObject)Resources.Load("UIPrefabs/Dialogs/Workshop/DLGOrderStone");

		prDLGChangeDefTeam = (GameObject)Resources.Load("UIPrefabs/Dialogs/Arena/DLGChangeArenaDefBrigade");
		prDlgWonYouList = (GameObject)Resources.Load("UIPrefabs/Dialogs/Arena/DLGWonYouList");
		prDlgArenaBattleConfirm = (GameObject)Resources.Load("UIPrefabs/Dialogs/Arena/DLGArenaBattleConfirm");
		prDlgBuyArena1x1Rate = (GameObject)Resources.Load("UIPrefabs/Dialogs/Arena/DLGBuyArena1x1Rate");

		prDlgPrepareBossBattle = (GameObject)Resources.Load("UIPrefabs/Dialogs/BossCrusade/DLGPrepareBossBattleLit");
		prDlgBossPrize = (GameObject)Resources.Load("UIPrefabs/Dialogs/BossCrusade/DLGBossPrizeLit");
		prDlgBossRules = (GameObject)Resources.Load("UIPrefabs/Dialogs/BossCrusade/DLGBossRules");
		prDlgChangeCrusadeTeam = (GameObject)Resources.Load("UIPrefabs/Dialogs/BossCrusade/DLGChangeCrusadeBrigade");
		prDlgCrusadeEnd = (GameObject)Resources.Load("UIPrefabs/Dialogs/BossCrusade/DLGCrusadeEnd");
		prDlgStartNewCrusade = (GameObject)Resources.Load("UIPrefabs/Dialogs/BossCrusade/DLGStartNewCrusade");
		prDlgCrusadeRules = (GameObject)Resources.Load("UIPrefabs/Dialogs/BossCrusade/DLGCrusadeRules");

		prDlgUsePotions = (GameObject)Resources.Load("UIPrefabs/Dialogs/Potions/DLGUsePotions");
		// The energy and skill-point prefabs are loaded from the Unit folder, not the Potions
		// folder used by the line above.
		prDlgBuyEnergy = (GameObject)Resources.Load("UIPrefabs/Dialogs/Unit/DLGBuyEnergy");
		prDlgBuySkillPoints = (GameObject)Resources.Load("UIPrefabs/Dialogs/Unit/DLGBuySkillPoints");

		prDlgAwardCommon = (GameObject)Resources.Load("UIPrefabs/Dialogs/Award/DLGAwardCommon");

		prDlgExitFromGame = (GameObject)Resources.Load("UIPrefabs/Dialogs/Game/DLGExitFromGame");
		prDlgRateGame = (GameObject)Resources.Load("UIPrefabs/Dialogs/Game/DLGRateGame");

		prDlgChooseServer = (GameObject)Resources.Load("UIPrefabs/Dialogs/ChooseServer/DLGChooseServer");
		prDlgConfirmToChooseServer = (GameObject)Resources.Load("UIPrefabs/Dialogs/ChooseServer/DLGConfirmToChooseServer");
		prDlgChooseTestingMode = (GameObject)Resources.Load("UIPrefabs/Dialogs/ChooseServer/DLGChooseTestingMode");

		prDlgHelpChapters = (GameObject)Resources.Load("UIPrefabs/Dialogs/Help/DLGHelpChapters");
		prDlgHelpItems = (GameObject)Resources.Load("UIPrefabs/Dialogs/Help/DLGHelpItems");

		prDlgPrizeCalendar = (GameObject)Resources.Load("UIPrefabs/Dialogs/PrizeCalendar/DLGPrizeCalendar");

		prDlgPost = (GameObject)Resources.Load("UIPrefabs/Dialogs/Post/DLGPost");

		prDlgChat = (GameObject)Resources.Load("UIPrefabs/Dialogs/Chat/DLGChat");

		prDlgTechSupport = (GameObject)Resources.Load("UIPrefabs/Dialogs/TechSupport/DLGTechSupport");
	}
	#endregion

	/// <summary>
	/// Removes the static event subscription so a closing dialog no longer calls RemoveDlg on a
	/// destroyed manager.
	/// </summary>
	void OnDestroy() {
		SkyViewEventManager.closeDlg -= RemoveDlg;
	}

}
