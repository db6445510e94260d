/*
 * One step in a rune dialog's path: it shows a rune with an optional arrow after it and, when
 * clicked, tells the parent DlgRuneItem which path index it holds. That index comes only from
 * initId, so it has to be set apart from initRuneItemPath.
 */
using UnityEngine;

public class RuneItemPathUI : MonoBehaviour {
  DlgRuneItem dlg_rune_item;
  RuneItemUI rune_item_ui;
  GameObject spr_arrow;
  int cur_id;

  void Awake() {
    dlg_rune_item = GetComponentInParent<DlgRuneItem>();
    rune_item_ui = GetComponentInChildren<RuneItemUI>();
    spr_arrow = transform.Find("SpriteArrow").gameObject;

    GetComponent<tk2dUIItem>().OnClick += onClickRuneItemPath;
  }

  public void initRuneItemPath(RuneItem rune_item, int id, bool show_arrow) {
    rune_item_ui.initRuneItem(rune_item);
    spr_arrow.SetActive(show_arrow);
  }

  public void initId(int id){
    cur_id = id;
  }

  void onClickRuneItemPath() {
    dlg_rune_item.setPathItem(cur_id);
  }
}
