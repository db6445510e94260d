/*
 * Runs the online one-on-one arena panel, where wager buttons start a search for rate, gold or
 * crystals, and while searching a stop button and an elapsed-time label replace them. A click
 * sends a toggle through ArenaModel.toggleSearchOnlineEnemy and blocks the GUI. The status event
 * from ClientEventManagerArena then switches between search and idle views and lifts the block.
 * Other events redraw the viewer's rate, the number of players searching per wager and the nearest
 * rates of others in search. Disabling the panel cancels any search without blocking.
 */
using System;
using System.Collections;
using UnityEngine;

public class Arena1x1PartUI : MonoBehaviour
{
  /// <summary>
  /// These are filled lazily by the properties below, so they work whether first touched in Awake
  /// or from another component.
  /// </summary>
  private ButtonScript bs_max_rate_delta, bs_gold_stavka, bs_crystal_stavka,
                       bs_stop, bs_buy_rate;
  /// <summary>
  /// Finds the child on first access and caches it, and later calls return the cached component;
  /// the other four properties follow the same pattern.
  /// </summary>
  public ButtonScript btnRate 
  {
    get
    {
      if (null == bs_max_rate_delta)
        bs_max_rate_delta = transform.Find("ContentBase/BtnRating").GetComponent<ButtonScript>();
      return bs_max_rate_delta;
    }
  }
  public ButtonScript btnGold 
  {
    get
    {
      if (null == bs_gold_stavka)
        bs_gold_stavka = transform.Find("ContentBase/BtnGold").GetComponent<ButtonScript>();
      return bs_gold_stavka;
    }
  }
  public ButtonScript btnCrystal 
  {
    get
    {
      if (null == bs_crystal_stavka)
        bs_crystal_stavka = transform.Find("ContentBase/BtnCrystal").GetComponent<ButtonScript>();
      return bs_crystal_stavka;
    }
  }

  public ButtonScript btnStop
  {
    get
    {
      if (null == bs_stop)
        bs_stop = transform.Find("ContentBase/BtnStop").GetComponent<ButtonScript>();
      return bs_stop;
    }
  }

  public ButtonScript btnBuyRate 
  {
    get
    {
      if (null == bs_buy_rate)
        bs_buy_rate = transform.Find("ContentBase/BtnBuyRating").GetComponent<ButtonScript>();
      return bs_buy_rate;
    }
  }

