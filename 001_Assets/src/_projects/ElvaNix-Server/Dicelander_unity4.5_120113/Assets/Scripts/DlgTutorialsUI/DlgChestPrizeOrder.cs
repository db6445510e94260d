/*
 * Shows the awards from a chest purchase and offers more chests of the same type. The public init
 * stores the awards and the type, then the private init reads the viewer state and sets up the
 * view. It shows the matching chest, sets the title, starts the waiting coroutines, and draws the
 * buttons, prices, VIP line and awards. btn_ok buys a free, leftover or three-chest batch and
 * btn_cancel buys ten. After a successful purchase the current awards play their resource tween
 * until onChestPrizes brings the new list and everything is redrawn. Money, VIP and chest-info
 * events redraw the view while it is enabled, and closing waits for the award tweens before the
 * base close runs.
 */
using UnityEngine;

using System.Collections;
using System;
using System.Collections.Generic;

public class DlgChestPrizeOrder : DlgBase
{
    /// <summary>
    /// An array copy of the latest prize list; each new onChestPrizes reply replaces it.
    /// </summary>
    private TaskAwardBase[] chest_awards;
    
    private GameObject chest_gold;
    private GameObject chest_crystal;
    private GameObject chest_gem;
    private Transform content_award;
    private GridLayout gl_award;
    private MoneyPriceUI price_big;
    private MoneyPriceUI price_small;
    private tk2dTextMesh tm_vip_times;
    private tk2dTextMesh tm_vip_added_times;
    private Transform tr_vip_spaces_pos;
    private VipLevelUI vip_level_ui;

    private Coroutine waiting_for_free_chests_coroutine;
    private Coroutine waiting_free_gold_reset_coroutine;

    private HumanPerson hp;

    /// <summary>
    /// True from a successful purchase until its prizes arrive. While it is set, each award that
    /// finishes its flip also plays its resource tween.
    /// </summary>
    private bool is_tween;
    /// <summary>
    /// Set by drawBtnsAndPricesContent when the small button is buying the day's remaining
    /// allowance. The click handler reads it to pick the leftover prize type.
    /// </summary>
    private bool is_left_overs;

    protected override void Awake()
    {
        chest_gold = transform.Find("ContentDlg/ChestsContent/Chests/GoldOpenChest").gameObject;
        chest_crystal = transform.Find("ContentDlg/ChestsContent/Chests/CrystalOpenChest").gameObject;
        chest_gem = transform.Find("ContentDlg/ChestsContent/Chests/GemOpenChest").gameObject;
        content_award = transform.Find("ContentDlg/ContentAward");

        gl_award = content_award.GetComponent<GridLayout>();

        price_big = transform.Find("ContentDlg/BtnGroupBig").GetComponentInChildren<MoneyPriceUI>();
        price_small = transform.Find("ContentDlg/BtnGroupSmall").GetComponentInChildren<MoneyPriceUI>();

        tm_vip_times = transform.Find("ContentDlg/TextTimes").GetComponent<tk2dTextMesh>();
        tm_vip_added_times = transform.Find("ContentDlg/TextTimes/TextAdded").GetComponent<tk2dTextMesh>();
        tr_vip_spaces_pos = transform.Find("ContentDlg/TextTimes/TextAdded/TextEmptyForVip");
        vip_level_ui = tr_vip_spaces_pos.GetComponentInChildren<VipLevelUI>();

        // The dialog's OK button is used as the small/free purchase and its Cancel button as the
        // ten-chest purchase. Cancel is made yellow here because it is never free.
        btn_ok.action_click += onSmallOrFreePrizeBtnClick;
        btn_ok.onDownUIItem += onSmallPrizeBtnDown;

        btn_cancel.action_click += onBigPrizeBtnClick;
        btn_cancel.onDownUIItem += onBigPrizeBtnDown;
        
        btn_cancel.setBtnColor(ButtonColorType.YELLOW);
        
        base.Awake();
        
    }

    private ChestPrize chest_prize;

    private ChestGeneralType chest_type = ChestGeneralType.CP_CRYSTAL;

    public void init(List<TaskAwardBase> chest_awards, ChestGeneralType chest_type)
    {
        // ToArray copies the list, so later changes to the caller's list do not affect the shown
        // awards.
        this.chest_awards = chest_awards.ToArray();

        this.chest_type = chest_type;

        init();
    }

