/*
 * Keeps the list of runes the player drilled through in the rune dialog and shows it as a row of
 * buttons, one per entry. Entries are pushed by addPathItem and popped from the end by
 * removePathItem. Clicking a button trims the list back to that button's index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneItemPath : MonoBehaviour {
  static readonly Vector2 find_pos = new Vector2(0.0f, -240.0f);
  static readonly Vector2 recipe_pos = new Vector2(0.0f,-170.0f);

  DlgRuneItem dlg_rune_item;
  RuneItem cur_rune_item;
  GridLayout gl_path;
  RuneItemPathUI[] rune_paths;

  List<RuneItem> rune_items = new List<RuneItem>();

  void Awake () {
    dlg_rune_item = GetComponentInParent<DlgRuneItem> ();
    rune_paths = GetComponentsInChildren<RuneItemPathUI> ();
    gl_path = GetComponent<GridLayout> ();
    for (int i = 0; i < rune_paths.Length; i++) {
      // Each button gets its index, which comes back as id in setPathItem.
      rune_paths [i].initId (i);
    }
  }

  public void addPathItem(RuneItem ri) {
    rune_items.Add(ri);
    setRuneItemPath(rune_items);
  }

  public void removePathItem(RuneItem ri) {
    // The last entry is removed whatever ri is. The first entry is never removed here; only
    // cur_rune_item is cleared, which DlgRuneItem reads as nothing to go back to.
    if (rune_items.Count == 1) {
      cur_rune_item = null;
      return;
    }
    if (rune_items.Count > 0) {
      rune_items.Remove(rune_items[rune_items.Count - 1]);
      cur_rune_item = rune_items[rune_items.Count - 1];
      setRuneItemPath(rune_items);
    }
  }

  // id - index of button clicked.
  public void setPathItem(int id) {
    int src_idx = rune_items.Count - 1;
    // Example: with 4 entries and id 1, two removals leave entries 0 and 1, with entry 1 current.
    for (int i = src_idx; i > id; i--) {
      removePathItem (rune_items [i]);
    }
    dlg_rune_item.initLastRune ();
  }

  public void showFind (bool show_find) {
    transform.localPosition = show_find ? find_pos : recipe_pos;
  }

  public RuneItem getCurRuneItem() {
    return cur_rune_item;
  }

  public int getPathCount() {
    // Counts the steps beyond the first entry, and gives -1 when the list is empty.
    return rune_items.Count - 1;
  }

  public void resetPathList() {
    rune_items.Clear ();
  }

  //init
  void setRuneItemPath(List<RuneItem> rune_items) {
    // A single entry has nowhere to go back to, so the row is hidden; otherwise every entry except
    // the last is shown with is_rune true.
    if (rune_items.Count <= 1) {
      gameObject.SetActive(false);
    } else {
      gameObject.SetActive(true);
      int next_active_id = rune_items.Count;
      for( int i = 0; i < next_active_id; i++ ) {
        bool is_rune = false;
        if (next_active_id > 0 && i < next_active_id - 1) {
          is_rune = true;
        }
        rune_paths[i].gameObject.SetActive(true);
        rune_paths[i].initRuneItemPath(rune_items[i], i, is_rune);
      }
      for (int i = next_active_id; i < rune_paths.Length; i++) {
        rune_paths[i].gameObject.SetActive(false);
      }
      gl_path.updatePos(next_active_id - 1, false);
    }
  }
}