  private tk2dTextMesh tm_duels_rules, tm_text_descr,
                       tm_select_stavka, tm_looking_for_now, tm_timer;
  /// <summary>
  /// The four start buttons, hidden together during a search and shown together after it.
  /// </summary>
  private ButtonScript[] bs_starts;
  /// <summary>
  /// Order comes from GetComponentsInChildren hierarchy order; drawCounts and onArena1x1_Counts
  /// treat indices 0, 1 and 2 as rate, gold and crystals.
  /// </summary>
  private tk2dTextMesh[] tms_counts;
  private GameObject[] highlights;
  private PowerStatsUI player_rate, wait_for_competitors, nearest_weights;
  private tk2dTextMesh tm_rank_name_lvl;
  private RankForRateUI rank_ui = null;
  void Awake()
  {
    // Values and colors pair up by index in the description drawn by onChangeLanguage, so both
    // arrays keep the same length; they are set before onChangeLanguage runs at the end of Awake.
    descr_values        = new int[] { 1, 400, 25, 1, 390, 24 };
    descr_values_colors = new TextGradient[] { TextGradient.GREEN, TextGradient.GREEN, TextGradient.GREEN,
                                               TextGradient.YELLOW, TextGradient.YELLOW, TextGradient.YELLOW };

    bs_starts = new ButtonScript[] { btnRate, btnGold, btnCrystal, btnBuyRate };

    #region Buttons

    btnRate.action_click      += onClickMaxRate;
    btnGold.action_click      += onClickGoldStavka;
    btnCrystal.action_click   += onClickCrystalStavka;
    btnStop.action_click      += onBtnStopClick;
    btnBuyRate.action_click   += onBtnBuyRate;

    btnRate.onDownUIItem      += onDownMaxRate;
    btnGold.onDownUIItem      += onDownGoldStavka;
    btnCrystal.onDownUIItem   += onDownCrystalStavka;

    #endregion

    #region Components

    player_rate         = transform.Find("ContentDesc/PlayerRate").GetComponent<PowerStatsUI>();
    wait_for_competitors = transform.Find("ContentDesc/WaitForCompetitors").GetComponent<PowerStatsUI>();
    nearest_weights     = transform.Find("ContentDesc/NearestWeights").GetComponent<PowerStatsUI>();
    tm_rank_name_lvl    = transform.Find("ContentDesc/PlayerRank/TextTitle").GetComponent<tk2dTextMesh>();
    rank_ui             = transform.Find("ContentDesc/PlayerRank/RankForRateUI").GetComponent<RankForRateUI>();

    tm_text_descr       = transform.Find("ContentDesc/DuelsRulesDescr").GetComponent<tk2dTextMesh>();
    tm_duels_rules      = transform.Find("ContentDesc/DuelsRulesTitle").GetComponent<tk2dTextMesh>();
    tm_select_stavka    = transform.Find("ContentBase/SelectStavka").GetComponent<tk2dTextMesh>();
    tm_looking_for_now  = transform.Find("ContentBase/NowSearch").GetComponent<tk2dTextMesh>();

    tm_timer            = transform.Find("ContentBase/FindEnemyTimer").GetComponentInChildren<tk2dTextMesh>();
    tms_counts          = transform.Find("ContentBase/CountsOfUsers").GetComponentsInChildren<tk2dTextMesh>();

    // Frames in rate, gold, crystal order. checkShine indexes them by wager type minus one, so the
    // wager values after A1X1_NONE have to follow this order.
    highlights          = new GameObject[] { transform.Find("ContentBase/CountsOfUsers/RateCounts/Frame").gameObject,
                                             transform.Find("ContentBase/CountsOfUsers/GoldCounts/Frame").gameObject,
                                             transform.Find("ContentBase/CountsOfUsers/CrystalCounts/Frame").gameObject };

    Array.ForEach(highlights, delegate(GameObject highlight) { highlight.SetActive(false); });

    #endregion
    arena_panel = GetComponentInParent<ArenaPanelUI>();
    tk2dUIItem btn_revert = transform.Find("ButtonRevert").GetComponent<tk2dUIItem>();
    btn_revert.OnClick += onClickBtnRevert;
    SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    onChangeLanguage();
  }

  /// <summary>
  /// Subscribes first, then resets to the idle view and redraws rate, weights with no search info,
  /// counts and button states, so the panel shows the cached state until events arrive.
  /// </summary>
  void OnEnable()
  {
    ClientEventManagerMain.onViewerMoney += onViewerMoney;
    ClientEventManagerMain.onViewerRate  += onViewerRate;

    ClientEventManagerArena.onArena1x1_Counts        += onArena1x1_Counts;
    ClientEventManagerArena.onArena1x1_StatusChanged += onArena1X1StatusChanged;
    ClientEventManagerArena.onArena1x1_BattleFound   += onArena1x1_BattleFound;
    ClientEventManagerArena.onArena1x1_AllWeights    += onArena1x1_AllWeights;

    showSearchContent(false);
    drawRate();
    drawWeights();
    drawCounts();
    checkBtns();
    checkShine(BattleArena1x1WagerType.A1X1_NONE);
  }

  void OnDisable()
  {
    ClientEventManagerMain.onViewerMoney -= onViewerMoney;
    ClientEventManagerMain.onViewerRate -= onViewerRate;

    ClientEventManagerArena.onArena1x1_Counts -= onArena1x1_Counts;
    ClientEventManagerArena.onArena1x1_StatusChanged -= onArena1X1StatusChanged;
    ClientEventManagerArena.onArena1x1_BattleFound   -= onArena1x1_BattleFound;
    ClientEventManagerArena.onArena1x1_AllWeights -= onArena1x1_AllWeights;

    // Stops the elapsed timer, then cancels a pending search without blocking the GUI because the
    // panel is going away, and resets the recorded wager type locally.
    MonoBehaviourExpands.myStopCoroutine(this, ref timer_coroutine);
    // прервать поиск
    stopSearch(false);
    Arena1x1.search_wager_type = BattleArena1x1WagerType.A1X1_NONE;
  }

  void OnDestroy()
  {
    SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
  }

  private void onViewerMoney(MoneyInfo money)
  {
    checkBtns();
    updateBuyRateButton();
  }

  private void onViewerRate()
  {
    drawRate();
    checkBtns();
  }