    private void init()
    {        
        hp = GlobalCache.p_viewer;
        chest_prize = hp.chest_prize;

        // At most one chest visual is active: the one that matches the chest type.
        chest_gold.SetActive((chest_type == ChestGeneralType.CP_GOLD));
        chest_crystal.SetActive((chest_type == ChestGeneralType.CP_CRYSTAL));
        chest_gem.SetActive((chest_type == ChestGeneralType.CP_GEM));

        switch (chest_type)
        {
            case ChestGeneralType.CP_GOLD:
                setTitle(DialogsS.DLG_CHEST_PRIZE_ORDER_GOLD_CHEST);
                break;
            case ChestGeneralType.CP_CRYSTAL:
                setTitle(DialogsS.DLG_CHEST_PRIZE_ORDER_CRYSTAL_CHEST);
                break;
            case ChestGeneralType.CP_GEM:
                setTitle(DialogsS.DLG_CHEST_PRIZE_ORDER_STONES_CHEST);
                break;            
        }

        if (chest_type == ChestGeneralType.CP_GOLD)
        {
            // Only gold chests also wait for the gold reset time, after which free availability
            // and prices are drawn again.
            waiting_free_gold_reset_coroutine = StartCoroutine(waitFreeGoldResetCoroutine());
        }

        startWaitingForFreeChestsCoroutine();

        drawBtnsAndPricesContent();
        drawVipContent();
        drawAwards();
    }

    /// <summary>
    /// UI items spawned for the current awards; the list is cleared and refilled by
    /// addAwardsCoroutine.
    /// </summary>
    private List<AwardBaseUI> award_base_list = new List<AwardBaseUI>();

    #region Listeners

    private void OnEnable()
    {
        ClientEventManagerMain.onVip += onVip;
        ClientEventManagerMain.onViewerMoney += onViewerMoney;
        ClientEventManagerMain.onChestPrizeInfo += onChestPrizeInfo;
    }
    
    private void OnDisable()
    {
        ClientEventManagerMain.onVip -= onVip;
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
        ClientEventManagerMain.onChestPrizeInfo -= onChestPrizeInfo;
        
        this.myStopCoroutine(ref waiting_for_free_chests_coroutine);
        this.myStopCoroutine(ref waiting_free_gold_reset_coroutine);
    }

    private void onViewerMoney(MoneyInfo money)
    {
        drawBtnsAndPricesContent();
    }

    private void onVip()
    {
        drawBtnsAndPricesContent();
        drawVipContent();
    }

    private void onChestPrizeInfo()
    {
        // New chest info re-runs the whole setup, including the award flip animation.
        init();
    }
    #endregion Listeners

    private bool has_free_chests;

    private void startWaitingForFreeChestsCoroutine()
    {
        // The free flag is recomputed here, and a wait is started only while no free chest is
        // available.
        has_free_chests = chest_prize.hasFreeChests(chest_type);
        
        this.myStopCoroutine(ref waiting_for_free_chests_coroutine);
        if (!has_free_chests)
        {
            waiting_for_free_chests_coroutine = StartCoroutine(waitingForFreeChestsCoroutine());
        }
    }

