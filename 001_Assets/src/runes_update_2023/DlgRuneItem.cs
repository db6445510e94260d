/*
 * Runs the rune item dialog, which shows one rune and can slide out a side panel with either a
 * crafting recipe or a where-to-find view. The child info, find, recipe and path components call
 * back into this dialog, which routes their actions. It also keeps the shared state: the rune, its
 * hero, the rune set index, and whether the side panel is out. Revert actions pop the path of
 * runes the player drilled through, and the dialog then shows the new current rune's recipe or
 * collapses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DlgRuneItem : DlgBase {
  const float TWEEN_CONTENT = 0.15f;

  RuneItemInfo rune_item_info;
  RuneItemFind rune_item_find;
  RuneItemRecipe rune_item_recipe;
  RuneItemPath rune_item_path;
  InsideAnchor ia_item_info;
  InsideAnchor ia_item_other;
  GameObject content_find;
  GameObject content_recipe;

  byte runeset_idx;
  UnitHero unit;
  RuneItem rune_item;

  bool show_item_other = false;

  /// <summary>
  /// Each field holds two alternative x offsets, not a point. With the panel out, the info block
  /// moves to -280 (y) and the other block to 190 (x); with it in, they return to 0 and -100.
  /// </summary>
  Vector2 offset_item_info_X = new Vector2(0, -280.0f);
  Vector2 offset_item_other_X = new Vector2(190.0f, -100.0f);
	
  protected override void Awake() {
    rune_item_info = GetComponentInChildren<RuneItemInfo>(true);
    rune_item_find = GetComponentInChildren<RuneItemFind>(true);
    rune_item_recipe = GetComponentInChildren<RuneItemRecipe>(true);
    rune_item_path = GetComponentInChildren<RuneItemPath>(true);
    content_find = rune_item_find.gameObject;
    content_recipe = rune_item_recipe.gameObject;
    ia_item_info = rune_item_info.GetComponent<InsideAnchor>();
    ia_item_other = transform.Find("Content/Content_Other").GetComponent<InsideAnchor>();
    SkyViewEventManager.allDlgsClosed += allDlgsClosed;
    base.Awake();
  }
	
  public void initRuneItem(RuneItem rune_item, byte runeset_idx, UnitHero unit) {
    // A null rune is logged and ignored, so the previously stored rune stays in place.
    if (rune_item == null) {
      Dbg.logWarning("DlgRuneItemInfo.initRuneItemInfo( RuneItem is null )");
      return;
    }
    this.rune_item = rune_item;
    this.runeset_idx = runeset_idx;
    this.unit = unit;
    // Cleared before the info init because RuneItemInfo may reopen the side panel at once through
    // showOtherContent when none of this rune is owned.
    show_item_other = false;
    rune_item_info.initRuneItemInfo(unit, rune_item, runeset_idx);
  }

  public void initLastRune() {
    rune_item_recipe.initLastRune();
  }

  public void reInitInfoRune() {
    rune_item_info.reInitRune (show_item_other);
  }

  void setOtherContent() {
    Vector3 content_other_offset = ia_item_other.xyz_offset;
    Vector3 content_info_offset = ia_item_info.xyz_offset;
    if (show_item_other) {
      content_other_offset.x = offset_item_other_X.x;
      content_info_offset.x = offset_item_info_X.y;
    } else {
      content_other_offset.x = offset_item_other_X.y;
      content_info_offset.x = offset_item_info_X.x;
    }
    Managers.audioManager().playUI( SoundUIId.DRAG_HERO );
    // Both tweens start from the anchors' current offsets and last TWEEN_CONTENT, 0.15 s.
    StartCoroutine( TweenUI.tweenInsideAnchorOptimized (ia_item_other, ia_item_other.xyz_offset, content_other_offset, TWEEN_CONTENT) );
    StartCoroutine( TweenUI.tweenInsideAnchorOptimized (ia_item_info, ia_item_info.xyz_offset, content_info_offset, TWEEN_CONTENT) );
  }

  public void showOtherContent(bool is_recipe) {
    show_item_other = true;
    setOtherContent();
    // The path is cleared on every opening, and only the find branch seeds it with the selected
    // rune as its first entry.
    rune_item_path.resetPathList();
    if (is_recipe) {
      showFindOrRecipeContent(false);
      rune_item_recipe.init(unit, rune_item);
    } else {
      showFindOrRecipeContent(true);
      rune_item_find.initRuneItemFind(rune_item);
      addPathItem(rune_item);
    }
  }

  public void hideOtherContent() {
    show_item_other = false;
    setOtherContent();
    rune_item_info.reInitRune (show_item_other);
  }
  /// <summary>
  /// Switches to the find view for ri without touching the path list or show_item_other, then
  /// re-tweens to the offsets the current flag selects.
  /// </summary>
  public void showFindContent(RuneItem ri) {
    showFindOrRecipeContent(true);
    setOtherContent();
    rune_item_find.initRuneItemFind(ri);
  }

  public void hideFindContent() {
    // A null current item means the path has no earlier step, so the side panel closes; otherwise
    // the recipe view returns for that item.
    if ( getPathCurRuneItem () == null ) {
      hideOtherContent ();
    } else {
      showFindOrRecipeContent (false);
      rune_item_recipe.setNewRune (getPathCurRuneItem ());
    }
  }
  
  void showFindOrRecipeContent(bool show_find) {
    content_find.SetActive(show_find);
    content_recipe.SetActive(!show_find);
    rune_item_path.showFind(show_find);
  }
  
  public void addPathItem(RuneItem ri) {
    rune_item_path.addPathItem(ri);
  }
  
  public void removePathItem(RuneItem ri) {
    rune_item_path.removePathItem(ri);
  }

  /// <summary>
  /// Runs one revert per path step above id, with the step count read once at the start. Example: 4
  /// entries give getPathCount 3, so id 1 runs two reverts. The active panel is checked on every
  /// pass because a find revert can switch to the recipe view.
  /// </summary>
  public void setPathItem(int id) {
    for ( int i = rune_item_path.getPathCount (); i > id; i-- ) {
      if ( content_find.activeSelf ) {
        rune_item_find.onClickRevert ();
      } else if (content_recipe.activeSelf) {
        rune_item_recipe.onClickRevert ();
      }
    }
  }
   
  public RuneItem getPathCurRuneItem() {
    return rune_item_path.getCurRuneItem();
  }

  public override void closeDlg() {
    // Coroutines cannot start on an inactive object, so an inactive dialog closes at once without
    // the slide-back.
    if (gameObject.activeInHierarchy) {
      StartCoroutine (onCloseDlg ());
    } else {
      base.closeDlg ();
    }
  }

  IEnumerator onCloseDlg() {
    if (show_item_other) {
      show_item_other = false;
      setOtherContent ();
      // Waits until the slide-in ends before the base close runs; with no panel out, it waits a
      // single frame.
      yield return new WaitForSeconds (TWEEN_CONTENT);
    } else {
      yield return null;
    }
    base.closeDlg();
  }

  void allDlgsClosed(){
    show_item_other = false;
    // Snaps to the collapsed offsets without a tween, then forces both anchors to apply them.
    ia_item_other.xyz_offset.x = offset_item_other_X.y;
    ia_item_info.xyz_offset.x = offset_item_info_X.x;
    ia_item_other.forceUpdateAnchors();
    ia_item_info.forceUpdateAnchors();
  }

  public bool canInsertRune {
    get { return rune_item_info.canInsertRune; }
  }

  public bool canCollectRune {
    get { return rune_item_recipe.canCollectRune; }
  }

  public ButtonScript buttonPutOn {
    get { return rune_item_info.buttonPutOn; }
  }

  public ButtonScript buttonCollect {
    get { return rune_item_recipe.buttonCollect; }
  }

  void OnEnable() {
    ClientEventManagerMain.onViewerMoney += onMoney;
  }

  void OnDisable() {
    ClientEventManagerMain.onViewerMoney -= onMoney;
  }

  /// <summary>
  /// A money change while enabled reruns the full init with the stored rune. This refreshes counts
  /// and buttons, collapses the side panel, and may reopen it when the count is zero.
  /// </summary>
  void onMoney (MoneyInfo money) {
    initRuneItem (rune_item, runeset_idx, unit);
  }
}
