/*
 * Post button in the bottom panel. It shows the post icon and label, opens the post dialog on tap,
 * and shows its sign while PostModel reports any posts. While enabled it listens to eight events:
 * full viewer info, subscription bonuses, subscriptions, prize-for-top info, new prizes, prizes
 * got, bonus points and presaved system messages. Each handler only re-runs initSignIcon, so the
 * badge is recomputed after each event.
 */
using UnityEngine;

public class DownPanelBtnPost : DownPanelBtnBase {
    override protected void Awake() {
        base.Awake();
        drawIcon(POST_ICON_NAME);
    }

    override protected void OnEnable() {
        // base.OnEnable refreshes the badge before the subscriptions, so a state reached while the
        // button was disabled shows at once.
        base.OnEnable();
        ClientEventManagerMain.onFullViewerInfo += onFullViewerInfoPost;
        ClientEventManagerBank.onSubscriptionsBonusesInfo += onSubscriptionsBonusesInfo;
        ClientEventManagerBank.onSubscriptions += onSubscriptions;
        ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo += onPrizeForTopAllPrizeInfo;
        ClientEventManagerPrizeForTop.onPrizeForTopNewPrize += onPrizeForTopNewPrize;
        ClientEventManagerPrizeForTop.onPrizeForTopPrizeGot += onPrizeForTopPrizeGot;
        ClientEventManagerMain.onBonusPointsReceived += onBonusPointsReceived;
        ClientEventManagerSystemMessages.onPresavedSystemMessage += onPresavedSystemMessage;
    }

    override protected void OnDisable() {
        // Each subscription made in OnEnable is removed here. A disabled button receives none of
        // these events and is refreshed by OnEnable when it returns.
        ClientEventManagerMain.onFullViewerInfo -= onFullViewerInfoPost;
        ClientEventManagerBank.onSubscriptionsBonusesInfo -= onSubscriptionsBonusesInfo;
        ClientEventManagerBank.onSubscriptions -= onSubscriptions;
        ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo -= onPrizeForTopAllPrizeInfo;
        ClientEventManagerPrizeForTop.onPrizeForTopNewPrize -= onPrizeForTopNewPrize;
        ClientEventManagerPrizeForTop.onPrizeForTopPrizeGot -= onPrizeForTopPrizeGot;
        ClientEventManagerMain.onBonusPointsReceived -= onBonusPointsReceived;
        ClientEventManagerSystemMessages.onPresavedSystemMessage -= onPresavedSystemMessage;
    }

    override protected bool showSign() {
        return PostModel.hasAnyPosts();
    }

    override protected void onChangeLanguage() {
        tk2dTextMeshExpands.scaledOneLineText(tm_name, BaseS.POST);
    }

    override protected void onClick() {
        if(Managers.mainCameraManager().isBlockedTap) {
            return;
        }
        Managers.dlgManager().addDlgPost();
    }

    /// <summary>
    /// The handler parameters here and below are unused; only the fact that the event fired
    /// matters.
    /// </summary>
    void onFullViewerInfoPost(HumanPerson p) {
        initSignIcon();
    }

    void onSubscriptionsBonusesInfo(int crystal_bonus, int raid_tickets_daily_bonus, short for_days) {
        initSignIcon();
    }

    void onSubscriptions() {
        initSignIcon();
    }

    void onPrizeForTopAllPrizeInfo() {
        initSignIcon();
    }

    void onPrizeForTopNewPrize(OnePrizeForTop one_prize_for_top) {
        initSignIcon();
    }

    void onPrizeForTopPrizeGot() {
        initSignIcon();
    }

    void onBonusPointsReceived() {
        initSignIcon();
    }

    void onPresavedSystemMessage() {
        initSignIcon();
    }
}
