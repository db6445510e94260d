/*
 * Draws one day cell of a prize calendar: its day number, a spawned award widget, an optional VIP
 * bonus note and labels showing whether the prize was taken. Callers pick one of four public entry
 * points by the day's state; each first runs init and then sets the labels. Only toReceiveNow
 * starts the gold-flag particle and listens for onPrizeCalendarAwardGot; when that fires the cell
 * pulses, switches to the received-today look and animates the award resources. OnDisable removes
 * the particle and the subscription, and OnDespawn returns the award widget to the pool.
 */
using UnityEngine;
using System.Collections;

public class PrizeCalendarElementUI : MonoBehaviour {
  [SerializeField] tk2dTextMesh tm_day_num;
  [SerializeField] tk2dTextMesh tm_vip_info;
  [SerializeField] GameObject go_receive_label;
  [SerializeField] GameObject go_recieve_cur_day_label;
  [SerializeField] GameObject go_to_receive;
  [SerializeField] GameObject go_vip_info;
  [SerializeField] Transform award_base_ui_pivot;
  [SerializeField] ParticleUIBase particle_root;
  AwardBaseUI award_base_ui;

  void OnDisable() {
    launchToReceive(false);
    // Pairs with the subscription in toReceiveNow; removing a handler that was never added leaves
    // a C# event unchanged.
    ClientEventManagerAwards.onPrizeCalendarAwardGot -= onPrizeCalendarAwardGot;
  }

  public void receivedBeforeCurDay(int day_num, TaskAwardBase award, byte vip_for_bonus) {
    init(day_num, award, vip_for_bonus);
    go_receive_label.SetActive(true);
    go_recieve_cur_day_label.SetActive(false);
  }

  public void toReceiveNow(int day_num, TaskAwardBase award, byte vip_for_bonus) {
    init(day_num, award, vip_for_bonus);
    notReceived();
    launchToReceive(true);
    ClientEventManagerAwards.onPrizeCalendarAwardGot += onPrizeCalendarAwardGot;
  }

  public void notReceived(int day_num, TaskAwardBase award, byte vip_for_bonus) {
    init(day_num, award, vip_for_bonus);
    notReceived();
  }

  public void receiveCurDay(int day_num, TaskAwardBase award, byte vip_for_bonus) {
    init(day_num, award, vip_for_bonus);
    receiveCurDay();
  }

  void notReceived() {
    go_receive_label.SetActive(false);
    go_recieve_cur_day_label.SetActive(false);
  }

  void onPrizeCalendarAwardGot(byte prize_chest_award_num, int unit_which_getting, bool got_vip_bonus) {
    // Pulses the cell's scale from 1 to 1.1 and back; the label switch and resource animation are
    // passed as the tween's callback.
    StartCoroutine(TweenUI.scaleOriginalToNewAndBack(gameObject, 1f, 1.1f, 0.2f, 0.2f, 0f, 0.05f, () => {
      launchToReceive(false);
      receiveCurDay();

      award_base_ui.tweenResources(got_vip_bonus, unit_which_getting, 0.4f);
    }));
  }

  void receiveCurDay() {
    go_receive_label.SetActive(true);
    go_recieve_cur_day_label.SetActive(true);
  }

  void init(int day_num, TaskAwardBase award, byte vip_level_for_double) {
    tm_day_num.text = day_num.ToString();
    // Spawns a fresh award widget under the pivot and keeps the reference used later for the
    // resource tween and for despawning.
    addAwardBaseUI(award);
    setVipState(vip_level_for_double);
  }

  void addAwardBaseUI(TaskAwardBase award) {
    award_base_ui = MonoBehaviourExpands.mySpawnItem(this, ItemsUIIds.AWARD_BASE_ITEM, 
      award_base_ui_pivot, tm_day_num.SortingLayer).GetComponent<AwardBaseUI>();
      award_base_ui.initAward(award, 0.3f);
  }

  void launchToReceive(bool available) {
    if (available) {
      // The particle takes the day label's sorting layer so it draws in the same layer as the cell
      // text.
      particle_root.spawnParticle(ParticleUIIds.GOLD_FLAG_FOR_GOT_AWARD, tm_day_num.SortingLayer);
    } else {
      particle_root.despawnParticle();
    }
    go_to_receive.gameObject.SetActive(available);
  }

  void setRecieved(bool is_recieved) {
    go_receive_label.SetActive(is_recieved);
  }

  void setVipState(byte vip_level_for_bonus) {
    // A VIP level of 0 means no bonus, so the note is hidden; any other value, such as 3, is
    // formatted into the bonus text.
    if (vip_level_for_bonus == 0) {
      go_vip_info.gameObject.SetActive(false);
    } else {
      tm_vip_info.text = string.Format(DialogsS.DLG_PRIZE_CALENDAR_BONUS_FOR_VIP, vip_level_for_bonus);
      go_vip_info.gameObject.SetActive(true);
    }
  }

  IEnumerator OnDespawn() {
    // Returns the spawned award widget to the items pool and clears the reference, so a repeated
    // despawn does nothing more.
    if (award_base_ui != null) {
      PoolManager.itemsPool.Despawn(award_base_ui.gameObject);
      award_base_ui = null;
    }
    yield return null;
  }
}
