/*
 * Shows one hero avatar in the brigade view. initAva caches the hero and whether it has an owner,
 * then draws stars, energy, the improvement sign, the gold price and the souls progress bar. Owned
 * heroes get the sign icon but no price and no souls bar. Unowned heroes get the souls bar, and
 * the price only once enough souls are held. While enabled, the component listens to rune, color
 * level, souls and skill point events, and each of them re-evaluates only the sign icon.
 */
using UnityEngine;

public class AvaContentBrigade : AvaContentBase
{
    private CharAvaUI char_ava;
    private InsideAnchor ia_ava;
    
    private PriceInfoUI info_price;
    
    private PointsBarUI soul_bar;
    
    
    private UnitHero unit;
    /// <summary>
    /// Read once in initAva and reused by every later refresh. Events that arrive later do not read
    /// it again from the hero.
    /// </summary>
    private bool unit_has_owner;

    
    protected override void Awake()
    {
        base.Awake();
        
        char_ava = GetComponentInChildren<CharAvaUI>();
        ia_ava = GetComponent<InsideAnchor>();
        
        info_price = GetComponentInChildren<PriceInfoUI>();
        
        soul_bar = GetComponentInChildren<PointsBarUI>();
        // Configured once here. getCharAva and getInsideAnchor can re-run Awake, and that repeats
        // this call.
        soul_bar.init(true, true, false, false, false, true);
    }
    
    private void OnEnable()
    {
        // Each subscription is removed again in OnDisable, so a disabled avatar stops reacting to
        // these events.
        ClientEventManagerUnits.onRuneIsInserted += onRuneIsInserted;
        ClientEventManagerUnits.onColorLevelWasUp += onColorLevelWasUp;
        ClientEventManagerInventory.onChangedSouls += onChangedSouls;
        SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
    }

    private void OnDisable()
    {
        ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;
        ClientEventManagerUnits.onColorLevelWasUp -= onColorLevelWasUp;
        ClientEventManagerInventory.onChangedSouls -= onChangedSouls;
        SkyViewEventManager.onChangeSkillPointsFromZero -= onChangeSkillPointsFromZero;
    }
    
    public void initAva(UnitHero unit_hero)
    {
        unit = unit_hero;
        unit_has_owner = unit.hasOwner;
        
        // The owner flag is passed for both of the base class init parameters.
        init(unit_has_owner, unit_has_owner);
        
        updateStarsLevelAva(unit.barrackItemId, unit.level.level, unit.colorLevel);
        
        initEnergyInfo(unit_hero);
        
        setSignIcon();
        
        setBuyGui();
        
        initSoulsBar();
    }
    
    private void setSignIcon()
    {
        // Shown only for owned heroes that UnitsModel reports as still improvable.
        bool show = unit_has_owner && UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(unit);
        initSignIcon(show);
    }
    
    public void initPriceInfo(bool is_info_price)
    {
        info_price.gameObject.SetActive(is_info_price);
    }
    
    
    public void setBuyGui()
    {
        // Example: with 30 souls needed, holding 30 shows the price and holding 29 hides it. Owned
        // heroes never show it.
        bool show = !unit_has_owner && 
                    GlobalCache.p_viewer.soulsCount(unit.barrackItemId) >= BarrackItem.neededSoulsForBuy(unit.barrackItemId);
        
        initPriceInfo(show);
        // Owned heroes stop here: the price stays hidden and its contents are left as they were.
        if(unit_has_owner) {
            return;
        }
        
        info_price.setPrice(unit.basic_data.goldCost,
                            MoneyType.MONEY_GOLD,
                            GlobalCache.p_viewer.hasGoldMoney(unit.basic_data.goldCost, false));
    }
    
    
    public CharAvaUI getCharAva()
    {
        // Lazy fallback for callers that arrive before Unity has run Awake. It re-runs all of
        // Awake, including the base part.
        if(char_ava == null) {
            Awake();
        }
        
        return char_ava;
    }

    public InsideAnchor getInsideAnchor()
    {
        if(ia_ava == null) {
            Awake();
        }
        
        return ia_ava;
    }
    
    
    private void initSoulsBar()
    {
        // Unowned heroes see souls held against souls needed. The three zeros fill the remaining
        // bar parameters.
        soul_bar.gameObject.SetActive(!unit_has_owner);
        if(!unit_has_owner) {
            soul_bar.setPointsBar(GlobalCache.p_viewer.soulsCount(unit.barrackItemId),
                                  BarrackItem.neededSoulsForBuy(unit.barrackItemId),
                                  0, 0, 0);
        }
    }
    
    // client events
    
    private void onChangeSkillPointsFromZero()
    {
        setSignIcon();
    }
    
    private void onRuneIsInserted(int unit_user_id, byte runeset_idx)
    {
        // Rune events for other units are ignored.
        if(unit_user_id != unit.unitId) {
            return;
        }
        
        setSignIcon();
    }
    
    private void onColorLevelWasUp(int unit_user_id)
    {
        // Color level events for other units are ignored.
        if(unit_user_id != unit.unitId) {
            return;
        }
        
        setSignIcon();
    }

    private void onChangedSouls(BarrackItemId soul_id, int cnt)
    {
        // A soul change for any item refreshes the sign icon.
        setSignIcon();
    }
    
    private void onSoulsAdded()
    {
        setSignIcon();
    }
    
    
    
} // class AvaContentBrigade
