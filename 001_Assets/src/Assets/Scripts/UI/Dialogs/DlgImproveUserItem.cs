/*
 * UI pieces for an item-upgrade screen. Cost widgets for crystals, gold and stones share a base
 * that holds the amount needed and whether the player has enough. Each widget's init shows the
 * amount and colours it by that flag. move sends the icon to tween_to through a pooled tween and
 * returns the tween call's value. A click while short opens a dialog to get more of that resource.
 * Two item panels share a base that shows an item's stats or magic effect for a level. The start
 * panel flies the item icon away, and the end panel flashes a particle and pulses the icon when
 * finished.
 */
using UnityEngine;

//------------------------------------------------------------
public class CrystalForImprovementUI : CurrencyImprovementUI
{
    public void init(byte cur_ui_level, bool is_enough)
    {
        // The cost comes from InventoryModel for the given level. The text is set before base.init
        // stores need and is_enough.
        int need_crystal = InventoryModel.crystalCostOfIncLvl(cur_ui_level);

        tm_count.text = need_crystal.ToString();
        base.init(need_crystal, is_enough);

        // Yellow-to-black gradient when the player can pay, blue when short.
        tm_count.textureGradient = (is_enough) ? (short)TextGradient.TEXT_GRADIENT_YELLOW__BLACK : (short)TextGradient.TEXT_GRADIENT_BLUE;
    }

    public override sealed float move()
    {
        TweenUIResources tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_resources.setSetting(ss_icon.gameObject, 0.3f, 0.0f, 0.3f, -2.0f, 1.0f, 0.5f, false);
        // Tweens `need` crystals toward tween_to and passes the tween's return value back to the
        // caller.
        return tween_resources.tweenCrystal(need, tween_to.position);
    }

    protected override sealed void OnMouseUpAsButton()
    {
        // Unity calls this when a press and release happen on the same collider. It acts only when
        // the player is short, and then opens the offers dialog.
        if (is_enough)
        {
            return;
        }

        Managers.dlgManager().AddDlgBuyOffersBasic();
    }
}

//------------------------------------------------------------
public abstract class CurrencyImprovementUI : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector. This is where the currency tween flies to.
    /// </summary>
    [SerializeField]
    protected Transform      tween_to;

    protected tk2dTextMesh   tm_count;
    protected tk2dSlicedSprite ss_icon;

    protected int            need;
    protected bool           is_enough;

    public abstract float move();
    protected abstract void OnMouseUpAsButton();

    void Awake()
    {
        // Requires children named "Count" and "Icon". Awake runs before subclasses call init, so
        // tm_count and ss_icon are ready by then.
        tm_count = transform.Find("Count").GetComponent<tk2dTextMesh>();
        ss_icon  = transform.Find("Icon").GetComponent<tk2dSlicedSprite>();
    }

    /// <summary>
    /// Subclasses call this after working out their cost, so move and tryShowNotEnough can read the
    /// stored values.
    /// </summary>
    protected void init(int need, bool is_enough)
    {
        this.need = need;
        this.is_enough = is_enough;
    }

    public virtual void tryShowNotEnough()
    {
        // Pulses the count text from scale 1.0 up to 1.2 and back, only when the player cannot
        // pay.
        if (!is_enough)
        {
            StartCoroutine(TweenUI.scaleOriginalToNewAndBack(tm_count.gameObject, 1.0f, 1.2f, 0.2f, 0.2f, 0.0f, 0.0f));
        }
    }
}

//------------------------------------------------------------
public class GoldForImprovementUI : CurrencyImprovementUI
{
    public void init(byte cur_ui_level, bool is_enough)
    {
        // Same flow as the crystal widget, but priced in gold.
        int need_gold = InventoryModel.goldCostOfIncLvl(cur_ui_level);

        tm_count.text = need_gold.ToString();
        base.init(need_gold, is_enough);

        tm_count.textureGradient = (is_enough) ? (short)TextGradient.TEXT_GRADIENT_YELLOW__BLACK : (short)TextGradient.TEXT_GRADIENT_BLUE;
    }

    public override sealed float move()
    {
        TweenUIResources tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_resources.setSetting(ss_icon.gameObject, 0.3f, 0.0f, 0.3f, -2.0f, 1.0f, 0.5f, false);
        return tween_resources.tweenGold(need, tween_to.position);
    }

