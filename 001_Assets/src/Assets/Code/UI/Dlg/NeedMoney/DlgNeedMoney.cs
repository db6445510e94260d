/*
 * Error dialog shown when the viewer lacks gold, crystals or a VIP level, putting the owned amount
 * beside the needed one and offering a second button that opens alchemy for gold or the bank
 * offers for crystals and VIP. The init methods set route, which onClickToBank reads later. The
 * dialog closes itself when VIP status changes and, depending on vip_dlg_id, when skill points
 * appear or when a free offline arena run becomes available, the last polled every frame from
 * Update. OnDisable drops all event handlers and resets vip_dlg_id, so each opening must set its
 * mode again.
 */
using UnityEngine;

public class DlgNeedMoney : DlgBase
{
    /// <summary>
    /// Picks extra close conditions for the VIP variant: a live arena timer, or watching skill
    /// points.
    /// </summary>
    public enum VipDlgId : byte {
        DEFAULT,
        ARENA_OFFLINE,
        SKILL_POINTS,
    }

    /// <summary>
    /// Selects how setMoney formats a value and which icon it shows.
    /// </summary>
    private enum MoneyType : int {
        CRYSTAL,
        GOLD,
        VIP,
    }

    /// <summary>
    /// Target of the second button; UNKNOWN opens nothing.
    /// </summary>
    private enum Route : byte
    {
        UNKNOWN = 0,
        BANK = 1,
        ALCHEMY = 2,
    }

    private Route route = Route.UNKNOWN;
    private bool can_close_when_go_bank = false;
    private bool show_arena_timer = false;

    private tk2dTextMesh need_money_desc;
    private tk2dBaseSprite have_money_icon;
    private tk2dTextMesh have_money_text;
    private tk2dBaseSprite need_money_icon;
    private tk2dTextMesh need_money_text;
    private tk2dTextMesh arena_timer_text;

    private VipDlgId vip_dlg_id = VipDlgId.DEFAULT;

    protected override void Awake()
    {
        need_money_desc = transform.Find("ContentDlg/TextNeedMoneyDesc")
            .GetComponent<tk2dTextMesh>();

        have_money_text = transform.Find("ContentDlg/HaveMoney")
            .GetComponentInChildren<tk2dTextMesh>();

        have_money_icon = transform.Find("ContentDlg/HaveMoney")
            .GetComponentInChildren<tk2dBaseSprite>();

        need_money_text = transform.Find("ContentDlg/NeedMoney")
            .GetComponentInChildren<tk2dTextMesh>();

        need_money_icon = transform.Find("ContentDlg/NeedMoney")
            .GetComponentInChildren<tk2dBaseSprite>();

        arena_timer_text = transform.Find("ContentDlg/TextFreeArena").GetComponent<tk2dTextMesh>();

        btn_ok.action_click += closeDlg;
        btn_cancel.action_click += onClickToBank;
        sound_dlg_open = SoundUIId.CLICK_ERROR;
        base.Awake();
    }

    /// <summary>
    /// In SKILL_POINTS mode a viewer who already has skill points closes the dialog at once;
    /// otherwise it waits for them to change. A VIP change closes it in every mode.
    /// </summary>
    void OnEnable()
    {
        if (vip_dlg_id == VipDlgId.SKILL_POINTS) {
            if (!GlobalCache.p_viewer.skillPointsInfo().hasSkillPoints()) {
                SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
                ClientEventManagerUnits.onSkillPointsChanged += onSkillPointsChanged;
            } else {
                closeDlg();
            }
        }

        ClientEventManagerMain.onVip += onVip;
    }

    /// <summary>
    /// Removing a handler that was never added is harmless for C# events, so all are removed
    /// unconditionally; resetting vip_dlg_id keeps the next opening from inheriting this mode.
    /// </summary>
    void OnDisable() {
        SkyViewEventManager.onChangeSkillPointsFromZero -= onChangeSkillPointsFromZero;
        ClientEventManagerUnits.onSkillPointsChanged -= onSkillPointsChanged;
        ClientEventManagerMain.onVip -= onVip;
        vip_dlg_id = VipDlgId.DEFAULT;
    }

    void onChangeSkillPointsFromZero() {
        closeDlg();
    }

    void onSkillPointsChanged() {
        closeDlg();
    }

    void onVip() {
        closeDlg();
    }