    private bool has_vip_big;
    private bool has_vip_small;
    private void drawBtnsAndPricesContent()
    {
        // Reset on every draw so leftover mode lasts only as long as the current state still calls
        // for it.
        is_left_overs = false;

        has_free_chests = chest_prize.hasFreeChests(chest_type);
        btn_ok.setBtnColor(has_free_chests ? ButtonColorType.GREEN : ButtonColorType.YELLOW);
        if (has_free_chests)
        {
            btn_ok.setInteractive(true);            
            btn_ok.setName(string.Format( DialogsS.DLG_CHEST_PRIZE_GET_ONE, 3 ));            
            price_small.initFree(DialogsS.DLG_CHEST_PRIZE_FREE, chest_type == ChestGeneralType.CP_GOLD);
        }
        else
        {                     
            // Checks whether the VIP daily limit still allows a batch of three of this chest type.
            has_vip_small = VipModel.canBuyChestToday(chest_type, 3);

            int chests_left_today = VipModel.chestsLeftToday(chest_type);

            bool has_money_for_need_chest = false;
            // Example: three more would pass the limit but 2 remain today. The button then offers
            // 2, is enabled if the leftovers are affordable, and switches to leftover mode.
            if (!has_vip_small && chests_left_today > 0)
            {
                has_money_for_need_chest = ChestPrizeModel.hasMoneyForLeftovers(chest_type);                
                
                btn_ok.setInteractive(has_money_for_need_chest);
                btn_ok.setName( string.Format( DialogsS.DLG_CHEST_PRIZE_BUY_MORE, chests_left_today ) );
                
                is_left_overs = true;

                // Forced true so that pressing the button does not open the VIP prompt and the
                // times line is not drawn red.
                has_vip_small = true;
            }
            else
            {
                has_money_for_need_chest = ChestPrizeModel.hasMoneyFor1Chest(chest_type);

                // A full batch needs both money and VIP allowance, but the price colour below
                // reflects money only.
                btn_ok.setInteractive(has_money_for_need_chest && has_vip_small);
                btn_ok.setName( string.Format( DialogsS.DLG_CHEST_PRIZE_BUY_MORE, 3 ) );
            }

            switch (chest_type)
            {
                case ChestGeneralType.CP_GOLD:
                    price_small.initGold( chest_prize.priceOfGoldChests(true), has_money_for_need_chest );
                    break;                
                case ChestGeneralType.CP_CRYSTAL:
                    price_small.initCrystal(chest_prize.priceOfCrystalChests(true), has_money_for_need_chest);
                    break;                                
                case ChestGeneralType.CP_GEM:
                    // Gem prices are drawn through initCrystal, the same as crystal prices.
                    price_small.initCrystal(chest_prize.priceOfGemChests(true), has_money_for_need_chest);
                    break;
            }

            
        }


        // The ten-chest button is evaluated on every draw, even when a free chest is on offer.
        has_vip_big = VipModel.canBuyChestToday(chest_type, 10);

        bool has_money_for_10_chest = ChestPrizeModel.hasMoneyFor10Chest(chest_type);

        btn_cancel.setInteractive(has_money_for_10_chest && has_vip_big);

        switch (chest_type)
        {
            case ChestGeneralType.CP_GOLD:
                price_big.initGold(chest_prize.priceOfGoldChests(false), has_money_for_10_chest);
                break;
            case ChestGeneralType.CP_CRYSTAL:
                price_big.initCrystal(chest_prize.priceOfCrystalChests(false), has_money_for_10_chest);
                break;
            case ChestGeneralType.CP_GEM:
                price_big.initCrystal(chest_prize.priceOfGemChests(false), has_money_for_10_chest);
                break;
        }
    }

    #region VIP_CONTENT
    private void drawVipContent()
    {
        // Gold chests have no daily VIP limit line, so the whole times block is hidden.
        if (chest_type == ChestGeneralType.CP_GOLD)
        {
            tm_vip_times.gameObject.SetActive(false);
            return;
        }

        tm_vip_times.gameObject.SetActive(true);

        bool is_crystal = (chest_type == ChestGeneralType.CP_CRYSTAL);        

        byte added_chests_count_per_day = 0;
        // Returns the next VIP level and, through the out value, how many extra chests per day
        // that level adds. A value of 0 hides the added-times text.
        byte next_vip_level = is_crystal ? 
                                    VipModel.nextVipLevel_And_AddedCrystalChestsPerDay( out added_chests_count_per_day ) :
                                    VipModel.nextVipLevel_And_AddedGemChestsPerDay( out added_chests_count_per_day );

        int chests_bought_today = is_crystal ? chest_prize.crystal_chests_bought_today : chest_prize.gem_chests_bought_today;
        int max_chests_bought_today = is_crystal ? hp.vip_info.maxCrystalChestsPerDay() : hp.vip_info.maxGemChestsPerDay();
        
        // The bought/max counter turns red when the small purchase is not allowed by VIP.
        TextGradient chest_times_color = has_vip_small ? TextGradient.NONE : TextGradient.RED;
        tm_vip_times.textWith2Colors(DialogsS.DLG_CHEST_PRIZE_ORDER_OPEN, chest_times_color, chests_bought_today, max_chests_bought_today);

        if (added_chests_count_per_day <= 0)
        {
            tm_vip_added_times.gameObject.SetActive(false);
        }
        else
        {
            tm_vip_added_times.gameObject.SetActive(true);
            
            tm_vip_added_times.textWith2Colors(DialogsS.DLG_BUY_ENERGY_ADDED, TextGradient.GREEN, added_chests_count_per_day);

            vip_level_ui.drawLevel(next_vip_level);

            // Measures the rendered width of the added text and places the VIP level badge right
            // after it. For example, a width of 1.2 puts the badge at local (1.2, 0).
            float added_width = tm_vip_added_times.GetEstimatedMeshBoundsForString(tm_vip_added_times.text).size.x;
            tr_vip_spaces_pos.localPosition = new Vector3(added_width, 0);
        }        
    }
    #endregion VIP_CONTENT
    