  /// <summary>
  /// A1X1_NONE turns every frame off; any other type lights only its own frame and leaves the rest
  /// as they are.
  /// </summary>
  private void checkShine(BattleArena1x1WagerType wager_type)
  {
    if (BattleArena1x1WagerType.A1X1_NONE == wager_type)
    {
      foreach (GameObject highlight in highlights)
        highlight.SetActive(false);
      return;
    }
    highlights[(byte)(wager_type - 1)].SetActive(true);
  }
  
  private Coroutine timer_coroutine;
  private ArenaPanelUI arena_panel;

  /// <summary>
  /// A real wager type switches to the search view and starts the timer. A1X1_NONE stops the timer,
  /// clears frames and returns to the start buttons. In both cases buttons are rechecked and the
  /// block set by the click handler is lifted.
  /// </summary>
  private void onArena1X1StatusChanged(BattleArena1x1WagerType type)
  {
    Dbg.logFormat("Arena1x1PartUI.onArena1X1StatusChanged( type {0} )", type);
    if (BattleArena1x1WagerType.A1X1_NONE != type)
      startSearch(type);
    else
    {
      MonoBehaviourExpands.myStopCoroutine(this, ref timer_coroutine);
      checkShine(type);
      showSearchContent(false);
    }
    checkBtns();
    Managers.blockedGUI().unblockClient();
  }

  private void onArena1x1_BattleFound()
  {
    Dbg.logFormat("Arena1x1PartUI.onArena1x1_BattleFound()");
    // With the wager type cleared, a later OnDisable finds no search and stopSearch sends no
    // cancel; the GUI stays blocked with a waiting message.
    Arena1x1.search_wager_type = BattleArena1x1WagerType.A1X1_NONE;
    Managers.blockedGUI().blockClient(ArenaS.ARENA_ONLINE_WAITING_FOR_BATTLE);
  }

  private void onArena1x1_AllWeights(InSearchInfo weights)
  {
    Dbg.logFormat("Arena1x1PartUI.onArena1x1_AllWeights()");
    drawWeights(weights);
  }

  private void showSearchContent(bool is_searching)
  {
    // Leaving search turns on all four start buttons at once, and the drawRate call at the end
    // hides either the rate or the buy-rate button again.
    tm_select_stavka.text = is_searching ? ArenaS.SEARCH_ENEMY : ArenaS.SELECT_STAVKA;

    tm_timer.gameObject.SetActive(is_searching);
    btnStop.gameObject.SetActive(is_searching);
    Array.ForEach(bs_starts, delegate(ButtonScript x) { x.gameObject.SetActive(!is_searching); });

    if (!is_searching)
      drawRate();
  }

  /// <summary>
  /// Only one of the rate and buy-rate buttons stays visible, chosen by
  /// hasEnoughResourcesForArenaWager; the same check switches the rate value's gradient index
  /// between 1 and 7.
  /// </summary>
  private void drawRate()
  {
    player_rate.updatePower(string.Format("{0}", GlobalCache.p_viewer.rate_info.rate));
    bool has_enough_rate = ArenaModel.hasEnoughResourcesForArenaWager(BattleArena1x1WagerType.A1X1_RATE);
    btnBuyRate.gameObject.SetActive(!has_enough_rate);
    btnRate.gameObject.SetActive(has_enough_rate);
    player_rate.txt_value.textureGradient = has_enough_rate ? 1 : 7;
    updateBuyRateButton();
    btnRate.setInteractive(ArenaModel.canStartArena1x1Seach(BattleArena1x1WagerType.A1X1_RATE));

    tm_rank_name_lvl.text = RankForRateUI.getRankNameLvl(GlobalCache.p_viewer.rate_info.rate_rank);
    rank_ui.init(GlobalCache.p_viewer.rate_info.rate_rank);
  }

  private void addDlgRankForRateView()
  {
    Managers.dlgManager().addDlgRankForRateView(GlobalCache.p_viewer.rate_info.rate_rank);
  }

