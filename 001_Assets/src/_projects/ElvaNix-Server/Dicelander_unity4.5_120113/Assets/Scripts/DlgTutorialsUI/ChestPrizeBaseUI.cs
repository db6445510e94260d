/*
 * Drives one chest-offer panel: a title, a description, a countdown, a price and a buy button with
 * coin particles. Awake caches the child text meshes and the button, then fills language texts at
 * once. Each time the panel is enabled it re-reads the viewer's chest-prize state and calls the
 * subclass's draw, and it draws again on every money event. A successful purchase waits for the
 * prize list and then queues the chest-prize order dialog; if DlgNewHero is open, the list is held
 * until that dialog closes. Subclasses supply draw, the free-chest timer queries and the press
 * handler, and fill the panel through the protected setters. The static helpers open the VIP,
 * money or tooltip prompts, and DlgChestPrizeOrder uses them too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public abstract class ChestPrizeBaseUI : MonoBehaviour
{
    private tk2dTextMesh tm_title;
    private tk2dTextMesh tm_desc;
    private tk2dTextMesh tm_time;
    private tk2dTextMesh tm_money;

    /// <summary>
    /// onBuyClick buys whatever prize type this holds; the field is protected, so subclasses can
    /// replace the default.
    /// </summary>
    protected ChestPrizeType prize_type = ChestPrizeType.CHEST_PRIZE_10_CRYSTAL;
    /// <summary>
    /// Holds the chest type of a prize list whose dialog is put off until DlgNewHero closes.
    /// </summary>
    private ChestGeneralType chest_type = ChestGeneralType.CP_CRYSTAL;

    private ButtonScript bs_buy;

    #region BUTTON
    public ButtonScript btnBuy
    {
        get { return bs_buy; }
    }

    private ParticleUIBase particle_ui;
    /// <summary>
    /// Found lazily on first use, so the ButtonBuy/ParticleRoot child must exist by then.
    /// </summary>
    private ParticleUIBase particleUI
    {
        get 
        {
            if (particle_ui == null)
            {
                particle_ui = transform.Find("ButtonBuy/ParticleRoot").GetComponent<ParticleUIBase>();
            }

            return particle_ui;
        }
    }

    protected void setActiveParticles(bool is_active)
    {
        if (is_active)
        {
            // Spawned on the button's own sorting layer so the particles render with the button.
            particleUI.spawnParticle(ParticleUIIds.PARTICLE_UI_COIN_BUTTON_CHEST, bs_buy.btnSortingLayer);
        }
        else
        {
            particleUI.despawnParticle();
        }
    }

    #endregion BUTTON

    /// <summary>
    /// Every Find path must exist under this object. GetComponentInChildren returns the first
    /// active ButtonScript, checking this object first, so the buy button must be the first one
    /// found.
    /// </summary>
    private void Awake()
    {
        tm_title = transform.Find("TitleHappyWithStarsSmall/TextTitle").GetComponent<tk2dTextMesh>();
        tm_time = transform.Find("PrizeChestInfo/TextTime").GetComponent<tk2dTextMesh>();
        tm_desc = transform.Find("PrizeChestInfo/TextDesc").GetComponent<tk2dTextMesh>();
        tm_money = transform.Find("PrizeChestInfo/PosMoney/txtMoney").GetComponent<tk2dTextMesh>();

        bs_buy = GetComponentInChildren<ButtonScript>();
        bs_buy.action_click += onBuyClick;
        bs_buy.onDownUIItem += onBuyDown;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        // Called once right away so the language texts are filled before the first display.
        onChangeLanguage();
    }

    protected abstract void onChangeLanguage();

    protected ChestPrize chest_prize;

    protected virtual void OnEnable()
    {
        // Read again on every enable, so draw always works from the current server state rather
        // than a cached copy.
        chest_prize = GlobalCache.p_viewer.chest_prize;
        
        draw();

        ClientEventManagerMain.onViewerMoney += onMoney;
    }

    protected virtual void OnDisable()
    {
        // A hidden panel keeps no countdown running. The countdown starts again only when a
        // subclass calls startCheckTimeCoroutine after the next enable.
        stopCheckTimeCoroutine();

        ClientEventManagerMain.onViewerMoney -= onMoney;
    }

    #region COROUTINE_CHECK_TIME

    private Coroutine check_time_coroutine;
    private void stopCheckTimeCoroutine()
    {
        this.myStopCoroutine(ref check_time_coroutine);
    }

    protected void startCheckTimeCoroutine()
    {
        // Stopping first keeps at most one countdown running. Unity refuses StartCoroutine on an
        // inactive object, which is why the activeInHierarchy check is there.
        stopCheckTimeCoroutine();

        if (gameObject.activeInHierarchy)
        {
            check_time_coroutine = StartCoroutine(waitingForFreeChestsCoroutine());
        }
    }

    #endregion COROUTINE_CHECK_TIME

    protected void onMoney(MoneyInfo money)
    {
        draw();
    }
    
    private void onBuyClick()
    {
        // This branch only logs the chest and time state for diagnosis; the purchase below is
        // still attempted either way.
        if (!ChestPrizeModel.canBuyChestPrize(prize_type))
        {
            Dbg.logWarning("ChestPrizeBaseUI.onBuyClick()   ChestPrizeModel.canBuyChestPrize( {0} ) is false", prize_type);

            GlobalCache.p_viewer.chest_prize.print();
            MyTime.lightPrint();
        }

        if (ChestPrizeModel.buyChestPrize(prize_type))
        {
            // The handler subscribes only after a request has been sent, and onChestPrizes removes
            // it on the first reply, so each purchase is handled once.
            ClientEventManagerMain.onChestPrizes += onChestPrizes;
        }
    }

    #region ON_CHEST_PRIZE

    private List<TaskAwardBase> chest_prizes;

    private void onChestPrizes(List<TaskAwardBase> chest_prizes, ChestGeneralType chest_type)
    {
        ClientEventManagerMain.onChestPrizes -= onChestPrizes;

        // The order dialog is queued at once unless DlgNewHero is showing. In that case the prizes
        // are stored and queued when that dialog closes.
        if (!Managers.dlgManager().isDlgOpen(typeof(DlgNewHero)))
        {
            Managers.dlgManager().addDlgChestPrizeOrder(chest_prizes, chest_type);
        }
        else
        {
            this.chest_prizes = chest_prizes;
            this.chest_type = chest_type;

            SkyViewEventManager.closeDlg += closeDlg;
        }
    }

    private void closeDlg(DlgBase dlg_base)
    {
        // Close events for other dialogs are ignored and the subscription stays, so only the
        // DlgNewHero close releases the stored prizes.
        if (dlg_base is DlgNewHero)
        {
            SkyViewEventManager.closeDlg -= closeDlg;

            Managers.dlgManager().addDlgChestPrizeOrder(chest_prizes, chest_type);
        }
    }
    #endregion ON_CHEST_PRIZE

    #region Список «Ждём/не ждём»
    private IEnumerator waitingForFreeChestsCoroutine()
    {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();

        // The condition is checked before each tick. If free chests already exist, setFree runs at
        // once and no timer text is shown; otherwise the text is refreshed on every timer tick
        // until they appear.
        while (!hasFreeChests())
        {
            setTime(string.Format( DialogsS.DLG_CHEST_PRIZE_TIMER, TimeStringFormatFactory.getHoursTimer(timeToFreeChests()) ));

            yield return wfs;
        }
        
        setFree();

    }
    protected abstract void draw();
    protected abstract TimeSpan timeToFreeChests();
    protected abstract bool hasFreeChests();

    #endregion Список «Ждём/не ждём»

    #region УСТАНОВИТЬ

    /// <summary>
    /// Puts the panel into its free-claim state: the button is enabled, the timer is cleared, the
    /// price reads free and the particles are on. It is virtual so subclasses can add to it.
    /// </summary>
    protected virtual void setFree()
    {
        setButtonActive( true );
        setNoTime();
        sePriceFree();
        setActiveParticles(true);
    }
    
    protected void setButtonActive(bool active)
    {
        bs_buy.setInteractive(active);
    }

    protected void setPrice(int price, bool has_money)
    {
        tm_money.text = price.ToString();
        // The gradient index depends on affordability, so an unaffordable price draws in a
        // different gradient.
        tm_money.textureGradient = (byte)(has_money ? 3 : 7);
    }

    protected void sePriceFree()
    {
        tm_money.text = DialogsS.DLG_CHEST_PRIZE_FREE;
        tm_money.textureGradient = 1;
    }

    protected void setDesc(string str, byte cur_value, byte max_value, bool is_green)
    {
        TextGradient tiont_color = is_green ? TextGradient.GREEN : TextGradient.RED;
        // Draws the text scaled to fit, with cur_value and max_value coloured green or red by
        // is_green.
        tm_desc.scaledTextWith2Colors(str, tiont_color, cur_value, max_value);
    }
    protected void setEmptyDesc()
    {
        tm_desc.text = string.Empty;
    }
    protected void setFreeDesc(string str)
    {
        tm_desc.scaledOneLineText(str);
    }

    protected void setNoTime()
    {
        tm_time.text = string.Empty;
    }
    protected void setTime(string str)
    {
        tm_time.scaledOneLineText(str);
    }

    protected void setTitle(string tittle)
    {
        tm_title.text = tittle;
    }

    protected void setBtnNameFree()
    {
        bs_buy.setName( string.Format( DialogsS.DLG_CHEST_PRIZE_GET_ONE, 3 ) );
        bs_buy.setBtnColor(ButtonColorType.GREEN);
    }
    protected void setBtnName(int count)
    {
        bs_buy.setName(string.Format(DialogsS.DLG_CHEST_PRIZE_BUY, count));
        bs_buy.setBtnColor(ButtonColorType.YELLOW);
    }
    #endregion УСТАНОВИТЬ

    #region WHATS_NEED
    protected abstract void onBuyDown(tk2dUIItem uiitem);

    #region WHATS_NEED_MONEY

    public static void drawWhatsNeedGold(bool is_small)
    {
        // Opens the need-money dialog with a fixed amount: the smaller one for a small purchase
        // and the larger one otherwise.
        Managers.dlgManager().AddDlgNeedMoney(is_small ? 1000 : 3000);
    }

    public static void drawWhatsNeedCrystal(bool is_small, bool has_vip)
    {
        ChestPrize chest_prize = GlobalCache.p_viewer.chest_prize;

        // Without VIP, asks for the VIP level that allows today's bought count plus this batch.
        // For example, 4 crystal chests bought and a small batch gives 4 + 3 = 7 to
        // vipLevelFor_maxCrystalChestsPerDay. The byte cast wraps any sum above 255.
        if (!has_vip)
        {
            byte buy_chest_count = is_small ? (byte)3 : (byte)10;
            byte chests_bought_count = chest_prize.crystal_chests_bought_today;
            byte need_chests = (byte)(chests_bought_count + buy_chest_count);
            byte need_vip_level = VipModel.vipLevelFor_maxCrystalChestsPerDay(need_chests);

            Managers.dlgManager().AddDlgNeedVip(need_vip_level, DialogsS.DLG_NEED_VIP_FOR_CRYSTAL_CHEST);
        }
        else
        {
            // With VIP, the missing resource is the batch price, passed as the second amount with
            // zero as the first.
            int need_крышек = chest_prize.priceOfCrystalChests(is_small);

            Managers.dlgManager().AddDlgNeedMoney(0, need_крышек);
        }
    }

    public static void drawWhatsNeedGem(bool is_small, bool has_vip, tk2dUIItem uiitem, bool has_level = true)
    {
        // If has_level is false, only a tooltip is shown on the pressed item, and no VIP or money
        // check is made.
        if (!has_level)
        {
            Managers.tipManager().AddTooltipInfo(string.Format(DialogsS.DLG_CHEST_PRIZE_GEM_LEVEL, 10), uiitem);
        }
        else
        {
            ChestPrize chest_prize = GlobalCache.p_viewer.chest_prize;

            if (!has_vip)
            {
                byte buy_chest_count = is_small ? (byte)3 : (byte)10;
                byte chests_bought_count = chest_prize.gem_chests_bought_today;
                byte need_chests = (byte)(chests_bought_count + buy_chest_count);
                byte need_vip_level = VipModel.vipLevelFor_maxGemChestsPerDay(need_chests);

                Managers.dlgManager().AddDlgNeedVip(need_vip_level, DialogsS.DLG_NEED_VIP_FOR_GEM_CHEST);
            }
            else
            {
                int need_крышек = chest_prize.priceOfGemChests(is_small);

                Managers.dlgManager().AddDlgNeedMoney(0, need_крышек);
            }
        }
    }

    #endregion //WHATS_NEED_MONEY

    #endregion WHATS_NEED
}
