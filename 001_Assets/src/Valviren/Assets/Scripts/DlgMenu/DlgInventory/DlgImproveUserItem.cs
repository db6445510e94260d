/*
 * Shows what raising an inventory item by one level costs and requires, and performs the raise.
 * init records the item and its owner's level. drawItemlevelImprovements then shows the current
 * and next level, and drawCurrency asks InventoryModel for a state flag set and marks gold,
 * crystal, stones and the hero level as met or not. Those flags drive the OK button and
 * onClickShowWatsNeed, which explains a disabled button on press. A successful raise blocks input
 * and plays the move animations, and the onUserItemLevel event then redraws for the new level and
 * unblocks input.
 */
using System;
using UnityEngine;

public class DlgImproveUserItem : DlgBase
{
    private LevelInfoUI need_unit_level_ui;
    private tk2dTextMesh tm_needed_unit_level;

    private ItemLevelImprovementStartUI item_impr_start;
    private ItemLevelImprovementEndUI item_impr_end;

    private GoldForImprovementUI gold_impr_ui;
    private CrystalForImprovementUI crystal_impr_ui;
    private StoneForImprovementUI[] stones_impr_uis;

	/// <summary>
	/// Currency widgets that move on a successful raise and are asked to flash when a requirement
	/// is missing.
	/// </summary>
	private CurrencyImprovementUI[] currency_impr_ui;

    private GameObject inventory_go;

    private UserItem user_item;
    /// <summary>
    /// Level of the hero that owns the item, or 0 when no owner is found. It is passed to the level
    /// check and shown against the required level.
    /// </summary>
    private int unit_level;
    private byte cur_ui_level; // for DlgNeedMoney

    /// <summary>
    /// Shortfall flags written by drawCurrency. onClickShowWatsNeed reads them to choose which help
    /// to show.
    /// </summary>
    private bool not_enough_level = false;
    private bool not_enough_gold = false;
    private bool not_enough_crystal = false;
    private bool not_enough_stones = false;
    private bool limited_level = false;

    protected override void Awake()
    {
        item_impr_start = GetComponentInChildren<ItemLevelImprovementStartUI>();
        item_impr_end = GetComponentInChildren<ItemLevelImprovementEndUI>();

        gold_impr_ui = GetComponentInChildren<GoldForImprovementUI>();
        crystal_impr_ui = GetComponentInChildren<CrystalForImprovementUI>();

        stones_impr_uis = GetComponentsInChildren<StoneForImprovementUI>();

        currency_impr_ui = GetComponentsInChildren<CurrencyImprovementUI>();

        need_unit_level_ui =
            transform.Find("ContentDlg/Content/NeedLvlContent/LevelInfoLit").GetComponentInChildren<LevelInfoUI>();

        tm_needed_unit_level =
            transform.Find("ContentDlg/Content/NeedLvlContent/NeedlevelDescr").GetComponent<tk2dTextMesh>();

        btn_ok.onDownUIItem += onClickShowWatsNeed;
        btn_ok.action_click += onClickImprove;
        
        base.Awake();
    }

    public void init(UserItem user_item, GameObject go)
    {
        this.user_item = user_item;
        setTitle(ShopRuneInfoStrings.getShopItemInfo(user_item.si.shop_item_id).name);
        inventory_go = go;

        UnitHero unit = GlobalCache.p_viewer.findUnit(user_item.unitOwner);
        // An item whose owner is not found gets 0, so the level check receives 0 rather than
        // failing on a null hero.
        unit_level = unit == null ? 0 : unit.level.level;

        item_impr_start.init(user_item);
        item_impr_end.init(user_item);

        // Both draws start from the item's stored level. is_first_time makes the required-level
        // widget use tweenNewlevel instead of tweenLevel.
        drawItemlevelImprovements(user_item.level);
        drawCurrency(user_item.level, true);
    }

