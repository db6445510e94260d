/*
 * Shows one ingredient of a rune recipe: the rune icon, a sign icon telling whether that rune can
 * be collected, and an owned/needed count. initRuneItemPart reads the viewer's stock and the
 * needed amount; a click adds the rune to the parent recipe's path. tweenResources flies a rune
 * copy toward the recipe, counts the label down by the needed amount, and returns the delay
 * reported by the fly tween.
 */
using UnityEngine;

public class RuneItemPartUI : MonoBehaviour {
  RuneItemRecipe rune_item_recipe;
  RuneItemUI rune_item_ui;
  tk2dTextMesh txt_part_count;
  SignIconUI sign_icon;
  ushort runes_count;
  ushort need_runes;
  bool has_needed_count;
  RuneItem cur_rune_item;

  public float delay_add = 0f;
  public float time_add = 0.25f;

  void Awake() {
    rune_item_recipe = GetComponentInParent<RuneItemRecipe>();
    sign_icon = GetComponentInChildren<SignIconUI>();
    rune_item_ui = GetComponentInChildren<RuneItemUI>();
    txt_part_count = GetComponentInChildren<tk2dTextMesh>();

    if (rune_item_recipe != null) {
      // Without a RuneItemRecipe parent no click handler is attached, so the part cannot be
      // clicked.
      GetComponent<tk2dUIItem>().OnClick += onClickRuneItemPart;
    }
  }

  public void initRuneItemPart(RuneItemId rune_item_id, ushort rune_item_count, bool show_text_count = true) {
    cur_rune_item = GlobalCache.getRuneItem(rune_item_id);
    runes_count = (ushort)GlobalCache.p_viewer.getRunesCnt(rune_item_id);
    need_runes = rune_item_count;
    rune_item_ui.initRuneItem(cur_rune_item);
    sign_icon.initSignIcon(RuneModel.canRuneBeCollected(rune_item_id));
    // Example: 3 owned and 5 needed gives false, and the label reads 3/5 in yellow.
    has_needed_count = runes_count >= need_runes;
    if (show_text_count) {
      TextGradient clr_type = has_needed_count ? TextGradient.WHITE : TextGradient.YELLOW;

      txt_part_count.gameObject.SetActive(true);
      tk2dTextMeshExpands.textWith2Colors(txt_part_count, "{0}/{1}", clr_type, runes_count, need_runes);
    } else {
      txt_part_count.gameObject.SetActive(false);
    }
  }

  public bool hasNeededCount() {
    return has_needed_count;
  }

  void onClickRuneItemPart() {
    rune_item_recipe.addNewRuneToPath(cur_rune_item);
  }

  public float tweenResources() {
    float delay_end = 0f;
    TweenUIResources tween_res_ui = TweenUIResourcesManagerUI.getFreeTweenResources();
    tween_res_ui.setSetting(rune_item_ui.gameObject, 0.25f, 0.1f, 0.3f, -2f, 0.5f, 0.25f, false);
    delay_end = tween_res_ui.tweenRune(1, cur_rune_item, rune_item_recipe.getRunePos(), rune_item_recipe.tuneRune);

    // Example: 7 owned and 5 needed gives 2; the format yields the template "{0}/5", so the label
    // counts from 7/5 down to 2/5.
    ushort new_runes_cnt = (ushort)(runes_count - need_runes);
    StartCoroutine(TweenUI.tweenNumber(txt_part_count, (float)runes_count, (float)new_runes_cnt, 
                   string.Format("{0}/{1}", "{0}", need_runes), time_add, delay_add));

    return delay_end;
  }
}
