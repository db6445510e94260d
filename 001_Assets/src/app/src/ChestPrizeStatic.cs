/*
 * Main-scene countdown badge for the next free prize chest. It is shown only when the viewer has
 * level 6 and no chest is free yet. On enable it picks the chest whose free time is earliest and
 * runs a coroutine that refreshes an hours timer on each tick. When that time passes, or a chest
 * is already free, it lights the ring particle, tells the prize building to recheck free chests
 * and hides itself 0.7 s later. Clicking hides the badge and opens the chest prize dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChestPrizeStatic : MonoBehaviour {
  tk2dTextMesh tm_timer;
  GameObject go_particle;
  Coroutine timer_coroutine;
  Coroutine closer_coroutine;
  /// <summary>
  /// Maps each chest's current free time to the getter that re-reads it. Keys are DateTime, so when
  /// two chests share a time the later assignment replaces the earlier one; for example, crystal
  /// replaces gold.
  /// </summary>
  Dictionary<DateTime, Func<DateTime>> time_to_free = new Dictionary<DateTime, Func<DateTime>>();

  void Awake() {
    tm_timer = transform.Find("txtTimer").GetComponent<tk2dTextMesh>();
    go_particle = transform.Find("HOGStatusRing").gameObject;
    GetComponent<tk2dUIItem>().OnClick += onClick;
    go_particle.SetActive(false);
  }

  public void showDuringViewMainScene() {
    if (!GlobalCache.p_viewer.hasNeededLevel(6) || GlobalCache.p_viewer.chest_prize.hasFreeChests()) {
      gameObject.SetActive(false);
      return;
    }
    gameObject.SetActive(true);
  }

  void OnEnable() {
    checkAndStartTimer();
  }

  private void checkAndStartTimer() {
    ChestPrize chest_prize = GlobalCache.p_viewer.chest_prize;
    if (chest_prize.hasFreeChests()) {
      timerFinished();
      return;
    }
    DateTime free_crystal = chest_prize.timeOfFreeCrystalChest();
    DateTime free_gold = chest_prize.timeOfFreeGoldChest();
    DateTime free_gem = chest_prize.timeOfFreeGemChest();
    time_to_free.Clear();
    // The getter, not the DateTime, is stored, so the countdown follows the time if it changes
    // while counting.
    time_to_free[free_gold] = chest_prize.timeOfFreeGoldChest;
    time_to_free[free_crystal] = chest_prize.timeOfFreeCrystalChest;
    // The gem chest only counts from level 10.
    if (GlobalCache.p_viewer.hasNeededLevel(10)) {
      time_to_free[free_gem] = chest_prize.timeOfFreeGemChest;
    }
    // The earliest key picks the chest to count down to. For example, gold in 2 h and crystal in
    // 30 min shows 30 min.
    DateTime min_date_time = time_to_free.Keys.Min();
    timer_coroutine =  StartCoroutine(resetTimer(time_to_free[min_date_time]));
  }

  IEnumerator resetTimer(Func<DateTime> timeToReset) {
    WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
    for (;;) {
      DateTime time_of_next_reset = timeToReset();
      // MyTime.Now is read on each pass, so the loop ends on the first tick at or past the reset
      // time.
      if (time_of_next_reset <= MyTime.Now) {
        timerFinished();
        break;
      }
      TimeSpan dt = time_of_next_reset - MyTime.Now;
      tm_timer.text = TimeStringFormatFactory.getHoursTimer(dt);
      yield return wfs;
    }
  }

  private void timerFinished() {
    // Stops the countdown. This runs both from inside the coroutine and directly from
    // checkAndStartTimer.
    MonoBehaviourExpands.myStopCoroutine(this, ref timer_coroutine);
    go_particle.SetActive(true);
    closer_coroutine = StartCoroutine(TweenUI.waitAndDo(0.7f, waitAndDisable));
    (Managers.mainMenuSceneryUI().getClicked3DMainMenuItem(BuildingPositionControllerUI.Buildings.MainMenu_Prize) as MainMenuPrize)
      .checkFreeChests(true);
  }

  private void waitAndDisable() {
    gameObject.SetActive(false);
  }

  private void onClick() {
    gameObject.SetActive(false);
    Managers.dlgManager().addDlgChestPrize();
  }

  /// <summary>
  /// Turning the badge off also cancels both coroutines, so no pending tick or delayed hide runs
  /// while it is hidden.
  /// </summary>
  void OnDisable() {
    go_particle.SetActive(false);
    MonoBehaviourExpands.myStopCoroutine(this, ref timer_coroutine);
    MonoBehaviourExpands.myStopCoroutine(this, ref closer_coroutine);
  }
}
