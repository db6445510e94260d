/*
 * Shows one hero's name, avatar and sub-level progress bar beside a button that spends a potion of
 * a chosen type on that hero. setHero must be called first, since it stores the hero and potion
 * type and records the hero's level as the baseline. A click asks UnitsModel to use the potion
 * and, on success, raises the global heroExpUpByPotion event, which this and every other active
 * subscriber answers by refreshing. The refresh animates the bar across any levels gained since
 * the baseline, then raises the baseline to the current level.
 */
using UnityEngine;

public class HeroExpUpperUI : MonoBehaviour {
  public UnitHero unit { get; private set;}
  AvaContentBase ava_base;
  tk2dTextMesh hero_name;
  PointsBarUI points_bar_ui;
  ButtonScript use_button;
  PotionType potion_type;
  const float TIME_ANIMATE = 0.37f;
  /// <summary>
  /// Hero level seen at the last setHero or refresh; the current level minus this gives the number
  /// of levels gained.
  /// </summary>
  short last_hero_lvl;

  void Awake() {
    ava_base = transform.Find("Unit/AvaContentBase").GetComponent<AvaContentBase>();
    hero_name = transform.Find("HeroNameCont/HeroName").GetComponent<tk2dTextMesh>();
    points_bar_ui = transform.Find("ExpBarForPotion").GetComponent<PointsBarUI>();
    use_button = transform.Find("ButtonPlus").GetComponent<ButtonScript>();
    use_button.action_click += onUpClick;
    use_button.onDownUIItem += onDownUIItem;
    points_bar_ui.init(true, true, false, false, false, true);
    UIEventManager.heroExpUpByPotion += heroExpUpByPotion;
  }

  void OnDestroy() {
    UIEventManager.heroExpUpByPotion -= heroExpUpByPotion;
  }

  void onDownUIItem(tk2dUIItem obj) {
    // Pressing the button while it is disabled raises a separate event, so other code can react to
    // a potion that cannot be used.
    if (!use_button.IsInteractive) {
      UIEventManager.onDownNoInteractiveUpByPotion();
    }
  }

  void heroExpUpByPotion(BarrackItemId barrack_item_id) {
    // Inactive instances stay subscribed but skip the refresh; the next setHero redraws them
    // anyway.
    if (gameObject.activeInHierarchy) {
      updateHero();
    }
  }

  void onUpClick() {
    if (UnitsModel.usePotionToUnit(unit, potion_type)) {
      UIEventManager.heroExpUpByPotion(unit.basic_data.barrack_item_id);
    }
  }

  public void setHero(UnitHero unit, PotionType potion_type) {
    StopAllCoroutines();
    this.unit = unit;
    this.potion_type = potion_type;
    hero_name.text = HeroStrings.getHeroInfo(unit.barrackItemId).name;

    int new_level = unit.level.getMaxSubLevel();
    int new_points = unit.level.sublevel;
    last_hero_lvl = unit.level.level;
    points_bar_ui.setPointsBar(new_points, new_level, 0, 0f, 0f);

    ava_base.updateStarsLevelAva(unit.barrackItemId, unit.getLevel, unit.colorLevel);
    use_button.setInteractive(UnitsModel.canUsePotionToUnit(unit, potion_type));
  }

  void updateHero() {
    StopAllCoroutines();

    int new_level = unit.level.getMaxSubLevel();
    int new_points = unit.level.sublevel;

    if (unit.getLevel != last_hero_lvl) {
      // Example: baseline 5 and current level 7 gives 2 gained levels, so the fourth bar argument
      // is 2 × 0.2846154 ≈ 0.57.
      int gained_hero_levels = unit.getLevel - last_hero_lvl;
      points_bar_ui.animPointsBar(new_points, new_level, gained_hero_levels, 
                                  gained_hero_levels * 0.2846154f, 0f);
      ava_base.setLevelTween(unit.getLevel, last_hero_lvl);
      last_hero_lvl = unit.getLevel;
    } else {
      points_bar_ui.setPointsBar(new_points, new_level, 0, TIME_ANIMATE, 0f);
    }

    use_button.setInteractive(UnitsModel.canUsePotionToUnit(unit, potion_type));
  }
}
