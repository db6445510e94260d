/*
 * Lays out the bank menu. It hides every button, then fills them in a fixed priority order
 * (limited offer, disposable offers, one hot offer, hot subscription) and sizes the shadow to fit.
 * It redraws on enable, and whenever the offers or subscriptions events fire while enabled.
 */
using UnityEngine;
using System;

public class BankMenuUI : MonoBehaviour {

    BankMenuBtnUI[] bank_btns;
    tk2dSlicedSprite ss_shadow;

    float[] array_shadow_dim_x;

    void Awake() {
        bank_btns = GetComponentsInChildren<BankMenuBtnUI>();
        ss_shadow = transform.Find("Shadow").GetComponent<tk2dSlicedSprite>();

        // Shadow widths indexed by the number of buttons shown, from 0 to 3.
        array_shadow_dim_x = new float[]{ 0, 190, 310, 430 };
    }

    void OnEnable() {
        ClientEventManagerBank.onOffers += onOffers;
        ClientEventManagerBank.onSubscriptions += onSubscriptions;

        draw();
    }

    void OnDisable() {
        ClientEventManagerBank.onOffers -= onOffers;
        ClientEventManagerBank.onSubscriptions -= onSubscriptions;
    }

    void draw() {

        // Buttons that are not redrawn below stay hidden.
        Array.ForEach(bank_btns, btn => btn.gameObject.SetActive(false));

        int bank_btn_idx = 0;
        if (BankModel.canBuyLimitedOffer()) {
            drawBtn(BankMenuType.LIMITED_OFFER, ref bank_btn_idx);
        }

        if (BankModel.canBuyDisposableOffers()) {
            drawBtn(BankMenuType.DISPOSABLE_OFFER, ref bank_btn_idx);
        }

        // Cheap and expensive hot offers share one slot; the cheap offer wins when both can be
        // bought.
        if (BankModel.canBuyHotCheapOffers()) {
            drawBtn(BankMenuType.HOT_OFFER_CHEAP, ref bank_btn_idx);
        } else if (BankModel.canBuyHotExpensiveOffers()) {
            drawBtn(BankMenuType.HOT_OFFER_EXPENSIVE, ref bank_btn_idx);
        }

        if (BankModel.hasLvlAndVipLvlForBuyHotSubscription()) {
            drawBtn(BankMenuType.SUBSCRIPTION_HOT, ref bank_btn_idx);
        }
        // Example: with all four kinds available, the subscription is dropped, the index ends at 3
        // and the shadow width becomes 430.
        ss_shadow.dimensions = new Vector2(array_shadow_dim_x[bank_btn_idx], ss_shadow.dimensions.y);
    }

    void drawBtn(BankMenuType bank_menu_type, ref int bank_btn_idx) {
        
        // at most 3 buttons
        if (bank_btn_idx >= 3) return;

        // The cap above keeps the index inside the four-entry width table.
        bank_btns[bank_btn_idx].draw(bank_menu_type);
        bank_btn_idx++;
    }

    void onSubscriptions() {
        draw();
    }

    void onOffers() {
        draw();
    }
}