  /// <summary>
  /// Values of zero or below mean nobody, and -1 is used when no search info is given, as from
  /// OnEnable. For example, nearest rates 1200 below and 1350 above give "1200, 1350", only 1350
  /// above gives "1350", and neither shows the wait-for-competitors label instead.
  /// </summary>
  private void drawWeights(InSearchInfo isi = null)
  {
    int viewer_rate = GlobalCache.p_viewer.rate_info.rate;

    int below_weight = -1;
    int above_weight = -1;
    if (null != isi)
    {
      below_weight = isi.nearestBelow(viewer_rate);
      above_weight = isi.nearestAbove(viewer_rate);
    }

    bool is_any_weight_below = below_weight > 0;
    bool is_any_weight_above = above_weight > 0;
    
    bool is_any_weight = is_any_weight_below || is_any_weight_above;

    nearest_weights.gameObject.SetActive(is_any_weight);
    wait_for_competitors.gameObject.SetActive(!is_any_weight);

    string str_weights = string.Empty;
    if (is_any_weight_below)
      str_weights = string.Format("{0}{1}", str_weights, below_weight);
    
    if (is_any_weight_above)
      str_weights = 
        string.Format("{0}{1}{2}", str_weights, is_any_weight_below ? ", " : string.Empty, above_weight);

    nearest_weights.updatePower(str_weights);
  }

  private void updateBuyRateButton()
  {
    // The price 5 is wrapped in one of two color markups depending on whether hasCrystalMoney(5,
    // false) holds, then placed in the BUY_RATE text.
    bool has_crystals = GlobalCache.p_viewer.hasCrystalMoney(5, false);
    string str_format = has_crystals ? "^1{0}^0" : "^7{0}^0";
    btnBuyRate.setName(string.Format(ArenaS.BUY_RATE, string.Format(str_format, Mathf.Abs(5))));
  }

  private void drawCounts()
  {
    tms_counts[0].text = string.Format(ArenaS.FIND_RATE, Arena1x1.cnt_rate);
    tms_counts[1].text = string.Format(ArenaS.FIND_GOLD, Arena1x1.cnt_gold);
    tms_counts[2].text = string.Format(ArenaS.FIND_CRYSTAL, Arena1x1.cnt_crystals);
  }

  private void checkBtns()
  {
    btnRate.setInteractive(ArenaModel.canStartArena1x1Seach(BattleArena1x1WagerType.A1X1_RATE));
    btnGold.setInteractive(ArenaModel.canStartArena1x1Seach(BattleArena1x1WagerType.A1X1_GOLD));
    btnCrystal.setInteractive(ArenaModel.canStartArena1x1Seach(BattleArena1x1WagerType.A1X1_CRYSTALS));
  }

  /// <summary>
  /// A true result blocks the GUI until onArena1X1StatusChanged unblocks it; on false nothing is
  /// blocked. The gold and rate handlers below work the same way.
  /// </summary>
  private void onClickCrystalStavka()
  {
    if (ArenaModel.toggleSearchOnlineEnemy(BattleArena1x1WagerType.A1X1_CRYSTALS))
      Managers.blockedGUI().blockClient();
  }

  private void onClickGoldStavka()
  {
    if (ArenaModel.toggleSearchOnlineEnemy(BattleArena1x1WagerType.A1X1_GOLD))
      Managers.blockedGUI().blockClient();
  }

  private void onClickMaxRate()
  {
    if (ArenaModel.toggleSearchOnlineEnemy(BattleArena1x1WagerType.A1X1_RATE))
      Managers.blockedGUI().blockClient();
  }

  #region Search

  private void startSearch(BattleArena1x1WagerType wager_type)
  {
    checkShine(wager_type);
    showSearchContent(true);
    // Handle kept so the timer can be stopped on status A1X1_NONE or in OnDisable.
    timer_coroutine = StartCoroutine(timerRoutine());
  }

  /// <summary>
  /// Shows time elapsed since the search view opened; the loop never ends by itself and stops only
  /// through myStopCoroutine.
  /// </summary>
  IEnumerator timerRoutine()
  {
    WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
    DateTime dt_start = MyTime.Now;

    while (true)
    {
      TimeSpan ts = MyTime.Now - dt_start;
      tm_timer.text = TimeStringFormatFactory.getMinutesTimer(ts);
      yield return wfs;
    }
  }
  #endregion

  private void onClickBtnRevert()
  {
    arena_panel.returnToBaseArena();
  }

  private void onBtnStopClick()
  {
    stopSearch();
  }

  private void onBtnBuyRate()
  {
    Managers.dlgManager().addDlgBuyArena1x1Rate();
  }

  /// <summary>
  /// The A1X1_NONE toggle is sent only when a wager type is recorded, since || stops at the first
  /// true operand. The GUI is blocked when either condition holds and block_client is true;
  /// OnDisable passes false.
  /// </summary>
  private void stopSearch(bool block_client = true)
  {
    if (BattleArena1x1WagerType.A1X1_NONE == Arena1x1.search_wager_type || ArenaModel.toggleSearchOnlineEnemy(BattleArena1x1WagerType.A1X1_NONE))
    {
      if (block_client)
        Managers.blockedGUI().blockClient();
      return;
    }
  }

