/*
 * Calendar button in the bottom panel. It shows the calendar icon and label, opens the prize
 * calendar dialog on tap, and shows its sign while the viewer's next calendar award is available.
 */
using UnityEngine;

public class DownPanelBtnCalendar : DownPanelBtnBase {
    override protected void Awake() {
        base.Awake();
        drawIcon(CALENDAR_ICON_NAME);
    }

    override protected void OnEnable() {
        base.OnEnable();
        // Both events can change whether an award is available, so each one re-runs initSignIcon.
        // They are removed in OnDisable, so a disabled button is not updated.
        ClientEventManagerAwards.onPrizeCalendarAwardGot += onPrizeCalendarAwardGot;
        ClientEventManagerMain.onFullViewerInfo += onFullViewerInfoCalendar;
    }

    override protected void OnDisable() {
        ClientEventManagerAwards.onPrizeCalendarAwardGot -= onPrizeCalendarAwardGot;
        ClientEventManagerMain.onFullViewerInfo -= onFullViewerInfoCalendar;
    }

    override protected bool showSign() {
        return GlobalCache.p_viewer.person_prize_calendar.isNextAwardAvailable;
    }

    override protected void onChangeLanguage() {
        tk2dTextMeshExpands.scaledOneLineText(tm_name, BaseS.CALENDAR);
    }

    override protected void onClick() {
        if(Managers.mainCameraManager().isBlockedTap) {
            return;
        }
        Managers.dlgManager().addDlgPrizeCalendar();
    }

    void onPrizeCalendarAwardGot(byte prize_chest_award_num, int unit_which_getting, bool got_vip_bonus) {
        initSignIcon();
    }

    void onFullViewerInfoCalendar(HumanPerson p) {
        initSignIcon();
    }
}