    #region WAITING_CHESTS   

    private IEnumerator waitingForFreeChestsCoroutine()
    {
        TimeSpan time_to_free_prize_chest = chest_prize.timeToFreeChests(chest_type);
        // Waits once for the whole remaining time. The restart below checks again and starts
        // another wait if chests are still not free.
        yield return new WaitForSeconds((float)time_to_free_prize_chest.TotalSeconds);

        startWaitingForFreeChestsCoroutine();
        drawBtnsAndPricesContent();
    }

    private IEnumerator waitFreeGoldResetCoroutine()
    {
        // The wait runs from the current game time to the next gold reset.
        TimeSpan ts = chest_prize.timeOfNextGoldReset() - MyTime.Now;

        yield return new WaitForSeconds((float)ts.TotalSeconds);
        
        startWaitingForFreeChestsCoroutine();
        drawBtnsAndPricesContent();        
    }

    #endregion WAITING_CHESTS

    #region DRAW_AWARDS
    private void drawAwards()
    {
        // Old award items are despawned and the add coroutine is restarted, so two reveals never
        // run over each other.
        despawnItems(gl_award);

        this.myStopCoroutine(ref add_awards_coroutine);
        add_awards_coroutine = StartCoroutine(addAwardsCoroutine());
    }

    private Coroutine add_awards_coroutine;
    readonly Quaternion AWARD_ROTATE_HIDE = Quaternion.Euler(0, 90, 0);
    readonly Quaternion AWARD_ROTATE_SHOW = Quaternion.Euler(0, 0, 0);
    readonly float AWARD_ROTATE_TIME = 0.5f;
    private IEnumerator addAwardsCoroutine()
    {
        // Items are spawned edge-on, the grid is laid out, and then each item starts a 0.5 s flip
        // 0.05 s after the previous one. For example, with 10 awards the last flip starts 0.45 s
        // after the first.
        WaitForSeconds wait_seconds = new WaitForSeconds(0.05f);

        award_base_list.Clear();

        foreach (TaskAwardBase award in chest_awards)
        {
            addAwardBaseUI(award);
        }

        gridLayoutUpdatePos(chest_awards.Length);

        foreach (AwardBaseUI award_base_ui in award_base_list)
        {
            StartCoroutine(rotateAward(award_base_ui));
            yield return wait_seconds;
        }
    }

    private void addAwardBaseUI(TaskAwardBase award_base)
    {
        AwardBaseUI award_base_ui = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, content_award).GetComponent<AwardBaseUI>();
        award_base_ui.initAward(award_base);
        award_base_ui.transform.localRotation = AWARD_ROTATE_HIDE;

