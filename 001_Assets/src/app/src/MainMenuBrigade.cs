/*
 * Brigade building in the main menu, showing hero models on five slot transforms. Unit moves,
 * viewer unit lists and full viewer info each trigger a rebuild. The rebuild runs at once if the
 * object is active; otherwise it is deferred with need_update until OnEnable. A rebuild resets
 * every child model in each slot, then places the hero for each of the five brigade positions. A
 * click after a press opens the brigade scene after 0.1 s and marks the panel as opened from the
 * main castle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuBrigade : Clicked3DItemBase {
  List<Transform> hero_brigade = new List<Transform>();
  /// <summary>
  /// Uniform scale applied in Awake to every slot that was found.
  /// </summary>
  Vector3 scale_item = new Vector3(0.06f, 0.06f, 0.06f);
  bool need_update; // обновляем view с пом-ю этого флага

  protected override void Awake() {
    base.Awake();
    hero_brigade.Add(transform.Find("hero_brigade_0"));
    hero_brigade.Add(transform.Find("hero_brigade_1"));
    hero_brigade.Add(transform.Find("hero_brigade_2"));
    hero_brigade.Add(transform.Find("hero_brigade_3"));
    hero_brigade.Add(transform.Find("hero_brigade_4"));

    for (sbyte i = 0; i < hero_brigade.Count; i++) {
      if(hero_brigade[i] != null){
        hero_brigade[i].localScale = scale_item;
      }
    }

    ClientEventManagerUnits.unitMoved += onUnitMoved;
    ClientEventManagerUnits.onViewerUnits += onViewerUnits;
    ClientEventManagerMain.onFullViewerInfo += onFullViewerInfo;
    // скрываем вывеску
    SkyViewEventManager.onMainMenuCaptionsEnable += onCaptionsEnable;
  }

  private void onUnitMoved(UnitHero unit) {
    postponedUpdateUnits();
  }

  private void onViewerUnits() {
    postponedUpdateUnits();
  }

  private void onFullViewerInfo(HumanPerson p) {
    postponedUpdateUnits();
  }

  private void postponedUpdateUnits() {
    // A rebuild needs an active object; events that arrive while it is hidden only set the flag.
    if (gameObject.activeInHierarchy) {
      updateUnits();
    }else{
      need_update = true;
    }
  }

  void Start() {
    // Start runs the first build, deferred the same way if the object is inactive.
    postponedUpdateUnits();
  }

  public override void onColliderDown() {
    base.onColliderDown();
  }

  public override void onColliderUp() {
    base.onColliderUp();
  }

  public override void onColliderClick() {
    if (wasPressed) { 
      base.onColliderClick();
      StartCoroutine(delayBeforeClick());
    }
  }

  void OnEnable() {
    if (need_update) {
      updateUnits();
    }
  }

  IEnumerator delayBeforeClick() {
    yield return new WaitForSeconds(0.1f);
    Managers.brigadePanel().setFromMainCastle();
    Managers.scnManager().setViewScene(SceneLocationId.LOC_BRIGADE, SceneLocationId.LOC_MAINMENU);
  }

  void updateUnits() {
    Dbg.logFormat("MainMenuBrigade.updateUnits()  brigadeUnitsCount {0}", GlobalCache.p_viewer != null ? (object)GlobalCache.p_viewer.brigadeUnitsCount : null);
    // The flag is cleared first, so a deferred rebuild happens once.
    need_update = false;
    for (sbyte i = 0; i < hero_brigade.Count; i++) { 
      // Every child model in every slot is handed back to the loader before new heroes are placed.
      for (sbyte z = 0; z < hero_brigade[i].childCount; z++) {
        GameObject another_child = hero_brigade[i].GetChild(z).gameObject;
        // очищаем от предыдущих перснажей 
        if (another_child != null) {
          Managers.loaderManager().resetHero(another_child);
        }
      }
    }
    if (GlobalCache.p_viewer == null) {
      return; // может быть такое, если в главном меню мы нажмем кнопку обого (если только входим в игру)
    }

    // Positions 0 to 4 are cast to UnitPos; initCharacter ignores a null unit.
    for (sbyte i = 0; i < 5; i++) {
      UnitHero unit = GlobalCache.p_viewer.findUnitByPosition((UnitPos)i);
      initCharacter(unit);
    }
  }

  private void initCharacter(UnitHero unit) {
    if (unit != null) {
      // The slot comes from the unit's own posInBrigade, not from the loop index.
      Managers.loaderManager().setHero(unit.barrackItemId, hero_brigade[(sbyte)unit.basic_data.posInBrigade]);
    }
  }
}
