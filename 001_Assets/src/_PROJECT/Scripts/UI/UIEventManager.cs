/*
 * Serves as a global event hub: each static delegate field is a notification that any code can
 * subscribe to and raise. Every field starts as an empty anonymous delegate, so raising one needs
 * no null check, and since that empty handler can never be removed with -=, the field stays
 * callable after all subscribers leave. Calls are synchronous, in subscription order, and an
 * exception in one handler stops the rest. These are public fields, not events, so subscribe with
 * += and remove with -=; assigning with = replaces every existing handler.
 */
using UnityEngine;

public static class UIEventManager
{
    /// <summary>
    /// Dialog notifications pass the DlgBase that was opened, closed or reopened.
    /// </summary>
    public delegate void DlgOpen(DlgBase dlg_base);
    public static DlgOpen dlgOpen = delegate{};

    public delegate void DlgClose(DlgBase dlg_base);
    public static DlgClose dlgClose = delegate{};

    /// <summary>
    /// Tooltip and loading notifications carry no data; subscribers must get any details elsewhere.
    /// </summary>
    public delegate void TipClose();
    public static TipClose tipClose = delegate{};

    public delegate void TipOpened();
    public static TipOpened tipOpened = delegate {};

    public delegate void DlgReOpened(DlgBase dlg_base);
    public static DlgReOpened dlgReOpened = delegate{};

    public delegate void LoadingComplete();
    public static LoadingComplete loadingComplete = delegate {};

    public delegate void OpenTooltipInfo();
    public static OpenTooltipInfo openTooltipInfo = delegate{};

    /// <summary>
    /// The brigade screen notifications carry no data.
    /// </summary>
    public delegate void BrigadeChangedTab();
    public static BrigadeChangedTab brigadeChangedTab = delegate { };

    public delegate void BrigadeCallHeroClickBtn();
    public static BrigadeCallHeroClickBtn brigadeCallHeroClickBtn = delegate { };

    public delegate void BrigadeNewHeroShowBtn();
    public static BrigadeNewHeroShowBtn brigadeNewHeroShowBtn = delegate { };

    public delegate void BrigadeNewHeroClickBtn();
    public static BrigadeNewHeroClickBtn brigadeNewHeroClickBtn = delegate { };

    public delegate void BrigadeWasDragHero();
    public static BrigadeWasDragHero brigadeWasDragHero = delegate { };

    public delegate void BrigadeWasDropHero();
    public static BrigadeWasDropHero brigadeWasDropHero = delegate { };

    /// <summary>
    /// Handlers get the new tab index as an int.
    /// </summary>
    public delegate void HeroInfoChangedTab(int tab_idx);
    public static HeroInfoChangedTab heroInfoChangedTab = delegate { };

    /// <summary>
    /// Handlers get the stat raised, as a StatsType.
    /// </summary>
    public delegate void HeroInfoUpStatBySoul(StatsType stats_type);
    public static HeroInfoUpStatBySoul heroInfoUpStatBySoul = delegate { };

    /// <summary>
    /// Handlers get the BarrackItemId passed when this is raised.
    /// </summary>
    public delegate void HeroExpUpByPotion(BarrackItemId barrack_item_id);
    public static HeroExpUpByPotion heroExpUpByPotion = delegate { };

    public delegate void OnDownNoInteractiveUpByPotion();
    public static OnDownNoInteractiveUpByPotion onDownNoInteractiveUpByPotion = delegate { };

    public delegate void BuySkillPoints();
    public static BuySkillPoints buySkillPoints = delegate { };

    public delegate void HeroInfoShowSkillLevelUp();
    public static HeroInfoShowSkillLevelUp heroInfoShowSkillLevelUp = delegate { };

    public delegate void HeroInfoShowSkills(bool is_active);
    public static HeroInfoShowSkills heroInfoShowSkills = delegate { };

    public delegate void HeroInfoSetUnitSkills();
    public static HeroInfoSetUnitSkills heroInfoSetUnitSkills = delegate { };

    public delegate void HeroInfoSetUnitItems();
    public static HeroInfoSetUnitItems heroInfoSetUnitItems = delegate { };

    /// <summary>
    /// opened is true when the shop opens and false when it closes.
    /// </summary>
    public delegate void HeroInfoOpenShop(bool opened);
    public static HeroInfoOpenShop heroInfoOpenShop = delegate { };

    public delegate void HeroInfoChangedShopTab(int tab_idx);
    public static HeroInfoChangedShopTab heroInfoChangedShopTab = delegate { };

    public delegate void HeroInfoDragUnitItem();
    public static HeroInfoDragUnitItem heroInfoDragUnitItem = delegate { };

    /// <summary>
    /// drop_on_unit_chest tells handlers where the item was dropped.
    /// </summary>
    public delegate void HeroInfoDropUnitItem(bool drop_on_unit_chest);
    public static HeroInfoDropUnitItem heroInfoDropUnitItem = delegate { };

    public delegate void HeroInfoSetUnitRunes();
    public static HeroInfoSetUnitRunes heroInfoSetUnitRunes = delegate { };

    public delegate void HeroInfoCollectRunes();
    public static HeroInfoCollectRunes heroInfoCollectRunes = delegate { };

    public delegate void WorkshopAddWork();
    public static WorkshopAddWork workshopAddWork = delegate { };

    /// <summary>
    /// Handlers get the StoneType of the finished work.
    /// </summary>
    public delegate void WorkshopWorkDone(StoneType stone_type);
    public static WorkshopWorkDone workshopWorkDone = delegate { };

    public delegate void WorkshopOpenSlot();
    public static WorkshopOpenSlot workshopOpenSlot = delegate { };

    public delegate void WorkshopSelectStone();
    public static WorkshopSelectStone workshopSelectStone = delegate { };

    public delegate void PrizeChestOpened();
    public static PrizeChestOpened prizeChestOpened = delegate { };

    /// <summary>
    /// Handlers get both the unit's BarrackItemId and the TeamIdx of its team.
    /// </summary>
    public delegate void BattleUnitPrepare(BarrackItemId barrack_item_id, TeamIdx team_idx);
    public static BattleUnitPrepare battleUnitPrepare = delegate { };

    public delegate void BattleSkillSelected(SkillItemId skill_id);
    public static BattleSkillSelected battleSkillSelected = delegate { };

    /// <summary>
    /// The field is battleSkillSkiped while its delegate type is BattleSkillSkip, so search for the
    /// field name to find subscribers.
    /// </summary>
    public delegate void BattleSkillSkip();
    public static BattleSkillSkip battleSkillSkiped = delegate { };

    public delegate void BattleSkillUsed();
    public static BattleSkillUsed battleSkillUsed = delegate { };
    
    public delegate void BattleUnitsOrderShowed();
    public static BattleUnitsOrderShowed battleUnitsOrderShowed = delegate { };

    /// <summary>
    /// The offline arena pair separates a search that found opponents from one that found none.
    /// </summary>
    public delegate void SetArenaOfflineVariants();
    public static SetArenaOfflineVariants setArenaOfflineVariants = delegate { };

    public delegate void SetArenaOfflineNoVariantsFound();
    public static SetArenaOfflineNoVariantsFound setArenaOfflineNoVariantsFound = delegate { };

    public delegate void CrusadeBrigadeChanged();
    public static CrusadeBrigadeChanged crusadeBrigadeChanged = delegate { };

    /// <summary>
    /// is_mute is true to mute and false to restore sound.
    /// </summary>
    public delegate void MuteAudio(bool is_mute);
    public static MuteAudio muteAudio = delegate { };
}
