/*
 * Lets the player spend potions of one type on heroes. It shows the potion, the exp per potion and
 * the count, plus a scrollable list with one entry per hero. List entries are pooled items reused
 * across init calls through a counter: startAddHeroExpUpper resets it, addHeroExpUpper fills or
 * spawns the next entry, and finishAddHeroExpUpper despawns leftovers and lays out the grid.
 * Events from the entries refresh the count and play an animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgUsePotions : DlgBase {
  tk2dUIScrollableArea scroll;
  GridLayout gl_content;

  PotionAvaUI potion_ava;
  tk2dTextMesh exp_count;
  tk2dTextMesh potions_count;

  PotionType potion_type;

  List<HeroExpUpperUI> hero_exp_uppers = new List<HeroExpUpperUI>();
  int hero_exp_upper_count = 0;

  protected override void Awake() {
    scroll = transform.Find("ContentDlg/ScrollRect").GetComponent<tk2dUIScrollableArea>();
    gl_content = scroll.contentContainer.GetComponent<GridLayout>();

    potion_ava = transform.Find("ContentDlg/ContentDesc/PotionAva").GetComponent<PotionAvaUI>();
    exp_count = transform.Find("ContentDlg/ContentDesc/ExpText").GetComponent<tk2dTextMesh>();
    potions_count = transform.Find("ContentDlg/ContentDesc/CountText").GetComponent<tk2dTextMesh>();

    // These handlers are subscribed in Awake and never removed, so each one checks
    // activeInHierarchy itself, because StartCoroutine fails on an inactive object.
    UIEventManager.heroExpUpByPotion += heroExpUpByPotion;
    UIEventManager.onDownNoInteractiveUpByPotion += onDownToNoInteractiveUpByPotion;
    base.Awake();
  }

  void onDownToNoInteractiveUpByPotion() {
    if (!gameObject.activeInHierarchy) return;
    StartCoroutine(TweenUI.scaleOriginalToNewAndBack(potions_count.gameObject, 1f, 1.3f, 0.15f, 0.15f));
  }

  void heroExpUpByPotion(BarrackItemId barrack_item_id) {
    if (!gameObject.activeInHierarchy) return;
    setPotionsCount();
    HeroExpUpperUI potion_exp_up = hero_exp_uppers.Find( x => x.unit.basic_data.barrack_item_id == barrack_item_id);
    // Runs on a shared host rather than this dialog, so the flying icon is not cut off when the
    // dialog is disabled.
    TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.moveDuplicate(potion_ava.iconPotion.gameObject, potion_ava.iconPotion.transform.position, potion_exp_up.transform.position, 0.3f, 0.01f, true));
  }

  public void init(PotionType potion_type) {
    this.potion_type = potion_type;
    potion_ava.setAva(potion_type);
    exp_count.text = string.Format(DialogsS.DLG_RUNES_CHEST_EXP_PER_POTION, PotionModel.getExpByPotion(potion_type));
    setPotionsCount();

    List<UnitHero> heroes = GlobalCache.p_viewer.units;
    UnitHero select_unit_hero = null;

    startAddHeroExpUpper();

    // In the hero info scene, the hero being edited is added first and then skipped in the loop so
    // it is not listed twice.
    if (Managers.scnManager().checkScene(SceneLocationId.LOC_HERO_INFO)) {
      select_unit_hero = Managers.charEditPanel().getUnit;
      addHeroExpUpper(select_unit_hero);
    }

    foreach (UnitHero unit_hero in heroes) {
      if (unit_hero == select_unit_hero) continue;
      addHeroExpUpper(unit_hero);
    }

    finishAddHeroExpUpper();
  }

  void startAddHeroExpUpper() {
    hero_exp_upper_count = 0;
  }

  void finishAddHeroExpUpper() {
    // Entries from the counter onward are left over from an earlier, longer list, so they are
    // despawned.
    for (int i = hero_exp_upper_count; i < hero_exp_uppers.Count; i++) {
      PoolManager.itemsPool.Despawn(hero_exp_uppers[i].gameObject);
    }
    gl_content.updatePosAndContentLength(scroll);
  }

  void addHeroExpUpper(UnitHero unit) {
    // A null hero, such as no selected unit, adds no entry and leaves the counter unchanged.
    if (unit == null) return;
    HeroExpUpperUI hero_upper = null;
    if (hero_exp_upper_count < hero_exp_uppers.Count) {
      hero_upper = hero_exp_uppers[hero_exp_upper_count];
    } else {
      hero_upper = createHeroExpUperUI();
    }
    hero_upper.setHero(unit, potion_type);
    hero_exp_upper_count++;
  }

  void setPotionsCount() {
    int potion_count = GlobalCache.p_viewer.potionsCount(potion_type);
    potions_count.text = potion_count.ToString();
    // The count text is green while any potion is left and red at zero.
    potions_count.textureGradient = potion_count > 0 ? (int)TextGradient.GREEN : (int)TextGradient.RED;
  }

  HeroExpUpperUI createHeroExpUperUI() {
    GameObject go_hero_exp_up = PoolManager.itemsPool.Spawn(ItemsUIIds.HERO_EXP_UP_BY_POTION_UI, Vector3.zero, Quaternion.identity, scroll.contentContainer.transform);
    LayersManager.changeSortingLayer(go_hero_exp_up, sorting_layer_name);
    HeroExpUpperUI hero_exp_upper = go_hero_exp_up.GetComponent<HeroExpUpperUI>();
    hero_exp_uppers.Add(hero_exp_upper);
    return hero_exp_upper;
  }

  protected override void onChangeLanguage() {
    setTitle(DialogsS.DLG_USE_POTIONS_TITLE);
  }
}
