/*
 * Fills an info panel for one rank and rank level: a title made of the rank name and Roman level,
 * the rank description, a required-rating line, a big and a small rank icon, and a glow sprite
 * that can be shown or hidden.
 */
using UnityEngine;

public class InfoRankRateUI : MonoBehaviour {
  [SerializeField] tk2dTextMesh tm_title;
  [SerializeField] tk2dTextMesh tm_descr;
  [SerializeField] tk2dTextMesh tm_value;
  [SerializeField] RankForRateUI rank_ui_big;
  [SerializeField] RankForRateUI rank_ui_small;
  [SerializeField] tk2dSlicedSprite ss_glow;

  public void init(RankForRate rank_for_rate, sbyte rank_lvl) {
    tm_title.text = RankForRateUI.getRankNameLvl(rank_for_rate, rank_lvl);
    tm_descr.text = RankForRateUI.getRankDesc(rank_for_rate);
    tm_value.text = string.Format(DialogsS.DLG_RANK_FOR_RATE_VIEW_NEED_RATE_COUNT, "???");
    rank_ui_big.initBig(rank_for_rate, rank_lvl);
    rank_ui_small.init(rank_for_rate, rank_lvl);
  }

  public void setGlow(bool enable) {
    ss_glow.gameObject.SetActive(enable);
  }
}
