/*
 * Draws a rank icon with its level badge and turns ranks into display text. The instance methods
 * set two sprites through the sprite helper: the icon on this object's own sliced sprite and the
 * level on a child named ssRankGrade, both looked up lazily on first use, so init works without an
 * Awake. The static helpers build a rank name with a Roman-numeral level, a description for three
 * ranks, and an increased or decreased text from comparing an old rank with a new one.
 */
using UnityEngine;

public class RankForRateUI : MonoBehaviour {
  tk2dSlicedSprite ss_icon;
  tk2dSlicedSprite ss_level;

  public void init(RateRank rate_rank) { init(rate_rank.rank, rate_rank.rank_lvl); }

  public void init(RankForRate rank, sbyte rank_lvl) {
    Managers.spriteHelper().setSpriteRankIcon(ssIcon, rank);
    Managers.spriteHelper().setSpriteRankLevel(ssLevel, rank_lvl);
  }

  public void initBig(RateRank rate_rank) { initBig(rate_rank.rank, rate_rank.rank_lvl); }

  public void initBig(RankForRate rank, sbyte rank_lvl) {
    Managers.spriteHelper().setSpriteRankIconBig(ssIcon, rank);
    Managers.spriteHelper().setSpriteRankLevel(ssLevel, rank_lvl);
  }

  public static string getRankNameLvl(RateRank rate_rank) {
    return getRankNameLvl(rate_rank.rank, rate_rank.rank_lvl);
  }

  public static string getRankNameLvl(RankForRate rank_for_rate, sbyte rank_lvl) {
    string str_name = getRankName(rank_for_rate);
    // The sbyte level is cast to byte before conversion; for example, the gladiator rank at level
    // 2 yields the gladiator name, a space and the Roman form of 2.
    string str_lvl = CommonUIFuncs.getRomanNumber((byte)rank_lvl);
    return string.Format("{0} {1}", str_name, str_lvl);
  }

  static string getRankName(RankForRate rank_for_rate) {
    switch (rank_for_rate) {
    case RankForRate.RFR_ADEPT: return BaseS.RANK_FOR_RATE_ADEPT;
    case RankForRate.RFR_GLADIATOR: return BaseS.RANK_FOR_RATE_GLADIATOR;
    case RankForRate.RFR_MASTER: return BaseS.RANK_FOR_RATE_MASTER;
    case RankForRate.RFR_DESTROYER: return BaseS.RANK_FOR_RATE_DESTROYER;
    case RankForRate.RFR_LEGEND: return BaseS.RANK_FOR_RATE_LEGEND;
    case RankForRate.RFR_OVERLORD: return BaseS.RANK_FOR_RATE_OVERLORD;
    case RankForRate.RFR_INVICTUS: return BaseS.RANK_FOR_RATE_INVICTUS;
    // An unlisted rank gives an empty name, so getRankNameLvl then returns just a space and the
    // numeral.
    default: return string.Empty;
    }
  }

  public static string getRankDesc(RankForRate rank_for_rate) {
    switch (rank_for_rate) {
    case RankForRate.RFR_MASTER: return BaseS.RANK_FOR_RATE_MASTER_DESC;
    case RankForRate.RFR_LEGEND: return BaseS.RANK_FOR_RATE_LEGEND_DESC;
    case RankForRate.RFR_OVERLORD: return BaseS.RANK_FOR_RATE_OVERLORD_DESC;
    // Only master, legend and overlord have descriptions; every other rank returns an empty
    // string.
    default: return string.Empty;
    }
  }

  public static string getRankChangeStatus(RateRank rate_rank, RankForRate old_rank, sbyte old_rank_lvl) {
    // Если ранг понизился по типу: на новом ранге ниже, чем было
    if ((byte)rate_rank.rank < (byte)old_rank) {
      return BaseS.RANK_FOR_RATE_DECREASED;
    }
    // Если ранг повысился по типу: на новом ранге выше, чем было
    if ((byte)rate_rank.rank > (byte)old_rank) {
      return BaseS.RANK_FOR_RATE_INCREASED;
    }
    // Иначе, ранг по типу не изменился, те остался тем же
    // Поэтому, смотрим на левел ранга:
    // Если он понизился
    if (rate_rank.rank_lvl < old_rank_lvl) {
      return BaseS.RANK_FOR_RATE_DECREASED;
    }
    // Если он повысился
    if (rate_rank.rank_lvl > old_rank_lvl) {
      return BaseS.RANK_FOR_RATE_INCREASED;
    }
    // Иначе, вообще не изменился
    return string.Empty;
  }

  tk2dSlicedSprite ssIcon {
    get {
      if (ss_icon == null) {
        ss_icon = transform.GetComponent<tk2dSlicedSprite>();
      }
      return ss_icon;
    }
  }

  tk2dSlicedSprite ssLevel {
    get {
      if (ss_level == null) {
        ss_level = transform.Find("ssRankGrade").GetComponent<tk2dSlicedSprite>();
      }
      return ss_level;
    }
  }
}