    private void drawItemlevelImprovements(byte cur_ui_level)
    {
        // Stored so onClickShowWatsNeed prices the money dialog for the level currently shown.
        this.cur_ui_level = cur_ui_level;

        item_impr_start.setLevel(cur_ui_level);
        // The next level is one above the current one. The byte cast wraps 255 to 0.
        byte new_lvl = (byte)(cur_ui_level + 1);
        item_impr_end.setLevel(new_lvl);
    }

    private void drawCurrency(byte cur_ui_level, bool is_first_time = false)
    {
        // The state is a flag set. Only CAN_IMPROVE enables the button; any other value is split
        // into separate shortfalls, and several can be set at once. For example, missing gold and
        // stones together mark both widgets as insufficient.
        var status = InventoryModel.userItemIncLevelState(cur_ui_level, unit_level, user_item.si.maxItemLevel);

        if (status == InventoryModel.IncUserItemState.CAN_IMPROVE)
        {
            btn_ok.setInteractive(true);
            // Clears every flag left from an earlier draw, so the press handler cannot report a
            // stale shortfall.
            not_enough_level = not_enough_gold = not_enough_crystal = not_enough_stones = limited_level = false;

            updateNeededUnitLevel(cur_ui_level, true, is_first_time);

            gold_impr_ui.init(cur_ui_level, true);
            crystal_impr_ui.init(cur_ui_level, true);

            updateStonesLevel(cur_ui_level, true);
        }
        else
        {
            btn_ok.setInteractive(false);
            // Each shortfall is tested against its own mask. The widgets below receive the
            // inverse, where true means the requirement is met.
            not_enough_crystal =
                ((status & InventoryModel.IncUserItemState.NOT_ENOUGH_CRYSTAL) ==
                 InventoryModel.IncUserItemState.NOT_ENOUGH_CRYSTAL);
            not_enough_gold =
                ((status & InventoryModel.IncUserItemState.NOT_ENOUGH_GOLD) ==
                 InventoryModel.IncUserItemState.NOT_ENOUGH_GOLD);
            not_enough_level =
                ((status & InventoryModel.IncUserItemState.NOT_ENOUGH_LEVEL) ==
                 InventoryModel.IncUserItemState.NOT_ENOUGH_LEVEL);
            not_enough_stones =
                ((status & InventoryModel.IncUserItemState.NOT_ENOUGH_STONE_TYPES) ==
                 InventoryModel.IncUserItemState.NOT_ENOUGH_STONE_TYPES);
            limited_level =
                ((status & InventoryModel.IncUserItemState.LIMITED_LEVEL) ==
                 InventoryModel.IncUserItemState.LIMITED_LEVEL);

            updateStonesLevel(cur_ui_level, !not_enough_stones);

            gold_impr_ui.init(cur_ui_level, !not_enough_gold);
            
            crystal_impr_ui.init(cur_ui_level, !not_enough_crystal);

            updateNeededUnitLevel(cur_ui_level, !not_enough_level, is_first_time);
        }
    }

    private void updateNeededUnitLevel(byte cur_ui_level, bool has_unit_enough_level, bool is_first_time)
    {
        // Required hero level for the next raise. On the first draw the widget also gets the
        // hero's own level when it falls short, or the requirement itself when it is met. Later
        // draws pass the requirement alone to tweenLevel.
        short req_unit_lvl = InventoryModel.reqUnitLvlForIncLvl(cur_ui_level);

        if (is_first_time)
        {
            need_unit_level_ui.tweenNewlevel(req_unit_lvl, has_unit_enough_level ? req_unit_lvl : (short) unit_level);
        }
        else
        {
            need_unit_level_ui.tweenLevel(req_unit_lvl);
        }

        need_unit_level_ui.enoughLevel(has_unit_enough_level);
    }

