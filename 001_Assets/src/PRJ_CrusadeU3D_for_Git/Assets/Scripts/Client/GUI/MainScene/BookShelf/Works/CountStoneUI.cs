/*
 * Stone icon with a "need/have" counter that serves as a requirement chip. updateInfo stores the
 * need, colours the counter green or red and sets the stone name as the tooltip shown while
 * pressed. hasEnoughStones lets callers treat hidden chips as satisfied.
 */
using UnityEngine;

public class CountStoneUI : StoneItemUI {

    private tk2dTextMesh stone_count;
    private tk2dUIItem this_ui_item;

    private string tooltip_txt = string.Empty;
    bool has_enough_stones = false;
    private int need_count;


    private void Awake() {
        this_ui_item = GetComponent<tk2dUIItem>();
        stone_count = GetComponentInChildren<tk2dTextMesh>();
        this_ui_item.OnDown += onDownThisStone;
        this_ui_item.OnUp += onUpThisStone;
    }

    public void updateInfo(StoneType stone_type, int need_count, int has_cont) {
        this.need_count = need_count;

        // For example, need 3 and have 5 gives "3/5" in green; need 4 and have 2 gives "4/2" in
        // red.
        stone_count.text = string.Format("{0}/{1}", need_count, has_cont);

        selectIcon(stone_type);
        has_enough_stones = has_cont >= need_count;
        stone_count.textureGradient = has_enough_stones ?
            ColorUtils.TextureGradient.GREEN : ColorUtils.TextureGradient.RED;
        tooltip_txt = getStoneName(stone_type);
    }

    /// <summary>
    /// Uses need_count from the last updateInfo call.
    /// </summary>
    public void setOnlyNeedCount() {
        stone_count.text = string.Format("{0}", need_count);
    }

    public bool hasEnoughStones() {
        // A hidden chip never blocks, so callers can check every chip whether or not it is in use.
        if (!gameObject.activeSelf || has_enough_stones) {
            return true;
        } else {
            return false;
        }
    }

    private void onDownThisStone() {
        Managers.tipManager().AddTooltipInfo(tooltip_txt, this_ui_item);
    }

    private void onUpThisStone() {
        Managers.tipManager().closeTip();
    }

   
}
