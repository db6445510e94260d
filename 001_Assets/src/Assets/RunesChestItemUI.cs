/*
 * A scrollable entry for one rune from a chest, drawn as its icon and an "x" count such as "x3"; a
 * click opens the rune item dialog for it with 0 as the second argument.
 */
using UnityEngine;

public class RunesChestItemUI : MonoBehaviour, IScrollableGameObject {
  RuneItem cur_rune_item;
  RuneItemUI rune_item_ui;
  tk2dTextMesh txt_rune_count;

  void Awake() {
    rune_item_ui = GetComponentInChildren<RuneItemUI>();
    txt_rune_count = GetComponentInChildren<tk2dTextMesh>();
  }

  public void init(RuneItemId rune_item_id, int rune_count) {
    cur_rune_item = GlobalCache.getRuneItem(rune_item_id);
    rune_item_ui.initRuneItem(cur_rune_item);
    txt_rune_count.text = string.Format("x{0}", rune_count);
  }

  public void click() {
    Managers.dlgManager().addDlgRuneItem(cur_rune_item, 0);
  }
}
