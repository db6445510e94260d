/*
 * Arena building in the main menu. A click that follows a real press plays the click sound and,
 * after 0.1 s, opens the arena scene. Below level 9 it shows a tooltip naming the required level
 * instead. Hiding captions blocks its taps.
 */
using System.Collections;
using UnityEngine;

public class MainMenuArena : Clicked3DItemBase {
  protected override void Awake() {
    base.Awake();
    // скрываем вывеску
    SkyViewEventManager.onMainMenuCaptionsEnable += onCaptionsEnable;
  }

  public override void onColliderDown() {
    base.onColliderDown();
  }

  public override void onColliderUp() {
    base.onColliderUp();
  }

  public override void onColliderClick() {
    // Clicks with no preceding press, or after a drag cancelled the press, are ignored.
    if (wasPressed) {
      base.onColliderClick();
      StartCoroutine(delayBeforeClick());
    }
  }

  IEnumerator delayBeforeClick() {
    yield return new WaitForSeconds(0.1f);
    if(!GlobalCache.p_viewer.hasNeededLevel(9)){
      Managers.tipManager().AddTooltipMessage(string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, 9));
      yield break;
    }
    Managers.scnManager().setViewScene(SceneLocationId.LOC_ARENA_BASE, SceneLocationId.LOC_MAINMENU);
  }
}
