/*
 * Dialog for the hero's Invictus armor. It shows a dark-energy gauge, a grid of fifteen part
 * widgets, a 3D armor model, the summed stats of unlocked parts, and a button that moves the armor
 * between hero and chest. initInvictusArmor runs after Awake and first finds the armor item on the
 * hero. The item's level decides which parts count as owned. Part selection arrives through the
 * static onSelectedPart delegate, which is subscribed only while enabled, and shows that part's
 * name and stat. OnEnable and OnDisable switch the 3D scene and the upper 3D camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgInvictusArmor : DlgBase
{
    public delegate void OnSelectedPart(InvictusArmorParts selected_iap);

    tk2dTextMesh                tm_invictus_armor_part;
    tk2dTextMesh                tm_dark_energy_value;
    tk2dUIMask                  dark_energy_mask;
    InvictusArmorPartUI[]       i_a_parts;

    GameObject                  go_ia_part_desc;
    tk2dTextMesh                tm_part_name;
    StatItemUI                  stat_item_ui;
    StatItemContent             stat_item_content;

    InvictusArmorUI             invictus_armor_ui;
    UserItem                    user_item;

    TooltipDynamicInfoUI        tooltip_ui;

    /// <summary>
    /// Stats of owned parts. Cleared and refilled on each initInvictusArmor.
    /// </summary>
    List<StatValuePair>         stats_value_pair = new List<StatValuePair>();

    /// <summary>
    /// Starts as an empty lambda, so invoking it with no dialog subscribed does nothing.
    /// </summary>
    public static OnSelectedPart onSelectedPart = (InvictusArmorParts a) => {};

    protected override void Awake()
    {
        tm_invictus_armor_part = transform.Find("Title/ArmorPower/TextTitle").GetComponent<tk2dTextMesh>();

        tm_dark_energy_value = transform.Find("Title/DarkEnergy/TextTitle").GetComponent<tk2dTextMesh>();
        dark_energy_mask     = transform.Find("Title/DarkEnergy/MaskUI").GetComponent<tk2dUIMask>();

        go_ia_part_desc    = transform.Find("Content/ContentPart/IAPartDesc").gameObject;
        tm_part_name       = go_ia_part_desc.transform.Find("IAPartName").GetComponent<tk2dTextMesh>();
        stat_item_ui       = go_ia_part_desc.transform.Find("StatItem").GetComponent<StatItemUI>();

        stat_item_content  = transform.Find("Content/ContentStats").GetComponent<StatItemContent>();

        invictus_armor_ui  = transform.Find("Content/Root3d/HeroPlatform/ArmourInvictus").GetComponent<InvictusArmorUI>();

        btn_ok.action_click     += onClickBtnOk;
        btn_ok.onDownUIItem     += onDownBtnOk;

        // Both the dark-energy gauge and the info button open the same help page.
        transform.Find("Title/DarkEnergy").GetComponent<tk2dUIItem>().OnDownUIItem += onDownInfoBtn;
        transform.Find("Title/InfoCont")  .GetComponent<tk2dUIItem>().OnDownUIItem += onDownInfoBtn;

        // Starts with no part selected, which hides the part description.
        selectedPart(InvictusArmorParts.INVICTUS_ARMOR_PART_NONE);

        base.Awake();
    }

    void OnEnable()
    {
        // Switches the 3D view to the buy-unit location and hides the upper menu. OnDisable
        // returns to the previous location.
        Managers.scnManager().setViewScene(SceneLocationId.LOC_BUY_UNIT, Managers.scnManager().view_location);
        Managers.scnManager().forciblySetUpMenuVisible(false);

        // Subscribed here and removed in OnDisable, so the static delegate reaches only an active
        // dialog, and only once.
        onSelectedPart += selectedPart;

        Managers.tk2dCameraUpper3D().gameObject.SetActive(true);
    }

    void OnDisable()
    {
        onSelectedPart -= selectedPart;

        Managers.scnManager().returnToPrevLocation(false, SceneLocationId.LOC_MAINMENU);

        Managers.tk2dCameraUpper3D().gameObject.SetActive(false);

        // Asks listeners to refresh the unit's 3D model, since the armor may have moved.
        SkyViewEventManager.onRefreshUnit3d.Invoke();
    }

    public void initInvictusArmor()
    {
        // Must come first: setHasParts, setBtnState and the title all read user_item.
        user_item = findInvictusUserItem(BarrackItemId.HERO_WAR_MASTER, ShopItemId.SI_INVICTUS_ARMOR);
        setDarkEnergy();
        setIAParts();
        setBtnState();

        initInvictusArmor(GlobalCache.p_viewer.invictus_armor);
    }

    void initInvictusArmor(InvictusArmor invictus_armor)
    {
        // The title shows the armor item's level against the maximum part count.
        tm_invictus_armor_part.text = string.Format(DialogsS.DLG_INVICTUS_ARMOR_TITLE_PARTS, user_item.itemLevel, invictus_armor.maxPartCount);
        invictus_armor_ui.initInvictusArmour();

        stats_value_pair.Clear();

        // Calls setHasParts once for each armor part, which fills stats_value_pair and marks each
        // widget.
        InvictusArmorModel.cycleInvictusArmorParts(setHasParts);

        setArmorStats();
    }

    void setDarkEnergy()
    {
        uint dark_energy = GlobalCache.p_viewer.invictus_armor.dark_energy;
        uint max_dark_energy = GlobalCache.p_viewer.invictus_armor.maxDarkEnergy;

        tm_dark_energy_value.text = string.Format("{0}", dark_energy);

        // The mask height is the empty fraction times the mask width. For example, 30 of 100
        // energy with width 50 gives 0.7 * 50 = 35.
        dark_energy_mask.size.y = (1.0f - (float)dark_energy/max_dark_energy)*dark_energy_mask.size.x;
        dark_energy_mask.Build();
    }

    void setArmorStats()
    {
        // With no owned parts, the stats panel is left as it was.
        if (stats_value_pair.Count == 0)
        {
            return;
        }

        stat_item_content.initStatsInvictusArmor( stats_value_pair, 0.2f);
    }

    void setIAParts()
    {
        // The widgets are mapped to parts only once, and later calls keep that mapping.
        if (i_a_parts != null)
        {
            return;
        }

        i_a_parts = transform.Find("Content/ContentPart/IAParts").GetComponentsInChildren<InvictusArmorPartUI>();

        // Widget order maps to fixed part ids, so the IAParts object needs at least fifteen part
        // widgets in this order.
        i_a_parts[0].init(InvictusArmorId.R_SHOULDERPLATE);
        i_a_parts[1].init(InvictusArmorId.HELMET);
        i_a_parts[2].init(InvictusArmorId.L_SHOULDERPLATE);
        i_a_parts[3].init(InvictusArmorId.R_BRACELET);
        i_a_parts[4].init(InvictusArmorId.BIB);
        i_a_parts[5].init(InvictusArmorId.L_BRACELET);
        i_a_parts[6].init(InvictusArmorId.R_GLOVE);
        i_a_parts[7].init(InvictusArmorId.BELT);
        i_a_parts[8].init(InvictusArmorId.L_GLOVE);
        i_a_parts[9].init(InvictusArmorId.R_FOOT);
        i_a_parts[10].init(InvictusArmorId.R_KNEE_PAD);
        i_a_parts[11].init(InvictusArmorId.L_FOOT);
        i_a_parts[12].init(InvictusArmorId.R_BOOT);
        i_a_parts[13].init(InvictusArmorId.L_KNEE_PAD);
        i_a_parts[14].init(InvictusArmorId.L_BOOT);
    }

    void setHasParts(InvictusArmorParts iap)
    {
        // A part counts as owned when the item level is at least the part's enum value. At level
        // 3, parts valued 3 or lower are owned.
        bool has_part = user_item.itemLevel >= (byte)iap;
        if (has_part)
        {
            stats_value_pair.Add( InvictusArmorStatsCalculator.getStatForLevel(iap) );
        }

        foreach (InvictusArmorPartUI item in i_a_parts)
        {
            if (item.invictusArmorParts == iap)
            {
                item.initPart(has_part);
            }
        }
    }

    void setBtnState()
    {
        // The button is clickable only with enough dark energy. Its label depends on whether the
        // armor is worn.
        btn_ok.setInteractive( GlobalCache.p_viewer.invictus_armor.hasDarkEnergyToEquip );
        btn_ok.setName(user_item.isWeared ? DialogsS.DLG_IMPROVE_WEAR_BTN_TO_CHEST : DialogsS.DLG_IMPROVE_WEAR_BTN_TO_UNIT);
    }

    void onDownBtnOk(tk2dUIItem ui_item)
    {
        // The tooltip appears only when the button is blocked for lack of dark energy.
        if (GlobalCache.p_viewer.invictus_armor.hasDarkEnergyToEquip)
        {
            return;
        }

        tooltip_ui = Managers.tipManager().AddTooltipInfo(string.Format(CharEditS.DONT_HAVE_DARK_ENEGRY_TO_EQUIP, GlobalCache.p_viewer.invictus_armor.needDarkEnergyToEquip), ui_item);
        // The tooltip moves to the Upper3D layer to show over the 3D view. tipClose moves it back
        // to "UI".
        LayersManager.changeLayer(tooltip_ui.gameObject, "Upper3D");

        // A one-time subscription that tipClose removes again.
        UIEventManager.tipClose     += tipClose;
    }

    void tipClose()
    {
        if (tooltip_ui != null)
        {
            LayersManager.changeLayer(tooltip_ui.gameObject, "UI");
        }

        tooltip_ui = null;

        UIEventManager.tipClose     -= tipClose;
    }

    void onClickBtnOk()
    {
        // Worn armor goes to the chest, otherwise to the hero. The dialog closes in both cases.
        if (user_item.isWeared)
        {
            onClickChest();
        }
        else
        {
            onClickHero();
        }

        closeDlg();
    }

    void onClickHero()
    {
        ItemToUnit.onMoveToUnitWithErrorDialogs(user_item);
    }

    void onClickChest()
    {
        ItemToChest.onMoveToChest(user_item);
    }

    UserItem findInvictusUserItem(BarrackItemId barrack_item_id, ShopItemId shop_item_id)
    {
        // Looks up the hero by barrack id, then the armor item among that hero's items.
        UnitHero p_u_hero = GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);
        UserItem user_item = p_u_hero.items_holder.findShopItem(shop_item_id);
        return user_item;
    }

    void selectedPart(InvictusArmorParts selected_iap)
    {
        // The 3D selection is updated even for no part, which clears the highlight id passed to
        // the model.
        invictus_armor_ui.setSelectPart( InvictusArmorModel.invictusArmorId(selected_iap) );

        // Enum value 0 means no part is selected, so the description panel is hidden.
        if ((byte)selected_iap == 0)
        {
            go_ia_part_desc.SetActive(false);
            return;
        }

        go_ia_part_desc.SetActive(true);

        tm_part_name.text = ShopRuneInfoStrings.nameInvictusArmorById(InvictusArmorModel.invictusArmorId(selected_iap));

        StatValuePair stat = InvictusArmorStatsCalculator.getStatForLevel(selected_iap);
        stat_item_ui.initStatInvictusArmor(stat, 0.2f);
    }

    void onDownInfoBtn(tk2dUIItem ui_item)
    {
        // Opens a help page in the shop items chapter. Passing false shows the close button
        // instead of cancel.
        Managers.dlgManager().addDlgHelpItems(HelpChapterId.SHOPITEMS, HelpItemId.HELP_ITEM_4, false);            
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_INVICTUS_ARMOR_TITLE);
    }
}
