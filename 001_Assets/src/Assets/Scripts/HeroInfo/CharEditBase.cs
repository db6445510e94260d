/*
 * Drives the hero info panel for one hero at a time. init stores the hero and pushes it to the
 * stats, skills, runes, souls, inventory and shop parts, the avatar bars, the 3D model and the
 * name and status texts. It then restarts a two-second energy bar refresh and raises the
 * char-edit-init event. Handlers subscribed in Awake stay for the object's life, while those added
 * in OnEnable last only while it is enabled, and most of them redraw the upgrade sign icons. Next
 * and previous hero browse the viewer's sorted units, cycling within the brigade by brigade
 * position or among reserve heroes of the same melee or ranged kind.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class CharEditBase : MonoBehaviour
{
    public CharEditAnimator animator;
    public ParamsPart params_part;
    public Rotate3DChar root3d;
    public ChestCharEdit inventory_char;
    public SkillsPartUI skills_part;
    public SoulsPartUI souls_part;
    public RunesPartUI runes_part;
    public ShopChestCharEdit chest_chop;
    public AvaContentInfo ava_content;
    public tk2dTextMesh hero_status;
    public tk2dTextMesh hero_name;
    public GameObject prev_hero;
    public GameObject next_hero;

    private SignIconUI icon_sign_skill;
    private SignIconUI icon_sign_runes;
    private SignIconUI icon_sign_souls;
    private SignIconUI icon_sign_inventory;
    private UnitHero unit;

    private IEnumerator routine;
    private BarracksComparer bc;
    private bool chest_was_preloaded = false;
    private ButtonScript btn_close;
    private HeroInfoTutorial hero_info_tutorial;

    void Awake()
    {
        SkyViewEventManager.onRefreshChest += refreshChest;
        SkyViewEventManager.onRefreshUnit3d += onRefreshUnit3d;
        ClientEventManagerUnits.onUnitStats += onUnitStats;
        ClientEventManagerUnits.onUnitLevel += onUnitLevel;
        // Created here so that the first startUpdateEnergy call has an enumerator to stop before
        // it starts a fresh one.
        routine = updateEnergy();
        bc = new BarracksComparer();

        // The sign icons are tied to tab order: runes at 0, skills at 1, inventory at 2 and souls
        // at 3.
        List<GameObject> tabs = GetComponentInChildren<SubTitle>().tab_present;
        icon_sign_skill = tabs[1].GetComponentInChildren<SignIconUI>();
        icon_sign_runes = tabs[0].GetComponentInChildren<SignIconUI>();
        icon_sign_souls = tabs[3].GetComponentInChildren<SignIconUI>();
        icon_sign_inventory = tabs[2].GetComponentInChildren<SignIconUI>();

        ava_content.initPointBars(true, true, false, false, false, true);
        // Below viewer level 7 the panel always opens on the first toggle tab.
        if (GlobalCache.p_viewer.level.level < 7)
            GetComponentInChildren<tk2dUIToggleButtonGroup>().SelectedIndex = 0;
    }

    /// <summary>
    /// Reacts to a level change of any unit, since unit_user_id is not compared, but only while the
    /// panel is shown.
    /// </summary>
    void onUnitLevel(int unit_user_id)
    {
        if(!gameObject.activeInHierarchy)
            return;

        setAvaInfo();
        refreshInventoryChest();
    }

    void onUnitStats(int unit_user_id)
    {
        if (gameObject.activeInHierarchy)
            updateParamsWithAnimation();
    }

    IEnumerator updateEnergy()
    {
        while (true)
        {
            // Loops forever; it ends only through the StopCoroutine in startUpdateEnergy or when
            // the GameObject is deactivated.
            yield return new WaitForSeconds(2.0f);
            ava_content.updateExpAndEnergyBars(CharEditAnimateConst.instance.animate_time_energy_exp_at_change_hero);
        }
    }

    void OnEnable()
    {
        // Single touch is enforced only while the panel is enabled; OnDisable turns multitouch
        // back on.
        Input.multiTouchEnabled = false;
        Managers.audioManager().playUI(SoundUIId.DLG_SHOP_OPEN);

        // Opening the panel closes every open dialog when the battle preparation dialog is among
        // them.
        if (Managers.dlgManager().isDlgOpen(typeof(DlgPrepareBattle)))
        {
            Managers.dlgManager().CloseAllDlg();
        }

        ClientEventManagerMain.onViewerMoney += onMoney;
        ClientEventManagerUnits.onColorLevelWasUp += onColorLevelWasUp;
        ClientEventManagerUnits.onRuneIsInserted += onRuneIsInserted;
        ClientEventManagerInventory.onChangedSouls += onChangedSouls;
        ClientEventManagerInventory.onDeletedUserItem += onDeletedUserItem;
    }

    void OnDisable()
    {
        Input.multiTouchEnabled = true;
        ClientEventManagerMain.onViewerMoney -= onMoney;
        ClientEventManagerUnits.onColorLevelWasUp -= onColorLevelWasUp;
        ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;
        ClientEventManagerInventory.onChangedSouls -= onChangedSouls;
        ClientEventManagerInventory.onDeletedUserItem -= onDeletedUserItem;
    }

    void onDeletedUserItem(int user_item_id, int unit_owner_id)
    {
        refreshChest();
    }

    void onMoney(MoneyInfo money)
    {
        refreshInventoryChest();
        refreshIconsSign();
    }

    void onColorLevelWasUp(int unit_user_id)
    {
        // Ignores events for other heroes; this handler and the two below compare against the hero
        // set by init.
        if (unit_user_id != unit.unitId)
            return;

        refreshIconsSign();
    }

    void onRuneIsInserted(int unit_user_id, Byte runeset_idx)
    {
        if (unit_user_id != unit.unitId)
            return;

        refreshIconsSign();
    }

    void onChangedSouls(BarrackItemId soul_id, int cnt)
    {
        if (soul_id != unit.barrackItemId)
            return;

        refreshIconsSign();
    }

    /// <summary>
    /// The parameterless form is the one subscribed to events, and it refreshes the shop chest
    /// without forcing it.
    /// </summary>
    public void refreshChest()
    {
        refreshInventoryChest();
        chest_chop.refreshShopChest(false, false);
    }

    public void refreshChest(bool is_force_refresh)
    {
        refreshInventoryChest();
        chest_chop.refreshShopChest(false, is_force_refresh);
    }

    void onRefreshUnit3d()
    {
        // There is nothing to show before init has set a hero or after skipUnit.
        if (getUnit == null)
            return;

        if(root3d.gameObject.activeInHierarchy)
            root3d.set3DChar(unit.barrackItemId, false);
    }

    private void refreshIconsSign()
    {
        icon_sign_skill.initSignIcon(UnitsModel.canUnitBeUpgradedBySkills(unit));
        icon_sign_runes.initSignIcon(UnitsModel.canUnitBeUpgradedByRunes(unit));
        icon_sign_souls.initSignIcon(UnitsModel.canUpAnyParamsBySoul(unit));
        // The inventory sign lights when a slot can still be bought or one is already free.
        icon_sign_inventory.initSignIcon(UnitsModel.canBuyInventorySlot(unit) || UnitsModel.hasFreeInventorySlot(unit));
    }

    public UnitHero getUnit
    {
        get { return unit; }
    }

    /// <summary>
    /// init_via_next calls tweenLeftToCenter and init_via_prev calls tweenRightToCenter; nextHero
    /// passes init_via_prev, while prevHero and toHero pass init_via_next. With use_refresh false
    /// the animator keeps its current layout, which the browse methods request while the shop chest
    /// is open.
    /// </summary>
    public void init(UnitHero unit, bool init_via_next = false, bool init_via_prev = false, bool use_refresh = true)
    {
        // The field must be set first, because the calls below and refreshIconsSign read it rather
        // than the parameter.
        this.unit = unit;
        updateParamsWithAnimation();

        skills_part.setUnitHero(unit);
        runes_part.setUnitHero(unit);
        souls_part.setUnitHero(unit);

        // Forces the shop chest to rebuild for the new hero, unlike the event-driven refreshChest.
        refreshChest(true);
        updateStatusHero(unit);
        updateVisibleNextPrevHeroButton(unit);
        refreshIconsSign();
        hero_name.text = HeroStrings.getHeroInfo(unit.barrackItemId).name;
        setAvaInfo();
        chest_chop.inventory_for_move.gameObject.SetActive(false);

        if (use_refresh)
            animator.refreshToDefault();

        if (root3d.gameObject.activeInHierarchy)
            root3d.set3DChar(unit.barrackItemId, true);

        if (init_via_next)
            root3d.tweenLeftToCenter();

        if (init_via_prev)
            root3d.tweenRightToCenter();

        LayersManager.changeSortingLayer(gameObject, "SceneLayer");
        // Restarting resets the cycle, so the first timed bar refresh comes two seconds after the
        // hero change.
        startUpdateEnergy();

        // Raised last so that listeners, such as the tutorial's buy-energy helper, see the fully
        // set-up hero.
        SkyViewEventManager.onCharEditInit();
        UIEventManager.heroInfoSetUnitSkills();
    }

    void startUpdateEnergy()
    {
        StopCoroutine(routine);
        routine = updateEnergy();
        StartCoroutine(routine);
    }

    public void preLoad()
    {
        // Runs its refresh at most once per component, and goes through Managers.charEditPanel()
        // rather than this instance.
        if (chest_was_preloaded == true)
            return;

        Dbg.log("CharEditBase.preLoad()", true);
        Managers.charEditPanel().refreshChest(true);
        chest_was_preloaded = true; //пусть это будет здесь
    }

    public void updateVisibleNextPrevHeroButton(UnitHero unit)
    {
        // The arrows hide when browsing would return the same hero, meaning no other hero shares
        // its group. The parameter shadows the field here while getNextHero reads the field, so
        // init sets the field first.
        bool is_active = getNextHero() != unit;
        next_hero.SetActive(is_active);
        prev_hero.SetActive(is_active);
    }

    public void updateParams()
    {
        params_part.setUnit(unit, 0.0f);
        refreshIconsSign();
    }

    public void updateParamsWithAnimation()
    {
        params_part.setUnit(unit, CharEditAnimateConst.instance.animate_time_change_stats);
        refreshIconsSign();
    }

    void setAvaInfo()
    {
        ava_content.initAva(unit, CharEditAnimateConst.instance.animate_time_energy_exp_at_change_hero);
    }

    public void updateShopCanBuy()
    {
        chest_chop.updateCanBuy();
    }

    void updateStatusHero(UnitHero unit)
    {
        hero_status.text = unit.inBrigade ? CharEditS.WARRIOR_TEAM : CharEditS.WARRIOR_RESERVE;
    }

    void refreshInventoryChest()
    {
        if (unit != null)
            inventory_char.refreshChestChar(unit);
    }

    public void skipUnit()
    {
        unit = null;
    }

    public void nextHero()
    {
        Managers.audioManager().playUI(SoundUIId.CLICK_02);
        Managers.tipManager().closeTip();

        UnitHero next_hero = getNextHero();
        init(next_hero, false, true, !animator.isActiveShopChest);
    }

    public void prevHero()
    {
        Managers.audioManager().playUI(SoundUIId.CLICK_02);
        Managers.tipManager().closeTip();

        UnitHero next_hero = getPrevHero();
        init(next_hero, true, false, !animator.isActiveShopChest);
    }

    public void toHero(UnitHero next_hero)
    {
        init(next_hero, true, false, !animator.isActiveShopChest);
    }

    UnitHero getNextHero()
    {
        List<UnitHero> units = GlobalCache.p_viewer.units;
        // Sorts the viewer's shared unit list in place with BarracksComparer, so other users of
        // that list see the new order too; the current hero is then found by reference.
        units.Sort(bc.Compare);
        int idx = -1;

        for (int i = 0; i < units.Count; i++)
        {
            if (unit != units[i])
                continue;

            idx = i;
            break;
        }

        return getNextHero(idx, unit.inBrigade, units, unit.isMelee);
    }

    UnitHero getPrevHero()
    {
        List<UnitHero> units = GlobalCache.p_viewer.units;
        units.Sort(bc.Compare);
        int idx = -1;

        for (int i = 0; i < units.Count; i++)
        {
            if (unit != units[i])
                continue;

            idx = i;
            break;
        }

        return getPrevHero(idx, unit.inBrigade, units, unit.isMelee);
    }

    private UnitHero getNextHero(int idx, bool in_brigade, List<UnitHero> units, bool is_melee)
    {
        if (in_brigade)
            return getNextHeroBrigade(idx, in_brigade, units, is_melee);

        // Reserve path: in_brigade is false here, so the filter keeps reserve heroes whose isMelee
        // matches. The search runs forward from the hero and then wraps from the start, and
        // returns the current hero if nothing matches. Example: in sorted [A reserve melee, B
        // brigade, C reserve ranged, D reserve melee], starting from A skips B and C and gives D;
        // from D nothing follows, so the wrap gives A.
        UnitHero res = units[idx];
        bool found = false;

        for (int i = idx + 1; i < units.Count; i++)
        {
            if (units[i].inBrigade != in_brigade)
                continue;

            if (!(in_brigade || is_melee == units[i].isMelee))
                continue;

            found = true;
            res = units[i];
            break;
        }

        if (!found)
        {
            for (int i = 0; i < idx; i++)
            {
                if (units[i].inBrigade != in_brigade)
                    continue;

                if (!(in_brigade || is_melee == units[i].isMelee))
                    continue;

                res = units[i];
                break;
            }
        }
        return res;
    }

    List<UnitHero> getBrigadeList(List<UnitHero> units)
    {
        // Keeps brigade heroes only, ordered by brigade position rather than by the general sort.
        List<UnitHero> brigade_units = new List<UnitHero>();
        foreach (UnitHero unit in units)
        {
            if (unit.inBrigade == false)
                continue;

            brigade_units.Add(unit);
        }
        brigade_units.Sort(bc.compareByBrigadePos);
        return brigade_units;
    }

    private UnitHero getPrevHeroBrigade(int idx, bool in_brigade, List<UnitHero> units, bool is_melee)
    {
        UnitHero res = units[idx];
        units = getBrigadeList(units);
        // Steps back one brigade slot and wraps: with three members, going back from slot 0 gives
        // slot 2. A brigade of one returns its only member.
        int tmp_idx = units.LastIndexOf(res);
        tmp_idx--;
        if (tmp_idx < 0)
            tmp_idx = units.Count - 1;

        return units[tmp_idx];
    }

    private UnitHero getNextHeroBrigade(int idx, bool in_brigade, List<UnitHero> units, bool is_melee)
    {
        UnitHero res = units[idx];
        units = getBrigadeList(units);
        // Steps forward and wraps to slot 0 past the end, so the last member leads to the first.
        int tmp_idx = units.LastIndexOf(res);
        tmp_idx++;
        if (tmp_idx >= units.Count)
            tmp_idx = 0;

        return units[tmp_idx];
    }

    private UnitHero getPrevHero(int idx, bool in_brigade, List<UnitHero> units, bool is_melee)
    {
        if (in_brigade)
            return getPrevHeroBrigade(idx, in_brigade, units, is_melee);

        UnitHero res = units[idx];
        bool found = false;

        // Mirrors the reserve search in getNextHero: it searches backward from the hero first,
        // then wraps down from the end, and returns the current hero when nothing matches.
        for (int i = idx - 1; i >= 0; i--)
        {
            if (units[i].inBrigade != in_brigade)
                continue;

            if (!(in_brigade || is_melee == units[i].isMelee))
                continue;

            found = true;
            res = units[i];
            break;
        }

        if (!found)
        {
            for (int i = units.Count - 1; i > idx; i--)
            {
                if (units[i].inBrigade != in_brigade)
                    continue;

                if (!(in_brigade || is_melee == units[i].isMelee))
                    continue;

                res = units[i];
                break;
            }
        }
        return res;
    }

    public ButtonScript btnClose
    {
        get
        {
            // Looked up from SceneBase on first use and cached.
            if (btn_close == null)
                btn_close = GetComponent<SceneBase>().getButtonScript;

            return btn_close;
        }
    }

    public HeroInfoTutorial tutorial()
    {
        // The tutorial component is attached on first request and reused afterwards.
        if (hero_info_tutorial == null)
            hero_info_tutorial = gameObject.AddComponent<HeroInfoTutorial>();

        return hero_info_tutorial;
    }

    public void updateSkillsSignIcon(bool show_sign_icon)
    {
        icon_sign_skill.initSignIcon(show_sign_icon);
    }
}
