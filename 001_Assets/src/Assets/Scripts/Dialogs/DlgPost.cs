/*
 * Mail dialog that lists post entries in this order: a current system message, a bonus-points
 * award, a subscription bonus and prizes for top places. draw spawns one PostInfoUI per entry into
 * the grid, and clear despawns them all. Every subscribed server event runs clear then draw, so
 * the list is always rebuilt from the model rather than patched. Enabling draws and disabling
 * clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Controls;
using ClientDataStructures;
using ClientDataStructures.StaticDataConfig;
using ClientDataStructures.PossibleTask;
using ClientServices;

public class DlgPost : DlgBase
{
    /// <summary>
    /// Cap on the number of entries; it is checked only inside the top-prize loop, after each prize
    /// is added.
    /// </summary>
    const byte MAX_POST_INFOES = 8;

    GridLayout gl_posts_info;
    tk2dUIScrollableArea scroll;
    /// <summary>
    /// Handle of the timer that rebuilds the list when the system message's time runs out; clear
    /// stops it so repeated rebuilds do not stack timers.
    /// </summary>
    Coroutine sys_msg_hide_coroutine;
    /// <summary>
    /// Working copy of the viewer's top prizes, reversed for display; clear empties it so AddRange
    /// in the next draw does not duplicate entries.
    /// </summary>
    List<OnePrizeForTop> prizes_for_top = new List<OnePrizeForTop>();

    protected override void Awake()
    {
        scroll = GetComponentInChildren<tk2dUIScrollableArea>();
        gl_posts_info = scroll.contentContainer.GetComponent<GridLayout>();

        base.Awake();
    }

    void OnEnable()
    {
        ClientEventManagerMain.onFullViewerInfo += onFullViewerInfoPost;
        ClientEventManagerBank.onSubscriptionsBonusesInfo += onSubscriptionsBonusesInfo;
        ClientEventManagerBank.onSubscriptions += onSubscriptions;
        ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo += onPrizeForTopAllPrizeInfo;
        ClientEventManagerPrizeForTop.onPrizeForTopNewPrize += onPrizeForTopNewPrize;
        ClientEventManagerPrizeForTop.onPrizeForTopPrizeGot += onPrizeForTopPrizeGot;
        ClientEventManagerMain.onBonusPointsReceived += onBonusPointsReceived;
        ClientEventManagerSystemMessages.onPresavedSystemMessage += onPresavedSystemMessage;
        draw();
    }

    void OnDisable()
    {
        ClientEventManagerMain.onFullViewerInfo -= onFullViewerInfoPost;
        ClientEventManagerBank.onSubscriptionsBonusesInfo -= onSubscriptionsBonusesInfo;
        ClientEventManagerBank.onSubscriptions -= onSubscriptions;
        ClientEventManagerPrizeForTop.onPrizeForTopAllPrizeInfo -= onPrizeForTopAllPrizeInfo;
        ClientEventManagerPrizeForTop.onPrizeForTopNewPrize -= onPrizeForTopNewPrize;
        ClientEventManagerPrizeForTop.onPrizeForTopPrizeGot -= onPrizeForTopPrizeGot;
        ClientEventManagerMain.onBonusPointsReceived -= onBonusPointsReceived;
        ClientEventManagerSystemMessages.onPresavedSystemMessage -= onPresavedSystemMessage;
        clear();
    }

    /// <summary>
    /// Expects clear to have run first, so the grid and prizes_for_top start empty.
    /// </summary>
    void draw()
    {
        // рисуем созданные данные
        byte count = 0;

        // системное сообщение
        if (SystemMessagesModel.hasActualMessage())
        {
            var spi = spawnItem(ItemsUIIds.POST_INFO, gl_posts_info.transform).GetComponent<PostInfoUI>();
            spi.initPresavedSystemMessage();
            sys_msg_hide_coroutine = StartCoroutine(sysMsgHideCoroutine());
            ++count;
        }

        // за бонусные очки
        if (PostModel.hasBonusPoints)
        {
            var spi = spawnItem(ItemsUIIds.POST_INFO, gl_posts_info.transform).GetComponent<PostInfoUI>();
            spi.initBonusPoints(PostModel.taskAwardsForBonusPoints());
            ++count;
        }

        // подписка акционная
        if (GlobalCache.p_viewer.subscriptions.hasBonusesForSubscriptions())
        {
            var spi = spawnItem(ItemsUIIds.POST_INFO, gl_posts_info.transform).GetComponent<PostInfoUI>();
            spi.initSubscription(PostModel.taskAwardsForSubscriptions(), GlobalCache.p_viewer.subscriptions.bonus_for_days);
            ++count;
        }

        // за попадание в топ
        prizes_for_top.AddRange(GlobalCache.p_viewer.person_prizes_for_top.prizes_for_top);
        // Only the copy is reversed, so the last prize in the viewer's list is shown first while
        // the source list keeps its order.
        prizes_for_top.Reverse();
        foreach (OnePrizeForTop pft in prizes_for_top)
        {
            var spi = spawnItem(ItemsUIIds.POST_INFO, gl_posts_info.transform).GetComponent<PostInfoUI>();
            spi.initTop(PostModel.taskAwardsForTop(pft), pft);
            ++count;

            // Example: with a system message, bonus points and a subscription, count is 3 on
            // entering the loop, so at most 5 prizes are added before count reaches 8.
            if (count >= MAX_POST_INFOES)
                break;
        }

        // для прокрутки скролерра!
        gl_posts_info.updatePosAndContentLength(scroll);

        // The subtitle serves as the empty-list text and is shown only when count is 0.
        txt_subtitle.gameObject.SetActive(count > 0 ? false : true);
    }

    /// <summary>
    /// Waits the seconds MyTime computes from now until GlobalCache.showEndTime, then rebuilds the
    /// list so the system message entry is re-evaluated.
    /// </summary>
    IEnumerator sysMsgHideCoroutine()
    {
        yield return WaitForSecondsFactory.createWFS(MyTime.secondsFromCurTimeToNextCurTime(GlobalCache.showEndTime));

        clear();
        // заодно перерисуем
        draw();
    }

    /// <summary>
    /// Resets everything draw builds: the prize copy, the pending timer and the spawned items under
    /// the grid.
    /// </summary>
    void clear()
    {
        prizes_for_top.Clear();

        MonoBehaviourExpands.myStopCoroutine(this, ref sys_msg_hide_coroutine);
        despawnItems(gl_posts_info);
    }

    protected override void onChangeLanguage()
    {
        setTitle(BaseS.POST);
        setSubtitle(DialogsS.DLG_POST_SUBTITLE);
    }

    /// <summary>
    /// This handler and every one below ignore their arguments and rebuild the whole list.
    /// </summary>
    void onFullViewerInfoPost(HumanPerson p)
    {
        clear();
        draw();
    }

    void onPresavedSystemMessage()
    {
        clear();
        draw();
    }

    void onBonusPointsReceived()
    {
        clear();
        draw();
    }

    void onPrizeForTopPrizeGot()
    {
        clear();
        draw();
    }

    void onPrizeForTopNewPrize(OnePrizeForTop one_prize_for_top)
    {
        clear();
        draw();
    }

    void onPrizeForTopAllPrizeInfo()
    {
        clear();
        draw();
    }

    void onSubscriptions()
    {
        clear();
        draw();
    }

    void onSubscriptionsBonusesInfo(int crystal_bonus, int raid_tickets_daily_bonus, short for_days)
    {
        clear();
        draw();
    }
}
