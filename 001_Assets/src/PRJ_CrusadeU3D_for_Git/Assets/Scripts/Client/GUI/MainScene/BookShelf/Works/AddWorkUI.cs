/*
 * Panel for ordering stones in the workshop: the player picks a stone type, adjusts how many to
 * order, and sees the total price, total time and stock. open and other set the type, which fixes
 * the currency, unit price and money check. drawContent then recomputes the texts, the VIP cap
 * state and the buttons from cur_todo_count, and the +, - and max controls feed new counts back
 * into it. Press handlers show tooltips, while the onDownLotsOf handlers open VIP, slot-purchase
 * or money dialogs. Money, VIP and slot events are followed only while the panel is enabled.
 */
using UnityEngine;
using System;

public class AddWorkUI : MonoBehaviour {

    private tk2dTextMesh tm_stone_name;
    private tk2dTextMesh tm_stone_count;
    private tk2dTextMesh tm_add_count_title;
    private tk2dTextMesh tm_price_title;
    private tk2dTextMesh tm_add_time_title;
    private tk2dTextMesh tm_add_count_value;
    private tk2dTextMesh tm_price_value;
    private tk2dTextMesh tm_add_time_value;

    private StoneItemUI stone_item;
    private tk2dSlicedSprite ss_money_icon;
    private ButtonScript bs_add_work;
    private ButtonScript bs_add_count;
    private ButtonScript bs_minus_count;
    private tk2dTextMesh tm_max_stones;
    private GameObject go_combo;

    /// <summary>
    /// Set by setStoneType to the viewer's crystal or gold check and called on every price-colour
    /// redraw, so setStoneType must run first.
    /// </summary>
    private Func<int, bool, bool> has_money_func;


    private StoneType cur_stone_type = StoneType.STONE_TYPE_UNKNOWN;
    private bool is_max_todo = false;
    private bool is_crystal_price = false;
    private bool has_money = false;
    /// <summary>
    /// Stored as a byte; the minus button is hidden at 1 or below, so decrementing never goes below
    /// 1.
    /// </summary>
    private byte cur_todo_count = 0;
    private int need_money_for_all_stones = 0;
    private int need_money_for_one_stone = 0;

