/*
 * Fills the rune dialog's main panel and chooses its action button: put on, recipe or where to
 * find. Both initRuneItemInfo and reInitRune recount owned runes from the viewer cache before
 * choosing, because the choice depends on that count. Find and recipe clicks are routed to
 * DlgRuneItem to open or close the side panel, and a successful put-on closes the dialog once the
 * insertion event arrives. Pressing put-on while it is not ready explains the missing condition
 * with tooltips and a short pulse on the related text.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneItemInfo : MonoBehaviour {
  const float TWEEN_ANIMATION_SCALE = 1.2f;
  const float TWEEN_TIME_TO = 0.25f;
  const float TWEEN_TIME_FROM = 0.25f;

  DlgRuneItem dlg_rune_item;
  RuneItemUI rune_item_ui;
  tk2dTextMesh tm_rune_name;
  tk2dTextMesh tm_rune_rank;
  tk2dTextMesh tm_rune_count;
  tk2dTextMesh tm_rune_need_lvl;
  GameObject go_rune_count;
  GameObject go_rune_need_lvl;

  ButtonScript btn_find;
  ButtonScript btn_recipe;
  ButtonScript btn_put_on;

  UnitHero unit;
  RuneItem rune_item;
  /// <summary>
  /// X scales captured in Awake, used as the uniform base scale by the pulse animation and by the
  /// OnEnable reset.
  /// </summary>
  float scale_rune_count;
  float scale_rune_need_lvl;
  int cur_rune_count;

  byte runeset_idx;

  bool can_rune_be_inserted = false;
  bool is_find_open = false;

  /// <summary>
  /// Reasons from the last updateBtns pass for an owned rune; onDownPutOn reads them to explain why
  /// put-on is not ready.
  /// </summary>
  List<UnitsModel.InsertRuneState> insert_rune_states = new List<UnitsModel.InsertRuneState>();

  RuneItemId rune_item_id;

  StatItemContent stat_item_content;

  void Awake () {
    dlg_rune_item = GetComponentInParent<DlgRuneItem> ();
    rune_item_ui = GetComponentInChildren<RuneItemUI> ();
    tm_rune_name = transform.Find ("Content_Title/Title/TextRuneName").GetComponent<tk2dTextMesh> ();
    tm_rune_rank = transform.Find ("Content_Title/Title/TextRuneRank").GetComponent<tk2dTextMesh> ();
    tm_rune_count = transform.Find ("Content_Title/TextRuneCount").GetComponent<tk2dTextMesh> ();
    tm_rune_need_lvl = transform.Find ("Content_Title/TextRuneLvl").GetComponent<tk2dTextMesh> ();
    btn_find = transform.Find ("ButtonFind").GetComponent<ButtonScript> ();
    btn_recipe = transform.Find ("ButtonRecipe").GetComponent<ButtonScript> ();
    btn_put_on = transform.Find ("ButtonPutOn").GetComponent<ButtonScript> ();
    go_rune_need_lvl = tm_rune_need_lvl.gameObject;
    go_rune_count = tm_rune_count.gameObject;
    scale_rune_count = go_rune_count.transform.localScale.x;
    scale_rune_need_lvl = go_rune_need_lvl.transform.localScale.x;
    btn_find.action_click += onClickFind;
    btn_recipe.action_click += onClickRecipe;
    btn_put_on.action_click += onClickPutOn;
    btn_put_on.action_down += onDownPutOn;
    SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    onChangeLanguage ();
  }

  //init
  public void initRuneItemInfo(UnitHero unit, RuneItem rune_item, byte runeset_idx = 0) {
    this.unit = unit;
    this.rune_item = rune_item;
    this.runeset_idx = runeset_idx;
    rune_item_id = rune_item.rune_item_id;
    rune_item_ui.initRuneItem(rune_item, false);
    RuneInfoStrings rune_item_strings = ShopRuneInfoStrings.getRuneItemInfo(rune_item.rune_item_id);
    tm_rune_name.text = string.Format("{0}", rune_item_strings.name);
    tm_rune_rank.text = string.Format("{0}", rune_item_strings.rank);
    setStatsValue();
    // Reset so a previous rune's readiness does not carry over; only the owned-rune branch of
    // updateBtns sets it again.
    can_rune_be_inserted = false;
    updateRuneCount();
    updateBtns();
    // With none owned, the side panel opens at once (recipe for assembly runes, find otherwise),
    // and is_find_open is set either way, so the find label reads hide.
    if (cur_rune_count <= 0) {
      openOtherContent ();
      is_find_open = true;
    } else {
      is_find_open = false;
    }
    setBtnFindName ();
  }

  public void reInitRune(bool show_item_other) {
    is_find_open = show_item_other;
    setBtnFindName ();
    updateRuneCount ();
    updateBtns ();
  }

  void updateRuneCount() {
    cur_rune_count = GlobalCache.p_viewer.getRunesCnt(rune_item.rune_item_id);
    tm_rune_count.text = string.Format(DialogsS.DLG_RUNE_ITEM_INFO_COUNT, cur_rune_count);
    Dbg.logFormat("RuneItemInfo.initRuneItemInfo( RuneItemId {0}, rune_count {1} )", rune_item.rune_item_id, cur_rune_count);
  }

  void updateBtns() {
    // With no hero, or a rune already inserted in this rune set slot, put-on and the level line
    // are hidden, leaving only recipe for assembly runes or find otherwise.
    if (unit == null || UnitsModel.isRuneInserted(unit, runeset_idx)) {
      if (rune_item.isRuneAssembly()) {
        btn_find.gameObject.SetActive(false);
        btn_recipe.gameObject.SetActive(true);
      } else {
        btn_find.gameObject.SetActive(true);
        btn_recipe.gameObject.SetActive(false);
      }
      btn_put_on.gameObject.SetActive(false);
      go_rune_need_lvl.SetActive (false);
    } else {
      // The required-level line shows, in red, only while the hero is below req_level.
      if ( unit.getLevel >= rune_item.req_level ) {
        go_rune_need_lvl.SetActive (false);
      } else {
        go_rune_need_lvl.SetActive (true);
        tk2dTextMeshExpands.scaledTextWith2Colors (tm_rune_need_lvl, DialogsS.DLG_RUNE_ITEM_INFO_NEED_UNIT_LEVEL, TextGradient.RED, rune_item.req_level);
      }

      if (cur_rune_count > 0) { // есть руна - equip
        btn_find.gameObject.SetActive(false);
        btn_recipe.gameObject.SetActive(false);
        btn_put_on.gameObject.SetActive(true);
        insert_rune_states = UnitsModel.canRuneBeInsertedAndWhy(unit, rune_item.rune_item_id, runeset_idx);
        // Put-on is shown for any owned rune but is clickable only when READY is among the
        // returned states.
        can_rune_be_inserted = insert_rune_states.Contains(UnitsModel.InsertRuneState.READY);
        btn_put_on.setInteractive(can_rune_be_inserted);
      } else {
        if (rune_item.isRuneAssembly()) { // руны нет и руну можно собрать - recipe
          btn_find.gameObject.SetActive(false);
          btn_recipe.gameObject.SetActive(true);
        } else { // руны нет и руну нельзя собрать - where to find
          btn_find.gameObject.SetActive(true);
          btn_recipe.gameObject.SetActive(false);
        }
        btn_put_on.gameObject.SetActive(false);
      }
    }
  }

  void setBtnFindName() {
    btn_find.setName (is_find_open ? DialogsS.DLG_RUNE_ITEM_INFO_BTN_HIDE : DialogsS.DLG_RUNE_ITEM_INFO_BTN_WHERE_TO_FIND);
  }

  void setStatsValue() {
    if (stat_item_content == null) {
      stat_item_content = GetComponentInChildren<StatItemContent>();
    }
    stat_item_content.initStats(StatsController.getStatsExpanded(rune_item.stats));
  }

  void onClickPutOn() {
    if (UnitsModel.insertRune(unit, rune_item_id, runeset_idx)) {
      // The handler is added only when insertRune accepts the request.
      ClientEventManagerUnits.onRuneIsInserted += onRuneIsInserted;
    }
  }

  void onDownPutOn() {
    // Does nothing while any tip is open, so repeated presses do not stack tooltips.
    if ( Managers.tipManager().AnyTipOpened ) return;
    // The already-inserted and missing-rune messages exclude each other, but the low-level check
    // runs separately and can follow either.
    if ( insert_rune_states.Contains (UnitsModel.InsertRuneState.ALREADY_INSERTED) ) {
      Managers.tipManager().AddTooltipMessage(DialogsS.DLG_RUNE_ITEM_INFO_YOU_HAVE_PUT_RUNE);
    } else if (insert_rune_states.Contains(UnitsModel.InsertRuneState.RUNE_IS_MISSING)) {
      animateNeededGO(go_rune_count, scale_rune_count);
      Managers.tipManager().AddTooltipMessage(DialogsS.DLG_RUNE_ITEM_INFO_YOU_HAVENT_HAD_RUNE);
    }
    if ( insert_rune_states.Contains (UnitsModel.InsertRuneState.UNIT_LEVEL_TOO_LOW) ) {
      animateNeededGO(go_rune_need_lvl, scale_rune_need_lvl);
      ushort unit_needed_level = GlobalCache.getRuneItem(rune_item.rune_item_id).req_level;
      Managers.tipManager().AddTooltipMessage(string.Format(DialogsS.DLG_RUNE_ITEM_INFO_YOU_NEED_LEVEL, unit.getLevel, unit_needed_level));
    }
  }

  void animateNeededGO(GameObject animate_go, float original_scale) {
    // Pulses to 1.2 times the base scale, for example 1.0 to 1.2, taking 0.25 s up and 0.25 s
    // back.
    float new_scale = original_scale * TWEEN_ANIMATION_SCALE;
    StartCoroutine( TweenUI.scaleOriginalToNewAndBack(animate_go, original_scale, new_scale, TWEEN_TIME_TO, TWEEN_TIME_FROM));
  }

  void openOtherContent() {
    dlg_rune_item.showOtherContent(rune_item.isRuneAssembly());
  }

  void onClickRecipe() {
    dlg_rune_item.showOtherContent(true);
  }

  void onClickFind() {
    // Toggles the find panel. When it is open, this drops the last path entry and lets the dialog
    // go back or close; when it is closed, it opens the find panel, which restarts the path with
    // this rune.
    if (is_find_open) {
      dlg_rune_item.removePathItem(rune_item);
      dlg_rune_item.hideFindContent();
      is_find_open = false;
    } else {
      dlg_rune_item.showOtherContent(false);
      is_find_open = true;
    }
    setBtnFindName();
  }

  void onRuneIsInserted (int unit_user_id, byte runeset_idx) {
    ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;
    // Unsubscribes first so the dialog is closed once per successful put-on.
    dlg_rune_item.closeDlg ();
  }

  void onChangeLanguage() {
    // The find label is left to setBtnFindName because it depends on is_find_open.
    btn_recipe.setName(DialogsS.DLG_RUNE_ITEM_INFO_BTN_RECIPE);
    btn_put_on.setName(DialogsS.DLG_RUNE_ITEM_INFO_BTN_PUTON);
  }
  void OnEnable() {
    // A pulse coroutine stops when the object is disabled and may leave the text enlarged, so the
    // base scales are restored here.
    resetAnimationGOsScale ();
  }

  void resetAnimationGOsScale () {
    go_rune_count.transform.localScale = new Vector3(scale_rune_count, scale_rune_count, scale_rune_count);
    go_rune_need_lvl.transform.localScale = new Vector3(scale_rune_need_lvl, scale_rune_need_lvl, scale_rune_need_lvl);
  }

  public bool canInsertRune {
    get { return can_rune_be_inserted; }
  }

  public ButtonScript buttonPutOn {
    get { return btn_put_on; }
  }
}
