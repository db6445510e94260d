/*
 * Daily quest button in the bottom panel. It is shown only while the viewer has reached level 12,
 * and its sign shows while a daily quest prize can be claimed. A tap only sends a daily quest info
 * request; the dialog opens later, when the all-info event arrives. Scene changes decide when the
 * level check runs.
 */
using UnityEngine;

public class DownPanelBtnDailyQuest : DownPanelBtnBase {
    override protected void Awake() {
        base.Awake();
        drawIcon(DAILY_QUEST_ICON_NAME);
        // Kept in Awake, not OnEnable, so it still runs while checkActivity has deactivated the
        // object and can turn it on again. It is removed in OnDestroy.
        SkyViewEventManager.viewSceneSet += viewSceneSet;
    }

    override protected void OnEnable() {
        ClientEventManagerDailyQuest.onDailyQuestHasEnoughProgressPoints += onDailyQuestHasEnoughProgressPoints;
        ClientEventManagerDailyQuest.onDailyQuestAwardsGot += onDailyQuestAwardsGot;
        ClientEventManagerDailyQuest.onDailyQuestOneInfo += onDailyQuestOneInfo;
        ClientEventManagerDailyQuest.onDailyQuestAllInfo += onDailyQuestAllInfo;
    }

    override protected void OnDisable() {
        ClientEventManagerDailyQuest.onDailyQuestHasEnoughProgressPoints -= onDailyQuestHasEnoughProgressPoints;
        ClientEventManagerDailyQuest.onDailyQuestAwardsGot -= onDailyQuestAwardsGot;
        ClientEventManagerDailyQuest.onDailyQuestOneInfo -= onDailyQuestOneInfo;
        ClientEventManagerDailyQuest.onDailyQuestAllInfo -= onDailyQuestAllInfo;
    }

    override protected void OnDestroy() {
        base.OnDestroy();
        SkyViewEventManager.viewSceneSet -= viewSceneSet;
    }

    override protected void onChangeLanguage() {
        tk2dTextMeshExpands.scaledOneLineText(tm_name, BaseS.DAILY_QUEST);
    }

    override protected void onClick() {
        if(Managers.mainCameraManager().isBlockedTap) {
            return;
        }
        DailyQuestModel.dailyQuestInfoRequest();
    }

    override protected bool showSign() {
        return DailyQuestModel.canGetDailyQuestPrize();
    }

    void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
        // Level changes are followed only while in the main menu. Entering it subscribes and
        // checks at once, and leaving it unsubscribes. Example: going from the main menu to
        // another location removes onViewerLevel, and coming back adds it and re-checks the level.
        if (new_location == SceneLocationId.LOC_MAINMENU) {
            ClientEventManagerMain.onViewerLevel += onViewerLevel;
            checkActivity();
        } else if (prev_location == SceneLocationId.LOC_MAINMENU) {
            ClientEventManagerMain.onViewerLevel -= onViewerLevel;
        }
    }

    void onViewerLevel() {
        checkActivity();
    }

    void checkActivity() {
        // Deactivating also runs OnDisable, which drops the daily quest event subscriptions until
        // the object is active again.
        gameObject.SetActive(GlobalCache.p_viewer.hasNeededLevel(12));
    }

    void onDailyQuestHasEnoughProgressPoints() {
        initSignIcon();
    }

    void onDailyQuestAwardsGot() {
        initSignIcon();
    }

    void onDailyQuestOneInfo(DailyQuestInfo.DailyQuestId daily_quest_id, short cnt) {
        initSignIcon();
    }

    /// <summary>
    /// Every all-info event opens the daily quest dialog, and this is how the request sent on tap
    /// ends in a dialog.
    /// </summary>
    void onDailyQuestAllInfo() {
        initSignIcon();
        Managers.dlgManager().addDlgDailyQuestInfo();
    }
}