  private void onArena1x1_Counts()
  {
    drawCounts();
    // StartCoroutine fails on an inactive object, so the pulse runs only while the panel is in the
    // active hierarchy, though the texts update either way. Each label scales to 1.2 times its
    // current x scale and back.
    if (false != gameObject.activeInHierarchy)
    {
      StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tms_counts[0].gameObject, tms_counts[0].transform.localScale.x, tms_counts[0].transform.localScale.x * 1.2f));
      StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tms_counts[1].gameObject, tms_counts[1].transform.localScale.x, tms_counts[1].transform.localScale.x * 1.2f));
      StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tms_counts[2].gameObject, tms_counts[2].transform.localScale.x, tms_counts[2].transform.localScale.x * 1.2f));
    }
  }

  private void onDownCrystalStavka(tk2dUIItem uiitem)
  {
    showNeedToStartArena1x1Seach(BattleArena1x1WagerType.A1X1_CRYSTALS, uiitem);
  }

  private void onDownGoldStavka(tk2dUIItem uiitem)
  {
    showNeedToStartArena1x1Seach(BattleArena1x1WagerType.A1X1_GOLD, uiitem);
  }

  private void onDownMaxRate(tk2dUIItem uiitem)
  {
    showNeedToStartArena1x1Seach(BattleArena1x1WagerType.A1X1_RATE, uiitem);
  }

  /// <summary>
  /// Runs on press-down, so a tip appears before any click completes. An empty brigade is reported
  /// first, then a missing level, and only then the wager cost, with 400 or 25 passed beside the
  /// viewer's current gold or crystals; A1X1_NONE matches no case and shows nothing.
  /// </summary>
  private void showNeedToStartArena1x1Seach(BattleArena1x1WagerType wager_type, tk2dUIItem uiitem)
  {
    if (MissionModel.brigadeNoUnits())
      Managers.tipManager().AddTooltipInfo(string.Format(BaseS.NOT_ENOUGH_HEROES_IN_SQUAD_BTN, DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE), uiitem);
    else if (!ArenaModel.hasLevelForArenaWager(wager_type))
      Managers.tipManager().AddTooltipInfo(string.Format(BaseS.NOT_ENOUGH_LEVEL, ArenaModel.levelForArenaWager(wager_type), GlobalCache.p_viewer.getLevel), uiitem);
    else
    {
      switch (wager_type)
      {
        case BattleArena1x1WagerType.A1X1_RATE:
          Managers.tipManager().AddTooltipMessage(string.Format(BaseS.NOT_ENOUGH_RATE));
        break;
        case BattleArena1x1WagerType.A1X1_GOLD:
          Managers.tipManager().AddTooltipMessage(string.Format(BaseS.NOT_ENOUGH_GOLD_SIMPLE, 400, GlobalCache.p_viewer.money.gold_money));
        break;
        case BattleArena1x1WagerType.A1X1_CRYSTALS:
          Managers.tipManager().AddTooltipMessage(string.Format(BaseS.NOT_ENOUGH_CRYSTAL_SIMPLE, 25, GlobalCache.p_viewer.money.crystal_money));
        break;
      }
    }
  }

  int[] descr_values;
  TextGradient[] descr_values_colors;
  private void onChangeLanguage()
  {
    // Rewrites every localized label; the buy-rate text goes through updateBuyRateButton because a
    // colored price is mixed into its format string.
    tk2dTextMeshExpands.textWithNColors(tm_text_descr, ArenaS.OFFLINE_DESCRIPTION, descr_values, descr_values_colors);
    tm_looking_for_now.text = ArenaS.FLOOKING_FOR_NOW;
    tm_duels_rules.text = ArenaS.DUELS_RULES;
    player_rate.updateTitle(ArenaS.RATE);
    wait_for_competitors.updateTitle(ArenaS.WAIT_FOR_COMPETITORS);
    nearest_weights.updateTitle(ArenaS.ALSO_IN_FIND);
    btnRate.setName(ArenaS.SEARCH_RATING);
    btnGold.setName(ArenaS.SEARCH_GOLD);
    btnCrystal.setName(ArenaS.SEARCH_CRYSTAL);
    btnStop.setName(ArenaS.STOP_SEARCH);
    updateBuyRateButton();
  }
}
