/*
 * Fills in the gem chest panel on top of ChestPrizeBaseUI. The panel only works from player level
 * 10. draw shows the free state when chest_prize has a free gem chest. Otherwise it chooses a
 * leftover offer or the three-chest offer, checks the price against the player's crystals, and
 * enables the button only when the player can pay and may still buy. has_vip and has_level from
 * draw are handed to drawWhatsNeedGem when buy is pressed.
 */
using System;

public class ChestGemUI : ChestPrizeBaseUI 
{
    bool has_vip;
    /// <summary>
    /// Recomputed on every draw and passed to drawWhatsNeedGem, so the buy handler knows whether
    /// the level gate applied.
    /// </summary>
    bool has_level;

    protected sealed override void draw()
    {
        has_level = GlobalCache.p_viewer.hasNeededLevel(10);

        // Below level 10 the panel shows the free look with a disabled button, no particles and no
        // timer, and returns before any free or price check.
        if (!has_level) {
            setFreeDesc(DialogsS.DLG_CHEST_PRIZE_FREE_CHANCE);
            setBtnNameFree();
            sePriceFree();
            setButtonActive(false);
            setActiveParticles(false);
            setNoTime();
            return;
        }
        
        if (hasFreeChests()) {
            setFree();
        }
        else {
            has_vip = VipModel.canBuyGemChestToday(3);
            
            var gem_chests_left_today = VipModel.gemChestsLeftToday();

            // The allowance for three is gone but some gem chests remain today; those are offered
            // instead, and buying stays allowed.
            if (!has_vip && gem_chests_left_today > 0) {
                setBtnName(gem_chests_left_today);
                has_vip = true;
                prize_type = ChestPrizeType.CHEST_PRIZE_LEFTOVERS_GEM;
            }
            else {
                setBtnName(3);
                prize_type = ChestPrizeType.CHEST_PRIZE_ONE_GEM;
            }

            var human_person = GlobalCache.p_viewer;
            var price = chest_prize.priceOfGemChests(true);
            var has_enough_money = human_person.hasCrystalMoney(price);
            setPrice(price, has_enough_money);
            setButtonActive(has_enough_money && has_vip);

            setDesc(DialogsS.DLG_CHEST_PRIZE_PAID_CHANCES,
                chest_prize.gem_chests_bought_today,
                human_person.vip_info.maxGemChestsPerDay(),
                has_vip);

            setActiveParticles(false);
            startCheckTimeCoroutine();
        }
    }

    protected sealed override void setFree()
    {
        base.setFree();
        
        prize_type = ChestPrizeType.CHEST_PRIZE_FREE_GEM;
        setFreeDesc(DialogsS.DLG_CHEST_PRIZE_FREE_CHANCE);
        setBtnNameFree();
    }

    protected sealed override TimeSpan timeToFreeChests()
    {
        return chest_prize.timeToFreeChests(ChestGeneralType.CP_GEM);
    }

    protected sealed override bool hasFreeChests()
    {
        return chest_prize.hasFreeGemChest();
    }

    protected sealed override void onBuyDown(tk2dUIItem uiitem)
    {
        drawWhatsNeedGem(true, has_vip, uiitem, has_level);
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHEST_PRIZE_STONES_CHEST);
    }
}