    protected override sealed void OnMouseUpAsButton()
    {
        if (is_enough)
        {
            return;
        }

        // Being short on gold opens the alchemy dialog instead of offers.
        Managers.dlgManager().AddDlgAlchemy();
    }
}

//------------------------------------------------------------
public class ItemLevelImprovementBaseUI : MonoBehaviour
{
    protected UserItemUI            user_item_ui;
    protected LevelInfoUI           level_info_ui;
    StatItemContent                 stats_content;
    tk2dTextMesh                    tm_magic_descr;
    tk2dTextMesh                    tm_mana_title;
    tk2dTextMesh                    tm_mana_value;

    UserItem                        user_item;

    /// <summary>
    /// Subscribes to language changes and runs the handler once right away, so the mana label has
    /// text before the first show.
    /// </summary>
    protected virtual void Awake()
    {
        user_item_ui    = GetComponentInChildren<UserItemUI>();
        level_info_ui   = GetComponentInChildren<LevelInfoUI>();
        stats_content   = GetComponentInChildren<StatItemContent>();
        tm_magic_descr  = transform.Find("MagicDescr").GetComponent<tk2dTextMesh>();
        tm_mana_title   = tm_magic_descr.transform.Find("ManaLabel").GetComponent<tk2dTextMesh>();
        tm_mana_value   = tm_mana_title.transform.Find("NeedManaValue").GetComponent<tk2dTextMesh>();

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    /// <summary>
    /// Must run before setLevel, which reads user_item. Magic items show the description and mana
    /// block. Other items show the stats list.
    /// </summary>
    public void init(UserItem ui)
    {
        user_item = ui;
        user_item_ui.init(ui.shop_item_id, ui.si.shop_idx, ui.si.isCollecting);
        tm_magic_descr.gameObject.SetActive(ui.si.isMagicItem);
        stats_content.gameObject.SetActive(!ui.si.isMagicItem);

    }

    public virtual void setLevel(byte cur_ui_level)
    {
        level_info_ui.setLevel(cur_ui_level);
        if (user_item.si.isMagicItem)
        {
            // The magic description is built from the item's magic value at this level and its
            // duration, then wrapped into the text mesh.
            string text = SkillStrings.getBattleSkillInfo(user_item.shop_item_id, user_item.si.magicValue(cur_ui_level), user_item.si.magicDuration).descr;
            tk2dTextMeshExpands.scaledManyLineText(tm_magic_descr, text, 116);
            // The mana cost also depends on the level, looked up through the item's skill entry.
            tm_mana_value.text = GlobalCache.getSkillItem(user_item.si.skill_item_id).manaToUse(cur_ui_level).ToString();
        }
        else
        {
            // Non-magic items show the expanded stats of the item at this level.
            stats_content.initStats( StatsController.getStatsExpanded(user_item.statsForUserItemLevel(cur_ui_level)), 0.2f);
        }
    }

    void onChangeLanguage()
    {
        tm_mana_title.text = CharEditS.MAGIC_STATS_NEED_MANA;
    }
}

//------------------------------------------------------------
public class ItemLevelImprovementEndUI : ItemLevelImprovementBaseUI
{
    DlgBase     dlg_base;

    ParticleUIBase particle_ui;

    protected override void Awake()
    {
        // The parent dialog supplies the sorting layer for the particle spawned in finish.
        dlg_base = GetComponentInParent<DlgBase>();
        // Listens to every dialog close, but despawns the particle only when the closing dialog is
        // DlgImproveUserItem.
        SkyViewEventManager.closeDlg += closeDlg;
        base.Awake();
    }

    public void finish()
    {
        // Spawns a flash particle on the dialog's sorting layer, then pulses the item icon from
        // 1.0 to 1.2 and back.
        particleUI.spawnParticle(ParticleUIIds.TREASURE_FLASH, dlg_base.sorting_layer_name, 0.75f);
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(user_item_ui.gameObject, 1.0f, 1.2f, 0.2f, 0.2f, 0.0f, 0.0f));
    }

    void OnDisable()
    {
        // Resets the icon scale that finish's pulse changes, so a pulse cut off by disabling does
        // not leave it enlarged.
        user_item_ui.transform.localScale = Vector3.one;
    }

    void closeDlg(DlgBase closed_dlg)
    {
        if (closed_dlg is DlgImproveUserItem)
        {
            particleUI.despawnParticle();
        }
    }

