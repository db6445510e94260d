/*
 * A confirmation dialog shown before an offline arena battle. init stores the fight callback and
 * reads the viewer's free-battle info. It then draws the 5-crystal price, the VIP daily limits for
 * paid battles, and whether a free battle is available. When no free battle is available, one of
 * two coroutines shows a timer and calls drawChances again when it ends. OnDisable stops these
 * coroutines. The OK button's state comes from ArenaModel.canStartOfflineArenaBattle and is
 * refreshed on money and VIP events. Pressing OK down may open a need-money or need-VIP dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Digit = System.Byte;

public class DlgArenaBattleConfirm : DlgBase
{
    tk2dTextMesh tm_times;
    tk2dTextMesh tm_added_times;
    tk2dTextMesh tm_timer;
    tk2dTextMesh tm_free_battle;
    Transform tr_vip_spaces_pos;
    VipLevelUI vip_level_ui;
    MoneyPriceUI money_price;

    /// <summary>
    /// The handles are kept so that stopAllCoroutines can stop whichever timer is running and reset
    /// the handle to null.
    /// </summary>
    Coroutine free_chances_at_coroutine = null;
    Coroutine free_chances_after_coroutine = null;

    /// <summary>
    /// OK runs this callback, so init must be called before the OK button is clicked.
    /// </summary>
    Action start_fight;

    HumanPerson hp;
    ArenaOfflineFreeInfo arena_free_info;
    /// <summary>
    /// Set by drawVipTexts and passed to the need-VIP dialog from onDownBtnOk.
    /// </summary>
    Digit need_vip_level;

    protected override void Awake()
    {
        tm_times = transform.Find("ContentDlg/TextTimes").GetComponent<tk2dTextMesh>();
        tm_added_times = transform.Find("ContentDlg/TextTimes/TextAdded").GetComponent<tk2dTextMesh>();
        tm_timer = transform.Find("ContentDlg/TextTimer").GetComponent<tk2dTextMesh>();
        tm_free_battle = transform.Find("ContentDlg/TextFreeBattle").GetComponent<tk2dTextMesh>();
        tr_vip_spaces_pos = transform.Find("ContentDlg/TextTimes/TextAdded/TextEmptyForVip").transform;
        vip_level_ui = GetComponentInChildren<VipLevelUI>();
        money_price = GetComponentInChildren<MoneyPriceUI>();

        // btn_ok and btn_cancel come from DlgBase. Their handlers are attached before base.Awake
        // runs.
        btn_ok.onDownUIItem += onDownBtnOk;
        btn_ok.action_click += onClickBtnOk;
        btn_cancel.action_click += onClickBtnCancel;

        base.Awake();
    }

    void OnEnable()
    {
        ClientEventManagerMain.onViewerMoney += onViewerMoney;
        ClientEventManagerMain.onVip += onVip;
    }

    void OnDisable()
    {
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
        ClientEventManagerMain.onVip -= onVip;

        // Stops the timer coroutines so a hidden dialog no longer redraws, and resets their
        // handles.
        stopAllCoroutines();
    }

    public void init(Action start_fight)
    {
        // Everything drawn below reads hp and arena_free_info, so they are assigned first.
        this.start_fight = start_fight;

        this.hp = GlobalCache.p_viewer;
        this.arena_free_info = hp.arena_offline_info.arena_offline_free_info;

        drawPrice();
        drawVipTexts();
        drawChances();
    }

    // ---------------------------------------------------------------------------------------------
    // DRAW METHODS
    // ---------------------------------------------------------------------------------------------

    void drawChances()
    {
        if (arena_free_info.isFreeAvailable())
        {
            // A free battle is available: the free-battle text is shown and the timer is hidden.
            setActivePriceAndTimer(true);
        }
        else
        {
            // No free battle: the timer is shown and the price is redrawn. noFreeChances picks the
            // clock-time wait, otherwise the countdown. When either coroutine ends it calls this
            // method again, which may then start the other coroutine.
            setActivePriceAndTimer(false); drawPrice();

            if (arena_free_info.noFreeChances())
            {
                free_chances_at_coroutine = StartCoroutine(drawFreeChancesAt());
            }
            else
            {
                free_chances_after_coroutine = StartCoroutine(drawFreeChancesAfter());
            }
        }

        // Если есть бесплатные попытки или хватает кристаллов то можно начинать бой.
        btn_ok.setInteractive(ArenaModel.canStartOfflineArenaBattle());
    }

    void drawVipTexts()
    {
        // Yellow while the VIP day limit still allows buying battles, red once it does not.
        TextGradient vip_gradient = VipModel.canBuyArenaOfflineBattlesByVipDayLimit() ? TextGradient.YELLOW : TextGradient.RED;

        Byte max_paid = hp.vip_info.maxPaidArenaOfflineBattlesPerDay();
        // The line shows battles already bought today against the VIP maximum. For example, with 3
        // bought of 5 allowed, the values 3 and 5 are passed.
        Byte have_battles = (Byte)hp.arena_offline_info.arena_offline_paid_battles_per_day;

        tk2dTextMeshExpands.scaledTextWith2Colors
        (
            tm_times,
            DialogsS.DLG_BUY_SKILL_POINTS_ADDED,
            vip_gradient,
            have_battles,
            max_paid
        );

        Byte max_added;
        // Returns the next VIP level and, through max_added, how many extra daily battles that
        // level gives. When max_added is 0, the extra line is hidden.
        need_vip_level = VipModel.nextVipLevel_And_AddedOfflineBattlesPerDay(out max_added);

        if (max_added > 0)
        {
            tm_added_times.gameObject.SetActive(true);

            tk2dTextMeshExpands.textWith2Colors
            (
                tm_added_times,
                DialogsS.DLG_BUY_ENERGY_ADDED,
                TextGradient.GREEN,
                max_added
            );

            vip_level_ui.drawLevel(need_vip_level);

            // The rendered width of the extra text is used to place the VIP level marker at x =
            // width, right after the text.
            float width = tm_added_times.GetEstimatedMeshBoundsForString(tm_added_times.text).size.x;
            tr_vip_spaces_pos.localPosition = new Vector3(width, 0f);
        }
        else
        {
            tm_added_times.gameObject.SetActive(false);
        }
    }

    IEnumerator drawFreeChancesAt()
    {
        // Draws the clock time of the next free hour once, waits the seconds remaining until then,
        // and redraws.
        string str_next_free_time = TimeStringFormatFactory.getTimeHours(arena_free_info.nextFreeHourTime());

        tk2dTextMeshExpands.textWith2Colors
        (
            tm_timer,
            DialogsS.DLG_ARENA_BATTLE_CONFIRM_FREE_IN,
            TextGradient.YELLOW,
            str_next_free_time
        );

        yield return new WaitForSeconds(arena_free_info.secondsToNextFreeHourTime());
        drawChances();
    }

    IEnumerator drawFreeChancesAfter()
    {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();

        // The condition is checked before drawing, so if a free battle is already possible,
        // drawChances runs at once without showing a countdown.
        while (!arena_free_info.canFreeArenaOffline())
        {
            string str_timer = TimeStringFormatFactory.getHoursTimer((double)arena_free_info.secondsToFreeArenaOffline());

            tk2dTextMeshExpands.textWith2Colors
            (
                tm_timer,
                DialogsS.DLG_ARENA_BATTLE_CONFIRM_FREE_AFTER,
                TextGradient.YELLOW,
                str_timer
            );

            // A single WaitForSeconds object is reused for every tick instead of creating a new
            // one each loop.
            yield return wfs;
        }

        drawChances();
    }

    // ---------------------------------------------------------------------------------------------
    // AUXILIARY METHODS
    // ---------------------------------------------------------------------------------------------

    void setActivePriceAndTimer(bool is_free)
    {
        tm_free_battle.gameObject.SetActive(is_free);
        tm_timer.gameObject.SetActive(!is_free);
    }

    // ---------------------------------------------------------------------------------------------
    // EVENTS
    // ---------------------------------------------------------------------------------------------

    void onClickBtnCancel()
    {
        closeDlg();
    }

    void onClickBtnOk()
    {
        start_fight();
    }

    void onDownBtnOk(tk2dUIItem uiitem)
    {
        // The 5-crystal price is checked first. The VIP day limit is checked only when the viewer
        // has enough crystals.
        if (!GlobalCache.p_viewer.hasCrystalMoney(5, false))
        {
            Managers.dlgManager().AddDlgNeedMoney(0, 5, true);
        }
        else if (!VipModel.canBuyArenaOfflineBattlesByVipDayLimit())
        {
            Managers.dlgManager().AddDlgNeedVip(
                need_vip_level,
                DialogsS.DLG_NEED_VIP_FOR_OFFLINE_BATTLES,
                DlgNeedMoney.VipDlgId.DEFAULT);
        }
    }

    void onVip()
    {
        // A VIP change redraws only the VIP texts and the OK state; the price text is left as is.
        drawVipTexts();
        btn_ok.setInteractive(ArenaModel.canStartOfflineArenaBattle());
    }

    void onViewerMoney(MoneyInfo money)
    {
        drawPrice();
        btn_ok.setInteractive(ArenaModel.canStartOfflineArenaBattle());
    }

    void drawPrice()
    {
        // The same 5-crystal price is used here, in onDownBtnOk, and in the price text.
        Boolean has = hp.hasCrystalMoney(5, false);

        money_price.initCrystal
        (
            DialogsS.DLG_ARENA_BATTLE_CONFIRM_PRICE,
            5,
            has
        );
    }

    void stopAllCoroutines()
    {
        // Each coroutine that is running is stopped and its handle cleared, so a repeated call
        // does nothing.
        if (free_chances_at_coroutine != null)
        {
            StopCoroutine(free_chances_at_coroutine);
            free_chances_at_coroutine = null;
        }

        if (free_chances_after_coroutine != null)
        {
            StopCoroutine(free_chances_after_coroutine);
            free_chances_after_coroutine = null;
        }
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_ARENA_BATTLE_CONFIRM_TITLE);

        tm_free_battle.text = DialogsS.DLG_ARENA_BATTLE_CONFIRM_FREE;

        btn_ok.setName(BaseS.TO_BATTLE);
        btn_cancel.setName(BaseS.CANCEL);
    }
}
