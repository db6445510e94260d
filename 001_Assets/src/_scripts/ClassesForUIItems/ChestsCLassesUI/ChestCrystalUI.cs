/*
 * Fills in the crystal chest panel by overriding draw and the free-chest hooks of
 * ChestPrizeBaseUI. When chest_prize has a free crystal chest, draw shows the free state.
 * Otherwise it picks a leftover offer or the normal three-chest offer, prices it in crystals, and
 * enables the button only if the player can pay and may still buy. That permission is kept in
 * has_vip and passed on when buy is pressed.
 */
using System;

public class ChestCrystalUI : ChestPrizeBaseUI
{
    bool has_vip;

    protected sealed override void draw()
    {
        if (hasFreeChests()) {
            setFree();
        }
        else {
            has_vip = VipModel.canBuyCrystalChestToday(3);
            var crystal_chests_left = VipModel.crystalChestsLeftToday();
            
            // With the daily allowance for three used up but some chests remaining, for example 2,
            // the button offers those 2 and buying stays allowed.
            if (!has_vip && crystal_chests_left > 0) {
                setBtnName(crystal_chests_left);
                has_vip = true;
                prize_type = ChestPrizeType.CHEST_PRIZE_LEFTOVERS_CRYSTAL;
            }
            else {
                setBtnName(3);
                prize_type = ChestPrizeType.CHEST_PRIZE_ONE_CRYSTAL;
            }

            var human_person = GlobalCache.p_viewer;
            var price = chest_prize.priceOfCrystalChests(true);
            var has_enough_money = human_person.hasCrystalMoney(price);
            setPrice(price, has_enough_money);
            // has_vip is true here in the normal case or after the leftover case set it, so only a
            // purchase the player cannot afford keeps the button disabled.
            setButtonActive(has_enough_money && has_vip);

            setDesc(DialogsS.DLG_CHEST_PRIZE_PAID_CHANCES,
                chest_prize.crystal_chests_bought_today,
                human_person.vip_info.maxCrystalChestsPerDay(),
                has_vip);

            setActiveParticles(false);
            startCheckTimeCoroutine();
        }
    }

    protected sealed override void setFree()
    {
        base.setFree();
        
        prize_type = ChestPrizeType.CHEST_PRIZE_FREE_CRYSTAL;
        setFreeDesc(DialogsS.DLG_CHEST_PRIZE_FREE_CHANCE);
        setBtnNameFree();
    }

    protected sealed override TimeSpan timeToFreeChests()
    {
        return chest_prize.timeToFreeChests(ChestGeneralType.CP_CRYSTAL);
    }

    protected sealed override bool hasFreeChests()
    {
        return chest_prize.hasFreeCrystalChest();
    }

    protected sealed override void onBuyDown(tk2dUIItem obj)
    {
        drawWhatsNeedCrystal(true, has_vip);
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHEST_PRIZE_CRYSTAL_CHEST);
    }
}