    /// <summary>
    /// Finds the "ParticleRoot" child on first use and caches it for later calls.
    /// </summary>
    ParticleUIBase particleUI
    {
        get
        {
            if (particle_ui == null)
            {
                particle_ui = transform.Find("ParticleRoot").GetComponent<ParticleUIBase>();
            }
            return particle_ui;
        }
    }
}

//------------------------------------------------------------
public class ItemLevelImprovementStartUI : ItemLevelImprovementBaseUI
{
    [SerializeField]
    Transform tween_to;

    public override void setLevel(byte cur_ui_level)
    {
        // Shows again the level info and item icon that move hides.
        level_info_ui.gameObject.SetActive(true);
        user_item_ui.gameObject.SetActive(true);
        base.setLevel(cur_ui_level);
    }

    /// <summary>
    /// Hides the level info, tweens the item icon toward tween_to using tween_time in the settings,
    /// then hides the icon.
    /// </summary>
    public void move(float tween_time)
    {
        TweenUIResources tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
        level_info_ui.gameObject.SetActive(false);
        tween_resources.setSetting(user_item_ui.gameObject, tween_time, 0.0f, -0.3f, -2.0f, 1.0f, 1.0f, false);
        tween_resources.tweenBase(ParticleTypeUI.PARTICLE_TO_UI, tween_to.position);
        user_item_ui.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Restores the visibility changed by move, so the panel opens complete next time.
        level_info_ui.gameObject.SetActive(true);
        user_item_ui.gameObject.SetActive(true);
    }
}

//------------------------------------------------------------
public class StoneForImprovementUI : CurrencyImprovementUI
{
    /// <summary>
    /// Set to false by setNoStone when no stone is needed. The widget is then hidden, move returns
    /// 0, clicks do nothing and there is no pulse.
    /// </summary>
    bool            with_stone;
    StoneTypeCount  stone;

    public void init(StoneTypeCount stone)
    {
        this.stone = stone;

        // Works out whether the player has enough stones and delegates to the two-argument init.
        bool is_enough = GlobalCache.p_viewer.stones_info.hasStones(stone.stone_type, (int)stone.count);
        init(stone, is_enough);
    }

    public void init(StoneTypeCount stone, bool is_enough)
    {
        this.stone = stone;

        with_stone = true;
        setActive(with_stone);

        TextGradient tg = (is_enough) ? TextGradient.TEXT_GRADIENT_YELLOW__BLACK : TextGradient.TEXT_GRADIENT_BLUE;
        int count = GlobalCache.p_viewer.stones_info.getStoneCount(stone.stone_type);
        // Shows owned over required in two colours, for example "3/5".
        tk2dTextMeshExpands.textWith2Colors(tm_count, "{0}/{1}", tg, count, stone.count);
        Managers.spriteHelper().setSpriteStoneFromId(ss_icon, (byte)stone.stone_type);
        // The required stone count becomes `need`.
        base.init(stone.count, is_enough);
    }

    public void setNoStone()
    {

        with_stone = false;
        setActive(with_stone);
    }

    public override float move()
    {
        // Without a stone, no tween starts and 0 is returned.
        if (with_stone)
        {
            TweenUIResources tween_resources = TweenUIResourcesManagerUI.getFreeTweenResources();
            tween_resources.setSetting(ss_icon.gameObject, 0.3f, 0.0f, 0.3f, -2.0f, 1.0f, 0.5f, false);
            return tween_resources.tweenCrystal(need, tween_to.position);
        }

        return 0.0f;
    }

    public override sealed void tryShowNotEnough()
    {
        // Pulses only when a stone is actually required.
        if (with_stone)
        {
            base.tryShowNotEnough();
        }
    }

    void setActive(bool is_active)
	{
		ss_icon.gameObject.SetActive (is_active);
		tm_count.gameObject.SetActive (is_active);
	}

    protected override sealed void OnMouseUpAsButton()
    {
        if (!with_stone)
        {
            return;
        }

        bool has_res = GlobalCache.p_viewer.stones_info.hasStones(stone.stone_type, (int)stone.count); 
        bool has_slot = GlobalCache.p_viewer.works.hasFreeWorkshopSlots();

        // The order dialog opens only when stones are short and a workshop slot is free. Every
        // other case opens the need-stones dialog, including when the player already has enough.
        if (!has_res && has_slot)
        {
            Managers.dlgManager().AddDlgOrderStone(stone.stone_type, (byte)stone.count);
        }
        else
        {
            Managers.dlgManager().AddDlgNeedStones(stone.stone_type, (byte)stone.count);
        }
    }
}
