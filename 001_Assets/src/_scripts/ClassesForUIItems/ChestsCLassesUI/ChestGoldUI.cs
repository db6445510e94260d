/*
 * Draws the gold chest panel. Three chests cost a fixed 1000 gold, with no daily allowance check.
 * In the free state it shows the free chances left out of 3. Each draw also restarts a coroutine
 * that waits until chest_prize's next gold reset and then switches the panel to the free state.
 * OnDisable stops that coroutine with the base cleanup.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChestGoldUI : ChestPrizeBaseUI
{
    Coroutine wait_free_gold_reset_coroutine;

    protected override void OnDisable()
    {
        base.OnDisable();
        this.myStopCoroutine(ref wait_free_gold_reset_coroutine);
    }

    protected sealed override void draw()
    {
        if (hasFreeChests()) {
            setFree();
        }
        else {
            int price = 1000;
            prize_type = ChestPrizeType.CHEST_PRIZE_ONE_GOLD;

            bool has_enough_money = GlobalCache.p_viewer.hasGoldMoney(price);
            setButtonActive(has_enough_money);
            setEmptyDesc();
            setPrice(price, has_enough_money);
            setBtnName(3);
            setActiveParticles(false);
            
            startCheckTimeCoroutine();
        }

        // StartCoroutine cannot run on an inactive object, so the reset waiter is only started
        // while the panel is shown in the hierarchy.
        if (gameObject.activeInHierarchy) {
            // Stopping the earlier waiter first keeps at most one reset coroutine alive across
            // repeated draws.
            this.myStopCoroutine(ref wait_free_gold_reset_coroutine);
            wait_free_gold_reset_coroutine = StartCoroutine(waitFreeGoldResetCoroutine());
        }
    }

    protected sealed override void setFree()
    {
        base.setFree();
        
        prize_type = ChestPrizeType.CHEST_PRIZE_FREE_GOLD;
        // For example, freeGoldChances() returning 1 gives left = 2, shown as 2 of 3.
        var left = (byte) (3 - chest_prize.freeGoldChances());
        setDesc(DialogsS.DLG_CHEST_PRIZE_GOLD_FREE_CHANCES, left, 3, true);
        setBtnNameFree();
    }

    IEnumerator waitFreeGoldResetCoroutine()
    {
        var ts = chest_prize.timeOfNextGoldReset() - MyTime.Now;
        // If the reset time has already passed, the wait is zero or negative, and WaitForSeconds
        // resumes on a following frame.
        yield return new WaitForSeconds ((float)ts.TotalSeconds);
        setFree();
    }

    protected sealed override TimeSpan timeToFreeChests()
    {
        return chest_prize.timeToFreeChests(ChestGeneralType.CP_GOLD);
    }

    protected sealed override bool hasFreeChests()
    {
        return chest_prize.hasFreeGoldChest();
    }

    protected sealed override void onBuyDown(tk2dUIItem uiitem)
    {
        drawWhatsNeedGold(true);
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHEST_PRIZE_GOLD_CHEST);
    }
}