    private void Awake() {
        stone_item = GetComponentInChildren<StoneItemUI>();

        tm_stone_name = transform.Find("StoneName").GetComponent<tk2dTextMesh>();
        tm_stone_count = transform.Find("TextTypeCount").GetComponent<tk2dTextMesh>();
        tm_add_count_title = transform.Find("BuyContent/TextCountTitle").GetComponent<tk2dTextMesh>();
        tm_price_title = transform.Find("BuyContent/TextPriсeTitle").GetComponent<tk2dTextMesh>();
        tm_add_time_title = transform.Find("BuyContent/TextTimeTitle").GetComponent<tk2dTextMesh>();

        tm_add_count_value = transform.Find("BuyContent/ValueContent/TextCountValue").GetComponent<tk2dTextMesh>();
        tm_price_value = transform.Find("BuyContent/ValueContent/TextPriсeValue").GetComponent<tk2dTextMesh>();
        tm_add_time_value = transform.Find("BuyContent/ValueContent/TextTimeValue").GetComponent<tk2dTextMesh>();

        ss_money_icon = tm_price_value.GetComponentInChildren<tk2dSlicedSprite>();
        bs_add_work = transform.Find("BuyContent/BtnAddWork").GetComponent<ButtonScript>();
        bs_add_count = transform.Find("BuyContent/BtnAddStonesCount").GetComponent<ButtonScript>();
        bs_minus_count = transform.Find("BuyContent/BtnMinusStonesCount").GetComponent<ButtonScript>();
        // The combo's button object, shown only when the count is at the VIP cap.
        go_combo = transform.Find("MaxStonesCombo/Button").gameObject;

        tk2dUIItem comboui = transform.Find("MaxStonesCombo").GetComponent<tk2dUIItem>();
        tm_max_stones = comboui.transform.GetComponentInChildren<tk2dTextMesh>();
        
        comboui.OnClick += onClickMaxCombo;
        bs_add_work.action_click += onClickAddWork;
        bs_add_count.action_click += onClickAddCount;
        bs_minus_count.action_click += onClickAddMinus;

        bs_add_work.onDownUIItem += onDownAddWork;
        bs_add_work.onDownLotsOf += onDownLotsOfAddWork;

        bs_add_count.onDownUIItem += onDownAddCount;
        bs_add_count.onDownLotsOf += onDownLotsOfAddCount;

        // Language changes are followed from Awake to OnDestroy, so labels stay current while the
        // panel is disabled; the direct call fills them the first time.
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    /// <summary>
    /// These events only matter while the panel is visible, so they are paired with OnDisable.
    /// </summary>
    void OnEnable() {
        ClientEventManagerMain.onVip += onVip;
        ClientEventManagerMain.onViewerMoney += onViewerMoney;
        ClientEventManagerWorks.onWorkshopSlotOpened += onWorkshopSlotOpened;
    }

    void OnDisable() {
        ClientEventManagerMain.onVip -= onVip;
        ClientEventManagerMain.onViewerMoney -= onViewerMoney;
        ClientEventManagerWorks.onWorkshopSlotOpened -= onWorkshopSlotOpened;
    }

    void OnDestroy() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    /// <summary>
    /// The count starts at WorkshopModel.calcAvailableStonesToBuy for the type, and the stock is
    /// redrawn last.
    /// </summary>
    public void open(StoneType stone_type) {
        setStoneType(stone_type);
        drawContent(WorkshopModel.calcAvailableStonesToBuy(stone_type));
        drawStoneCount();
    }

    /// <summary>
    /// Runs the same steps as open.
    /// </summary>
    public void other(StoneType stone_type) {
        setStoneType(stone_type);
        drawContent(WorkshopModel.calcAvailableStonesToBuy(stone_type));
        drawStoneCount();
    }

    /// <summary>
    /// Keeps the current type and recalculates the count and stock.
    /// </summary>
    public void reDrawAfterGot() {
        drawContent(WorkshopModel.calcAvailableStonesToBuy(cur_stone_type));
        drawStoneCount();
    }

    private void setStoneType(StoneType stone_type) {
        cur_stone_type = stone_type;

        stone_item.selectIcon(stone_type);
        tm_stone_name.text = StoneItemUI.getStoneName(stone_type);

        // Crystal-priced types get the crystal icon, crystal unit price and crystal check; every
        // other type uses gold.
        if (WorkshopModel.isCrystalPrice(stone_type)) {
            is_crystal_price = true;
            Managers.spriteHelper().setSpriteMainLit(ss_money_icon, "icon_crystal");

            need_money_for_one_stone = WorkshopModel.neededCrystalsToDoStone(stone_type);
            has_money_func = GlobalCache.p_viewer.hasCrystalMoney;
        } else {
            is_crystal_price = false;
            Managers.spriteHelper().setSpriteMainLit(ss_money_icon, "icon_gold");

            need_money_for_one_stone = WorkshopModel.neededGoldToDoStone(stone_type);
            has_money_func = GlobalCache.p_viewer.hasGoldMoney;
        }

        // A short pop from scale 0.8 to 1 over 0.2 marks the new type.
        StartCoroutine(TweenUI.tweenScaleGameObj(stone_item.gameObject, 0.8f, 1f, 0.2f));
    }

    private void drawStoneCount() {
        tm_stone_count.text = String.Format(WorkshopS.IN_STOCK, GlobalCache.p_viewer.stones_info.getStoneCount(cur_stone_type));
    }
    
    /// <summary>
    /// Order matters: drawTexts sets need_money_for_all_stones and has_money, drawMaxTodoCount sets
    /// is_max_todo, and drawBtnsContent reads is_max_todo to enable the + button.
    /// </summary>
    private void drawContent(byte todo_count) {
        this.cur_todo_count = todo_count;
        drawTexts();
        drawMaxTodoCount();
        drawBtnsContent();
    }

    private void drawTexts() {
        // For example, unit price 50 and count 3 give a total of 150; total time is the per-stone
        // time multiplied by the count in the same way.
        need_money_for_all_stones = need_money_for_one_stone * cur_todo_count;
        drawPriceColor();
        tm_price_value.text = need_money_for_all_stones.ToString();

        tm_add_count_value.text = cur_todo_count.ToString();
        tm_add_time_value.text = TimeStringFormatFactory.getHoursTimer(WorkshopModel.neededTimeToDoStone(cur_stone_type) * cur_todo_count);
    }

    private void drawPriceColor() {
        // has_money is checked against the whole order total, and the add-work press handlers read
        // it. The gradient is yellow when the total is affordable and green otherwise.
        has_money = has_money_func(need_money_for_all_stones, false);
        tm_price_value.textureGradient = has_money ?
            ColorUtils.TextureGradient.YELLOW : ColorUtils.TextureGradient.GREEN;
    }

    private void drawBtnsContent() {
        // WorkshopModel.canAddWork decides from the type and count whether ordering is allowed.
        bs_add_work.setInteractive(WorkshopModel.canAddWork(cur_stone_type, cur_todo_count));
        bs_add_count.setInteractive(!is_max_todo);
        bs_minus_count.gameObject.SetActive(cur_todo_count > 1);
    }

    private void drawMaxTodoCount() {
        // At or above the VIP cap the combo button appears and its label turns red; below the cap
        // the label is yellow.
        is_max_todo = cur_todo_count >= GlobalCache.p_viewer.vip_info.maxStonesPerSlot();
        go_combo.SetActive(is_max_todo);
        tm_max_stones.textureGradient = is_max_todo ?
            ColorUtils.TextureGradient.RED : ColorUtils.TextureGradient.YELLOW;
    }

    /// <summary>
    /// Opens a dialog with the VIP level that VipModel returns for the current count.
    /// </summary>
    private void onDownLotsOfAddCount() {
        byte vip_need = VipModel.vipLevelFor_MaxStonesPerSlot(cur_todo_count);
        Managers.dlgManager().AddDlgNeedVip(vip_need, DialogsS.DLG_NEED_VIP_FOR_ORDER_MORE_STINES,
            DlgNeedMoney.VipDlgId.DEFAULT);
    }

    /// <summary>
    /// A plain press on + always shows the VIP-needed tooltip.
    /// </summary>
    private void onDownAddCount(tk2dUIItem uiitem) {
        Managers.tipManager().AddTooltipInfo(BaseS.NEED_VIP, uiitem);
    }

    /// <summary>
    /// The missing-slot tooltip takes priority over the money tooltip; nothing is shown when
    /// neither applies.
    /// </summary>
    private void onDownAddWork(tk2dUIItem uiitem) {
        if (!GlobalCache.p_viewer.works.hasFreeWorkshopSlots()) {
            Managers.tipManager().AddTooltipInfo(WorkshopS.NOT_FREE_SLOTS, uiitem);
        } else if (!has_money) {
            Managers.tipManager().AddTooltipInfo(is_crystal_price ? BaseS.NOT_ENOUGH_CRYSTAL : BaseS.NOT_ENOUGH_GOLD, uiitem);
        }
    }

    /// <summary>
    /// The slot-purchase dialog opens only when no slot is free and another can be opened.
    /// Otherwise, if money is short, the need-money dialog gets the total as its second argument
    /// for crystals or its first for gold.
    /// </summary>
    private void onDownLotsOfAddWork() {
        if (!GlobalCache.p_viewer.works.hasFreeWorkshopSlots() &&
            WorkshopModel.canOpenWorkshopSlot()) {
            Managers.dlgManager().AddDlgBuyWorkshopSlot();
        } else if (!has_money) {
            if (is_crystal_price) {
                Managers.dlgManager().AddDlgNeedMoney(0, need_money_for_all_stones, true);
            } else {
                Managers.dlgManager().AddDlgNeedMoney(need_money_for_all_stones, 0, true);
            }
        }
    }

    /// <summary>
    /// Reached only when the count is above 1, since the button is hidden otherwise.
    /// </summary>
    private void onClickAddMinus() {
        drawContent((byte)(cur_todo_count - 1));
    }

    /// <summary>
    /// The + button is made non-interactive at the cap; this click does not clamp the count itself.
    /// </summary>
    private void onClickAddCount() {
        drawContent((byte)(cur_todo_count + 1));
    }

    /// <summary>
    /// Below the cap it jumps straight to the cap. At the cap it pulses the combo button from scale
    /// 1 to 1.4 and back, 0.25 each way.
    /// </summary>
    private void onClickMaxCombo() {
        if (!is_max_todo) {
            drawContent(GlobalCache.p_viewer.vip_info.maxStonesPerSlot());
        } else {
            StartCoroutine(TweenUI.scaleOriginalToNewAndBack(go_combo, 1f, 1.4f,
                0.25f, 0.25f));
        }
    }

    /// <summary>
    /// Subscribes only after WorkshopModel.addStone accepts the order.
    /// </summary>
    private void onClickAddWork() {
        if (WorkshopModel.addStone(cur_stone_type, cur_todo_count)) {
            ClientEventManagerWorks.onWorkAdded += onWorkAdded;
        }
    }

    private void onWorkAdded(int work_id) {
        // Unsubscribes first so the handler runs once per accepted order; a later order subscribes
        // again.
        ClientEventManagerWorks.onWorkAdded -= onWorkAdded;
        bs_add_work.setInteractive(WorkshopModel.canAddWork(cur_stone_type, cur_todo_count));
        drawPriceColor();

        // Other UI is notified only after the button and price colour are refreshed.
        UIEventManager.workshopAddWork.Invoke();
    }

    private void onWorkshopSlotOpened() {
        bs_add_work.setInteractive(WorkshopModel.canAddWork(cur_stone_type, cur_todo_count));
    }

    /// <summary>
    /// A money change can alter both affordability and whether the order button is enabled.
    /// </summary>
    private void onViewerMoney(MoneyInfo money) {
        bs_add_work.setInteractive(WorkshopModel.canAddWork(cur_stone_type, cur_todo_count));
        drawPriceColor();
    }

    public ButtonScript btnAddWork {
        get { return bs_add_work; }
    }

    /// <summary>
    /// Any VIP change resets the count to the new per-slot maximum.
    /// </summary>
    private void onVip() {
        drawContent(GlobalCache.p_viewer.vip_info.maxStonesPerSlot());
    }

    private void onChangeLanguage() {
        bs_add_work.setName(WorkshopS.ORDER_STONE);
		tm_add_count_title.text = BaseS.AMOUNT;
		tm_price_title.text = WorkshopS.PRICE_STONE;
		tm_add_time_title.text = WorkshopS.TIME_STONE;
        tm_max_stones.text = WorkshopS.MAX_STONE;
    }
}
