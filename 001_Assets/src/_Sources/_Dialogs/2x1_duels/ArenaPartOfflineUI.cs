/*
 * Drives the offline arena panel: it shows the viewer's place, then either a first-place message
 * or a set of opponent slots, plus a title that counts free battles or times the next one. Start
 * and each later OnEnable call init, which reads the cached arena info from GlobalCache, draws the
 * place and either shows the first-place state or requests a search through
 * ArenaModel.findOfflineArenaVariants. ClientEventManagerArena events then fill the slots or show
 * the no-opponents message. Two coroutines keep the free-battle title current and rerun
 * checkArenaOfflineFree when their wait ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaOfflinePartUI : MonoBehaviour
{
  /// <summary>
  /// Walks the slots from last to first, so when several have a battle the one with the highest
  /// index is chosen; returns its fight button, or null when no slot has a battle or the array is
  /// empty.
  /// </summary>
  public ButtonScript findVariantBattleBtn()
  {
    for (int ind = variants.Length - 1; ind >= 0; --ind)
      if (variants[ind].hasBattle)
        return variants[ind].btnFight;
    return null;
  }

private ButtonScript bs_show_bonuses;
  private tk2dTextMesh tm_player_place;
  private tk2dTextMesh tm_no_variants_found, tm_variants_title;
  private ArenaPanelUI arena_panel;
  /// <summary>
  /// Slots are collected from the children in hierarchy order, and onArenaOfflineVariants fills
  /// them by that same index.
  /// </summary>
  private VariantOfflineArenaUI[] variants;
  private tk2dUIItem ui_revert;
  private ButtonScript bs_refresh_variants;

  /// <summary>
  /// Children are resolved by fixed paths, so a renamed child makes Find return null and the
  /// GetComponent call on it throw. The SkyViewEventManager handlers live for the whole object
  /// lifetime and are removed in OnDestroy, while the arena events follow the enable state.
  /// </summary>
  void Awake()
  {
    tm_player_place = transform.Find("PlaceInArena").GetComponent<tk2dTextMesh>();
    bs_show_bonuses = tm_player_place.GetComponentInChildren<ButtonScript>();
    tm_no_variants_found = transform.Find("VariantsContent/ArenaLeaderMessage").GetComponent<tk2dTextMesh>();
    tm_variants_title = transform.Find("VariantsContent/VariantsTitle").GetComponent<tk2dTextMesh>();
    arena_panel = GetComponentInParent<ArenaPanelUI>();
    variants = GetComponentsInChildren<VariantOfflineArenaUI>(); 

    ui_revert = transform.Find("ButtonRevert").GetComponent<tk2dUIItem>();

    bs_refresh_variants = transform.Find("VariantsContent/RefreshVariantsBtn").GetComponent<ButtonScript>();

    ui_revert.OnClick           += onClickRevert;
    bs_refresh_variants.action_click          += onClickRefreshBtn;
    bs_show_bonuses.action_click              += onShowBonusesClick;

    SkyViewEventManager.viewSceneSet            += viewSceneSet;
    SkyViewEventManager.onAddDlg                += onAddDlg;
    SkyViewEventManager.closeDlg                += onCloseDlg;
    SkyViewEventManager.onChangeLanguage        += onChangeLanguage;
    // Sets the bonus button label now, since the event fires only on a later language switch.
    onChangeLanguage();
  }

  void OnDestroy()
  {
    SkyViewEventManager.viewSceneSet            -= viewSceneSet;
    SkyViewEventManager.onAddDlg                -= onAddDlg;
    SkyViewEventManager.closeDlg                -= onCloseDlg;
    SkyViewEventManager.onChangeLanguage        -= onChangeLanguage;
  }

  /// <summary>
  /// Last scene left, recorded by viewSceneSet; init skips the opponent search when it was
  /// LOC_BRIGADE.
  /// </summary>
  private SceneLocationId prev_location;
  /// <summary>
  /// Unity runs OnEnable before Start on first activation, so this flag keeps init from running
  /// twice: Start does the first init and OnEnable each one after it.
  /// </summary>
  private bool is_started = false;
  void Start()
  {
    init();
    is_started = true;
  }

  void OnEnable()
  {
    ClientEventManagerArena.onArenaOfflineFreeInfo       += onArenaOfflineFreeInfo;
    ClientEventManagerArena.onArenaOfflineVariants       += onArenaOfflineVariants;
    ClientEventManagerArena.onArenaOfflineNoVariantsFound += onArenaOfflineNoVariantsFound;

    if (is_started)
      init();
  }

  void OnDisable()
  {
    ClientEventManagerArena.onArenaOfflineFreeInfo      -= onArenaOfflineFreeInfo;
    ClientEventManagerArena.onArenaOfflineVariants       -= onArenaOfflineVariants;
    ClientEventManagerArena.onArenaOfflineNoVariantsFound -= onArenaOfflineNoVariantsFound;

    // Stops both free-battle timers and clears their handles, so the next init starts without an
    // old timer writing to the title.
    stopCoroutines();
  }

  private ArenaOfflineInfo arena_info;
  private ArenaOfflineFreeInfo arena_free_info;
  /// <summary>
  /// Reads the arena info from GlobalCache.p_viewer on every call, so a re-enabled panel draws the
  /// current cached values rather than those from its first showing.
  /// </summary>
  private void init()
  {
    arena_info = GlobalCache.p_viewer.arena_offline_info;
    arena_free_info = arena_info.arena_offline_free_info;
    tk2dTextMeshExpands.textWith2Colors(tm_player_place, ArenaS.MY_PLACE, TextGradient.YELLOW, arena_info.placeInTop());
    GlobalCache.p_viewer.arena_offline_info.place_in_top.updatePrevBestPlaceInArenaOffline();
    GlobalCache.p_viewer.arena_offline_info.place_in_top.updatePrevCurPlaceInArenaOffline();
    // In first place there is no one to challenge: slots, refresh button and title are hidden and
    // the message label shows instead.
    if (ArenaModel.hasFirstPlaceInArenaOffline())
    {
      Array.ForEach(variants, delegate(VariantOfflineArenaUI x) { x.gameObject.SetActive(false); });
      bs_refresh_variants.gameObject.SetActive(false);
      tm_no_variants_found.gameObject.SetActive(true);
      tm_variants_title.gameObject.SetActive(false);

      tm_no_variants_found.text = string.Format(ArenaS.OFFLINE_ARENA_FIRST);
      showWonYouList();
    }
    else
    {
      Array.ForEach(variants, delegate(VariantOfflineArenaUI x) { x.gameObject.SetActive(true); });
      bs_refresh_variants.gameObject.SetActive(true);
      tm_no_variants_found.gameObject.SetActive(false);
      tm_variants_title.gameObject.SetActive(true);

      checkArenaOfflineFree();

      // Coming back from LOC_BRIGADE no new search is requested, so the slots are left as they
      // were; any other previous location triggers a fresh search.
      if (SceneLocationId.LOC_BRIGADE != prev_location)
        findOfflineArenaVariants();
    }
  }

  /// <summary>
  /// Picks one of three title states. With free battles left, fight buttons hide the price and the
  /// title shows the count. Otherwise the price is shown and a coroutine either waits for the reset
  /// hour (noFreeChances) or counts down to the next free battle; its handle is kept for
  /// stopCoroutines.
  /// </summary>
  private void checkArenaOfflineFree()
  {
    if (arena_free_info.isFreeAvailable())
    {
      setButtonsFight(false);
      tk2dTextMeshExpands.scaledTextWith2Colors(tm_variants_title, ArenaS.ARENA_OFFLINE_FREE_CHANCES, 
        TextGradient.GREEN, arena_free_info.freeChances(), (byte)5);
    }
    else
    {
      setButtonsFight(true);
      if (arena_free_info.noFreeChances())
        free_chances_at_coroutine = StartCoroutine(drawFreeChancesAt());
      else
        free_chances_after_coroutine = StartCoroutine(drawFreeChancesAfter());
    }
  }

  private void setButtonsFight(bool show_price)
  {
    Array.ForEach(variants, delegate(VariantOfflineArenaUI x) { x.setButtonFight(show_price); });
  }

  private Coroutine free_chances_at_coroutine,
                    free_chances_after_coroutine;
  /// <summary>
  /// Redraws the countdown on each timer tick until canFreeArenaOffline turns true, then reruns
  /// checkArenaOfflineFree to choose the next state.
  /// </summary>
  private System.Collections.IEnumerator drawFreeChancesAfter()
  {
    WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
    while (!arena_free_info.canFreeArenaOffline())
    {
      string str_timer = TimeStringFormatFactory.getHoursTimer(arena_free_info.secondsToFreeArenaOffline());
      tk2dTextMeshExpands.textWith2Colors(tm_variants_title, ArenaS.ARENA_OFFLINE_FREE_CHANCE_TIME, 
        TextGradient.YELLOW, str_timer);
      yield return wfs;
    }
    checkArenaOfflineFree();
  }

  /// <summary>
  /// The reset time is drawn once because it does not change while waiting; the whole interval is
  /// then slept in a single WaitForSeconds before rechecking.
  /// </summary>
  private IEnumerator drawFreeChancesAt()
  {
    string str_next_free_time =
      TimeStringFormatFactory.getTimeHours(arena_free_info.nextFreeHourTime());
    tk2dTextMeshExpands.scaledTextWith3Colors(tm_variants_title, ArenaS.ARENA_OFFLINE_FREE_BATTLE_RESET_TIME, 
      TextGradient.GREEN, (byte)5, 
        TextGradient.YELLOW, str_next_free_time);

    yield return new WaitForSeconds(arena_free_info.secondsToNextFreeHourTime());
    checkArenaOfflineFree();
  }

  private void onArenaOfflineFreeInfo()
  {
    // Stopping first keeps an older timer from overwriting the title that checkArenaOfflineFree is
    // about to draw.
    stopCoroutines();
    checkArenaOfflineFree();
  }

  private void stopCoroutines()
  {
    if (null != free_chances_at_coroutine)
    {
      StopCoroutine(free_chances_at_coroutine);
      free_chances_at_coroutine = null;
    }
    if (null != free_chances_after_coroutine)
    {
      StopCoroutine(free_chances_after_coroutine);
      free_chances_after_coroutine = null;
    }
  }

  #region FIND

  private void findOfflineArenaVariants()
  {
    ArenaModel.findOfflineArenaVariants();
  }

  #endregion

  #region Callbacks

  /// <summary>
  /// Hides every slot and shows the message label before setting its text; UIEventManager is told
  /// only after drawing.
  /// </summary>
  private void onArenaOfflineNoVariantsFound()
  {
    drawVariants(true);
    showWonYouList();
    tm_no_variants_found.text = ArenaS.OFFLINE_ARENA_NO_VARIANTS;
    UIEventManager.setArenaOfflineNoVariantsFound();
  }

  /// <summary>
  /// Slot i gets opponent i. For example, with 4 slots and 2 opponents, slots 2 and 3 are set
  /// empty. A null list empties every slot and returns without raising setArenaOfflineVariants.
  /// </summary>
  private void onArenaOfflineVariants()
  {
    drawVariants();
    showWonYouList();
    List<HumanPerson> opponents = GlobalCache.getArenaEnemyPersons();
    if (null == opponents)
    {
      Dbg.logErr("ArenaOfflinePartUI.onArenaOfflineVariants persons_count == null");
      Array.ForEach(variants, delegate(VariantOfflineArenaUI variant) { variant.setNoVariant(); });
      return;
    }
    for (byte ind = 0; ind < variants.Length; ++ind)
    {
      if (ind < opponents.Count)
        variants[ind].setHumanPerson(opponents[ind], ind);
      else
        variants[ind].setNoVariant();
    }
    UIEventManager.setArenaOfflineVariants();
  }

  /// <summary>
  /// With no_variants true only the message shows; with false only the slots show.
  /// </summary>
  private void drawVariants(bool no_variants = false)
  {
    Array.ForEach(variants, delegate (VariantOfflineArenaUI x) { x.gameObject.SetActive(no_variants == false); });
    tm_no_variants_found.gameObject.SetActive(no_variants);
  }

  #endregion

  // показать кого выиграл
  private void showWonYouList()
  {
    // Needs viewer level 10 and at least one entry, otherwise nothing opens; it runs after each
    // search result and on each first-place init.
    if (!GlobalCache.p_viewer.hasNeededLevel(10))
      return;

    if (GlobalCache.p_viewer.arena_offline_info.won_you_list.wyo_cnt > 0)
      Managers.dlgManager().AddDlgWonYouList(arena_info.won_you_list);
  }

  #region Additible functions

  private void onClickRefreshBtn()
  {
    findOfflineArenaVariants();
  }

  /// <summary>
  /// Closes any open tip before leaving so it does not remain over the base arena view.
  /// </summary>
  private void onClickRevert()
  {
    Managers.tipManager().closeTip();
    arena_panel.returnToBaseArena();
  }
  #endregion

  private void viewSceneSet(SceneLocationId _prev_location, SceneLocationId location)
  {
    // Only the previous location is kept; init reads it on the next enable.
    this.prev_location = _prev_location;
  }

  private void onAddDlg()
  {
    // The revert button is hidden while a dialog is open; onCloseDlg shows it again whichever
    // dialog closed.
    ui_revert.gameObject.SetActive(false);
  }

  private void onCloseDlg(DlgBase dlg_base)
  {
    ui_revert.gameObject.SetActive(true);
  }

  private void onShowBonusesClick()
  {
    Managers.dlgManager().addDlgHelpItems(HelpChapterId.LOCATION, HelpItemId.HELP_ITEM_1, false);
  }

  private void onChangeLanguage()
  {
    bs_show_bonuses.setName(BaseS.BONUS);
  }
}
