/*
 * Shows the prize calendar as a scrollable list of daily awards, built from the current prizes and
 * the viewer's progress. One button either takes the next award or closes the dialog. The list is
 * rebuilt on each enable and on calendar updates, and cleared on close.
 */
using UnityEngine;

public class DlgPrizeCalendar : DlgBase {
  tk2dUIScrollableArea scroll;
  GridLayout gl_content;

  protected override void Awake() {
    scroll = transform.Find("ContentDlg/ScrollRectAwards").GetComponent<tk2dUIScrollableArea>();
    gl_content = scroll.contentContainer.GetComponent<GridLayout>();

    // The same button receives the award or closes; updateButton switches its label and colour.
    btn_ok.action_click += onButtonReceiveAwardClick;

    base.Awake();
  }
  
  void OnEnable() {
    initAwards();
    ClientEventManagerAwards.onPrizeCalendarAwardGot += onPrizeCalendarAwardGot;
    ClientEventManagerAwards.onPrizeCalendarUpdated += onPrizeCalendarUpdated;
  }
  
  void OnDisable() {
    ClientEventManagerAwards.onPrizeCalendarAwardGot -= onPrizeCalendarAwardGot;
    ClientEventManagerAwards.onPrizeCalendarUpdated -= onPrizeCalendarUpdated;
  }

  void onPrizeCalendarAwardGot(byte num, int getting, bool got_vip_bonus) {
    updateButton();
  }
  
  PersonPrizeCalendar personPrizeCalendar {
    get { return GlobalCache.p_viewer.person_prize_calendar; }
  }

  void updateButton() {
    bool enable = personPrizeCalendar.isNextAwardAvailable;
    btn_ok.setBtnColor( enable ? ButtonScript.ButtonColor.Green : ButtonScript.ButtonColor.Red );
    btn_ok.setName( enable ? DialogsS.DLG_PRIZE_CALENDAR_BTN_NAME_TAKE : DialogsS.DLG_PRIZE_CALENDAR_BTN_NAME_CLOSE );    
  }
  
  void initAwards() {
    int next_award_num = personPrizeCalendar.next_reward_num;
    bool is_next_award_available = personPrizeCalendar.isNextAwardAvailable;
    int cur_num = 0;
    // Indexes are zero-based and award numbers one-based. Example with next_reward_num 3: if the
    // award is available, entries 0-2 show as received and entry 3 (award 4) as take now; if not,
    // entries 0-1 show as received, entry 2 (award 3) as received today, and the rest as not
    // received.
    foreach(TaskAwardBase ta in PrizeCalendar.currentPrizes ) {
      byte vip_lev = PrizeCalendar.vipLevelForBonus((byte)cur_num);
      int award_num = cur_num + 1;
      if(is_next_award_available) {
        if(cur_num < next_award_num) {
          addCalendarPrizeElement().receivedBeforeCurDay(award_num, ta, vip_lev);
        } else if(cur_num == next_award_num) {
          addCalendarPrizeElement().toReceiveNow(award_num, ta, vip_lev);
        } else {
          addCalendarPrizeElement().notReceived(award_num, ta, vip_lev);
        }
      } else {
        if(cur_num < next_award_num - 1) {
          addCalendarPrizeElement().receivedBeforeCurDay(award_num, ta, vip_lev);
        } else if(cur_num == next_award_num - 1) {
          addCalendarPrizeElement().receiveCurDay(award_num, ta, vip_lev);
        } else {
          addCalendarPrizeElement().notReceived(award_num, ta, vip_lev);
        }
      }
      cur_num++;
    }
    gl_content.updatePosAndContentLength(scroll, true);
    updateButton();
  }
  
  PrizeCalendarElementUI addCalendarPrizeElement() {
    return spawnItem(ItemsUIIds.PRIZE_CALENDAR_ELEMENT, gl_content.transform).GetComponent<PrizeCalendarElementUI>();
  }
  
  void onPrizeCalendarUpdated() {
    // Old elements are despawned before the rebuild so entries do not pile up.
    despawnItems(gl_content);
    initAwards();	
  }

  public override void closeDlg() {
    despawnItems(gl_content);
    StopAllCoroutines();
    base.closeDlg();
  }

  void onButtonReceiveAwardClick(){
    if (personPrizeCalendar.isNextAwardAvailable) {
      // Only requests the award; the button is refreshed when the award-got event arrives.
      AwardsModel.getPrizeCalendarAward();
    } else {
      closeDlg();
    }
  }

  protected override void onChangeLanguage() {
    setSubtitle(DialogsS.DLG_PRIZE_CALENDAR_TIP);
  }
}