    private void updateStonesLevel(byte cur_ui_level, bool is_enough)
    {
        // One entry per stone type needed for the next raise. Slots beyond that count show no
        // stone: with three slots and two stone types, the third slot is cleared.
        var stone_count = InventoryModel.stonesForIncLvl(cur_ui_level, true);
        int stone_type_count = stone_count.Count;

        for (int i = 0; i < stones_impr_uis.Length; ++i)
        {
            if (stone_type_count > i)
            {
                if (is_enough)
                {
                    stones_impr_uis[i].init(stone_count[i], true);
                }
                else
                {
                    stones_impr_uis[i].init(stone_count[i]);
                }
            }
            else
            {
                stones_impr_uis[i].setNoStone();
            }
        }
    }

    private void onClickImprove()
    {
        // The animations start only when the level request succeeds.
        if (InventoryModel.incUserItemLevel(user_item.user_item_id))
        {
            // Input stays blocked until onUserItemLevel has redrawn for the new level and unblocks
            // it.
            Managers.blockedGUI().blockClient();
			
			// need animation for sure => min 0.5f seconds
			float max_anim_time = 0.5f; 
			Array.ForEach(currency_impr_ui, x =>
			{               
				float anim_time = x.move();
                if(anim_time > max_anim_time)
                {
					max_anim_time = anim_time;
				}
			}); 

            // 'end' & 'start' must move together
            item_impr_start.move(0.5f);
            // The end widget finishes after the same 0.5 seconds the start widget is given to
            // move.
            StartCoroutine(TweenUI.waitAndDo(0.5f, item_impr_end.finish));
        }
    }

    private void onClickShowWatsNeed(tk2dUIItem uiitem)
    {
        // Shortfalls are reported in a fixed order. A crystal or gold shortfall opens a money
        // dialog priced for the shown level. Otherwise at most one tooltip covers stones, hero
        // level or the level limit, and the level and currency widgets are asked to flash what is
        // missing.
        if (not_enough_crystal)
            Managers.dlgManager().AddDlgNeedMoney(0, InventoryModel.crystalCostOfIncLvl(cur_ui_level), true);
        else if (not_enough_gold)
            Managers.dlgManager().AddDlgNeedMoney(InventoryModel.goldCostOfIncLvl(cur_ui_level), 0, true);
        else
        {            
            if (not_enough_stones)
            {
				Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_STONES, uiitem);
            }
			else if (not_enough_level) 
            {
				Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_HERO_LEVEL, uiitem);
			}
			else if (limited_level)
            {
				Managers.tipManager().AddTooltipInfo(DialogsS.DLG_IMPROVE_USER_ITEM_YOU_LEVEL_LIMIT, uiitem);
			}
            
            need_unit_level_ui.tryAnimateNotEnough();

            Array.ForEach<CurrencyImprovementUI>(currency_impr_ui, x => x.tryShowNotEnough());
        }
    }

    private void onUserItemLevel(byte cur_ui_level)
    {
        // Redraws for the level the event carries before unblocking, so input returns only after
        // the new costs are shown.
        drawCurrency(cur_ui_level, false);

        drawItemlevelImprovements(cur_ui_level);

        Managers.blockedGUI().unblockClient();
    }

    private void OnEnable()
    {
        ClientEventManagerInventory.onUserItemLevel += onUserItemLevel;
        SkyViewEventManager.onRefreshUnit3d();

        // On a reopen the costs are redrawn with the current state. On the first enable user_item
        // is still null and init does the drawing instead.
        if (user_item != null)
        {
            drawCurrency(user_item.level, false);
        }
    }

    private void OnDisable()
    {
        ClientEventManagerInventory.onUserItemLevel -= onUserItemLevel;
    }

    public override void closeDlg()
    {
        // After the base close the item is released, and the inventory object passed to init is
        // shown again and dropped. Unity's bool check skips a null or destroyed object.
        base.closeDlg();

        user_item = null;

        SkyViewEventManager.onRefreshChest();

        if (inventory_go)
        {
            inventory_go.SetActive(true);
            inventory_go = null;
        }
    }

    protected override void onChangeLanguage()
    {
        btn_ok.setName(DialogsS.DLG_IMPROVE_USER_ITEM_IMPROVE);
        tm_needed_unit_level.text = DialogsS.DLG_IMPROVE_USER_ITEM_NEED_LEVEL;
    }
}