        award_base_list.Add(award_base_ui);
    }

    private IEnumerator rotateAward(AwardBaseUI award_base_ui)
    {
        yield return TweenUI.tweenLocalRotate(award_base_ui.transform, AWARD_ROTATE_HIDE, AWARD_ROTATE_SHOW, AWARD_ROTATE_TIME);

        // The resource tween plays only for a flip that finishes while a purchase is pending.
        if (is_tween)
        {
            award_base_ui.tweenResources(0, 0.4f);
        }
    }

    /// <summary>
    /// Plays the resource tween on every active award and returns the longest duration, which is 0
    /// if none is active. closeDlg waits that long before closing.
    /// </summary>
    private float tweenAwards()
    {
        float max_tween_time = 0;

        for (int i = 0; i < award_base_list.Count; i++)
        {
            if (!award_base_list[i].gameObject.activeInHierarchy) continue;

            float cur_tween_time = award_base_list[i].tweenResources(0, 0.4f);

            if (cur_tween_time > max_tween_time)
            {
                max_tween_time = cur_tween_time;
            }
        }

        return max_tween_time;
    }
    
    private void gridLayoutUpdatePos( int award_count )
    {
        // More than 5 awards use two rows with a single item offset and pass 4 to updatePos.
        // Otherwise one row is used with the offset doubled and Length - 1 is passed, for example
        // 2 for three awards.
        bool is_two_lines = (chest_awards.Length > 5);
        gl_award.offset_start.y = is_two_lines ? gl_award.ofsset_item : gl_award.ofsset_item*2;
        gl_award.y_count = is_two_lines ? 2 : 1;
        gl_award.updatePos(is_two_lines ? 4 : chest_awards.Length - 1);        
    }
    #endregion DRAW_AWARDS

    #region BUTTON

    private void onSmallOrFreePrizeBtnClick()
    {
        ChestPrizeType chest_prize_to_buy = ChestPrizeType.CHEST_PRIZE_FREE_GOLD;

        // The prize type follows the flags left by the last draw: free comes first, then
        // leftovers, then a three-chest batch.
        if (has_free_chests)
        {
            chest_prize_to_buy = ChestPrizeModel.chestFreeTypePrize(chest_type);

            buyChestPrize(chest_prize_to_buy);
        }
        else if (is_left_overs)
        {
            chest_prize_to_buy = ChestPrizeModel.chestLeftoversTypePrize(chest_type);

            buyChestPrize(chest_prize_to_buy);
        }
        else
        {
            chest_prize_to_buy = ChestPrizeModel.chest1TypePrize(chest_type);

            buyChestPrize(chest_prize_to_buy);
        }

        
    }

    private void onBigPrizeBtnClick()
    {
        ChestPrizeType chest_prize_to_buy = ChestPrizeModel.chest10TypePrize(chest_type);

        buyChestPrize(chest_prize_to_buy);
    }


    #endregion BUTTON

    #region BUY_COUNTS

    private void buyChestPrize(ChestPrizeType buy_prize_type)
    {
        // This branch only logs state for diagnosis; the purchase is still attempted.
        if (!ChestPrizeModel.canBuyChestPrize(buy_prize_type))
        {
            Dbg.logWarning("ChestPrizeBaseUI.onBuyClick() ChestPrizeModel.canBuyChestPrize( {0} ) is false", buy_prize_type.ToString());
            
            GlobalCache.p_viewer.chest_prize.print();
            MyTime.lightPrint();
        }

        if (ChestPrizeModel.buyChestPrize(buy_prize_type))
        {
            // On success, the handler waits for the prize list and the current awards play their
            // resource tween in the meantime.
            ClientEventManagerMain.onChestPrizes += onChestPrizes;
            is_tween = true;
            tweenAwards();
        }
    }

    private void onChestPrizes(List<TaskAwardBase> chest_prizes, ChestGeneralType type)
    {
        ClientEventManagerMain.onChestPrizes -= onChestPrizes;

        // Cleared before the rebuild so the new flips do not replay the resource tween.
        is_tween = false;
        chest_awards = chest_prizes.ToArray();

        startWaitingForFreeChestsCoroutine();

        drawBtnsAndPricesContent();
        drawVipContent();
        
        drawAwards();
    }

    #endregion BUY_COUNTS

    #region WHATS_NEED
    private void onBigPrizeBtnDown(tk2dUIItem uiitem)
    {
        // The press-down handlers use the VIP flags from the last draw to choose between the VIP
        // prompt and the money prompt.
        drawWatsNeeded(false, has_vip_big, uiitem);
    }

    private void onSmallPrizeBtnDown(tk2dUIItem uiitem)
    {
        drawWatsNeeded(true, has_vip_small, uiitem);
    }

    private void drawWatsNeeded(bool is_small, bool has_vip, tk2dUIItem uiitem)
    {
        if (chest_type == ChestGeneralType.CP_GOLD)
        {
            ChestPrizeBaseUI.drawWhatsNeedGold(is_small);
        }
        else if (chest_type == ChestGeneralType.CP_CRYSTAL)
        {
            ChestPrizeBaseUI.drawWhatsNeedCrystal(is_small, has_vip);
        }
        else if (chest_type == ChestGeneralType.CP_GEM)
        {
            // Called without has_level, so the level tooltip never appears from this dialog.
            ChestPrizeBaseUI.drawWhatsNeedGem(is_small, has_vip, uiitem);
        }
    }

    #endregion WHATS_NEED

    public override void closeDlg()
    {
        // Lets the resource tweens finish and closes only after the longest one.
        float max_tween_time = tweenAwards();

        StartCoroutine(TweenUI.waitAndDo(max_tween_time, closeThisDlg));
    }

    private void closeThisDlg()
    {
        // Removes the award items and stops any reveal still in progress before the base close.
        despawnItems(gl_award);
        this.myStopCoroutine(ref add_awards_coroutine);
        base.closeDlg();
    }

    protected override void onChangeLanguage()
    {
        // The big button's label is set here so it follows the language; it always offers ten.
        btn_cancel.setName(string.Format(DialogsS.DLG_CHEST_PRIZE_BUY_MORE, 10));
    }
}