    /// <summary>
    /// Gold wins when both amounts are positive: need_gold 100 with need_crystal 5 shows only the
    /// gold shortfall and routes to alchemy. If neither is positive there is nothing to show and
    /// the dialog closes.
    /// </summary>
    public void initDlgNeedMoney(int need_gold, int need_crystal, bool can_close_when_go_bank)
    {
        MoneyInfo money_info = GlobalCache.p_viewer.money;
        this.can_close_when_go_bank = can_close_when_go_bank;
        showArenaTimer(false);

        if (need_gold > 0)
        {
            route = Route.ALCHEMY;
            btn_cancel.setName(BaseS.ALCHEMY);

            setSubtitle(DialogsS.DLG_NEED_GOLD_SUB_TITLE);
            setMoney(have_money_text, have_money_icon, money_info.gold_money, MoneyType.GOLD);
            setMoney(need_money_text, need_money_icon, need_gold, MoneyType.GOLD);
        }
        else if (need_crystal > 0)
        {
            route = Route.BANK;
            btn_cancel.setName(DialogsS.DLG_BUY_CRYSTAL_TITLE);

            setSubtitle(DialogsS.DLG_NEED_CRYSTAL_SUB_TITLE);
            setMoney(have_money_text, have_money_icon, money_info.crystal_money, MoneyType.CRYSTAL);
            setMoney(need_money_text, need_money_icon, need_crystal, MoneyType.CRYSTAL);
        }
        else
        {
            closeDlg();
        }
    }

    /// <summary>
    /// Both VIP levels are shown as text with their icons hidden, and the button leads to the bank.
    /// SKILL_POINTS mode subscribes to skill point events so any change closes the dialog.
    /// </summary>
    public void initNeedVip(byte need_vip, string for_what_vip, bool can_close_when_go_bank, VipDlgId vip_dlg_id = VipDlgId.DEFAULT)
    {
        this.vip_dlg_id = vip_dlg_id;
        route = Route.BANK;
        btn_cancel.setName(DialogsS.DLG_BUY_CRYSTAL_TITLE);
        this.can_close_when_go_bank = can_close_when_go_bank;
        setSubtitle(string.Format(DialogsS.DLG_NEED_VIP_SUB_TITLE, for_what_vip));
        setMoney(have_money_text, have_money_icon, GlobalCache.p_viewer.vip_info.vip_level, MoneyType.VIP);
        setMoney(need_money_text, need_money_icon, need_vip, MoneyType.VIP);
        showArenaTimer(false);
        switch (vip_dlg_id) {
            case VipDlgId.DEFAULT:
                break;
            case VipDlgId.ARENA_OFFLINE:
                showArenaTimer(true);
                break;
            case VipDlgId.SKILL_POINTS:
                SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
                ClientEventManagerUnits.onSkillPointsChanged += onSkillPointsChanged;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// A null text or sprite part is skipped. VIP values are formatted by CommonUIFuncs.vipLevel
    /// and hide the sprite; gold and crystal show the plain number and their own icon.
    /// </summary>
    void setMoney(tk2dTextMesh money_text, tk2dBaseSprite money_sprite, int value, MoneyType type)
    {
        if (money_text != null) {
            switch (type) {
                case MoneyType.VIP:
                    money_text.text = CommonUIFuncs.vipLevel(value);
                    break;

                default:
                    money_text.text = value.ToString();
                    break;
            }
        }

        if (money_sprite == null)
            return;

        money_sprite.gameObject.SetActive(type != MoneyType.VIP);

        switch (type)
        {
            case MoneyType.CRYSTAL:
                money_sprite.SetSprite("icon_crystal");
                break;
            case MoneyType.GOLD:
                money_sprite.SetSprite("icon_gold");
                break;
        }
    }

    void showArenaTimer(bool show_arena_timer)
    {
        this.show_arena_timer = show_arena_timer;
        arena_timer_text.gameObject.SetActive(show_arena_timer);
    }

    /// <summary>
    /// Called every frame; once a free offline arena run is available the timer is hidden and the
    /// dialog closes, otherwise the text shows the remaining seconds as an hours timer.
    /// </summary>
    void updateArenaTimer()
    {
        if (!show_arena_timer)
            return;

        ArenaOfflineFreeInfo arena_offline_free_info = GlobalCache.p_viewer.arena_offline_info.arena_offline_free_info;

        if (arena_offline_free_info.canFreeArenaOffline()) {
            showArenaTimer(false);
            closeDlg();
        }

        arena_timer_text.text = string.Format(ArenaS.ARENA_OFFLINE_FREE_CHANCE_TIME, TimeStringFormatFactory.getHoursTimer(arena_offline_free_info.secondsToFreeArenaOffline()));
    }

    void Update()
    {
        updateArenaTimer();
    }

    /// <summary>
    /// With can_close_when_go_bank false this dialog stays open after the target dialog is opened.
    /// </summary>
    void onClickToBank()
    {
        if (route == Route.BANK)
        {
            Managers.dlgManager().AddDlgBuyOffersBasic();
        }
        else if (route == Route.ALCHEMY)
        {
            Managers.dlgManager().AddDlgAlchemy();
        }

        if (can_close_when_go_bank)
        {
            closeDlg();
        }
    }

    protected override void onChangeLanguage()
    {
        setTitle(BaseS.OOOOPS);
        btn_ok.setName(BaseS.OK);

        if (need_money_desc != null)
        {
            need_money_desc.text = DialogsS.DLG_NEED_MONEY_DESC;           
        }
    }
}
