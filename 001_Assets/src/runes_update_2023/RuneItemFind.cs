/*
 * Shows where one rune can be found (its icon, full name and map pointers), with a revert button
 * that steps back along the dialog's rune path.
 */
using UnityEngine;

public class RuneItemFind : MonoBehaviour {
  DlgRuneItem dlg_rune_item;
  RuneItemUI rune_item_ui;
  tk2dTextMesh txt_rune_name;
  MapPointerListUI map_pointer_list;

  RuneItem cur_rune_item;

	void Awake () {
    dlg_rune_item = GetComponentInParent<DlgRuneItem> ();
    rune_item_ui = GetComponentInChildren<RuneItemUI> ();
    txt_rune_name = transform.Find ("Content_Title/TextRuneName").GetComponent<tk2dTextMesh> ();
    map_pointer_list = GetComponentInChildren<MapPointerListUI> (true);
    transform.Find ("ButtonRevert").GetComponent<tk2dUIItem> ().OnClick += onClickRevert;
	}

  //init
  public void initRuneItemFind(RuneItem rune_item) {
    Dbg.logFormat("RuneItemFind.initRuneItemFind( RuneItem {0} )", rune_item);
    cur_rune_item = rune_item;
    rune_item_ui.initRuneItem (cur_rune_item, false);
    txt_rune_name.text = string.Format ("{0}", ShopRuneInfoStrings.getRuneItemInfo (cur_rune_item.rune_item_id).full_name);
    // Map pointers are looked up by the rune's item id.
    map_pointer_list.findRunes (cur_rune_item.rune_item_id);
  }

  /// <summary>
  /// Pops the last path entry first, so that hideFindContent sees the previous rune, or null, as
  /// the current item.
  /// </summary>
  public void onClickRevert(){
    dlg_rune_item.removePathItem (cur_rune_item);
    dlg_rune_item.hideFindContent ();
  }
}
