/*
 * Draws one shortcut button of the bank menu for a given offer type: its icon, background color, a
 * sign icon, and either a status word or a live countdown. draw stores the type, which
 * tryDrawTextDescr and onClick then read. For the limited offer and the two hot-offer types, draw
 * starts a coroutine that writes the remaining time into tm_timer; the callback it passes hides
 * the button, and OnDisable stops the coroutine. The sign-icon flags are static and shared by
 * every button, so clearing one on click hides the sign for every button of that type. onClick
 * opens the purchase dialog that matches the type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BankMenuBtnUI : MonoBehaviour {

    tk2dSlicedSprite ss_fon;
    tk2dSlicedSprite ss_icon;

    tk2dTextMesh tm_timer;

    SignIconUI sign_icon;

    Coroutine coroutine_update_time;

    Func<TimeSpan> func_hot_offers;

    // first init
    static Dictionary<BankMenuType, bool> show_sign_icons = null;

    /// <summary>
    /// Set by draw and read by tryDrawTextDescr and onClick, so draw must run before either of
    /// them.
    /// </summary>
    BankMenuType bank_menu_type;

    void Awake() {

        sign_icon = GetComponentInChildren<SignIconUI>();

        ss_icon = GetComponent<tk2dSlicedSprite>();
        ss_fon = transform.Find("Fon").GetComponent<tk2dSlicedSprite>();

        tm_timer = transform.Find("Name").GetComponent<tk2dTextMesh>();

        // Reassigned on every Awake, which resets all five types to show the sign. The lookups in
        // draw and onClick need the type to be one of these five keys.
        show_sign_icons = new Dictionary<BankMenuType, bool> {
            { BankMenuType.LIMITED_OFFER, true },
            { BankMenuType.SUBSCRIPTION_HOT, true },
            { BankMenuType.DISPOSABLE_OFFER, true },
            { BankMenuType.HOT_OFFER_CHEAP, true },
            { BankMenuType.HOT_OFFER_EXPENSIVE, true }
        };
        
        GetComponent<tk2dUIItem>().OnClick += onClick;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    }

    public void draw(BankMenuType bank_menu_type) {

        gameObject.SetActive(true);

        // For the hot subscription, the flag is turned off once the player is subscribed. Once it
        // is false, nothing here turns it back on.
        if (bank_menu_type == BankMenuType.SUBSCRIPTION_HOT && show_sign_icons[bank_menu_type]) {
            show_sign_icons[bank_menu_type] = !GlobalCache.p_viewer.subscriptions.isHotSubscribed();
        }
        sign_icon.initSignIcon(show_sign_icons[bank_menu_type]);

        // Stored before tryDrawTextDescr runs, because that method reads the field rather than the
        // argument.
        this.bank_menu_type = bank_menu_type;
        switch (bank_menu_type) {
            case BankMenuType.SUBSCRIPTION_HOT:
                drawIcon_And_Fon("Bank088", Color.green);
                break;
            case BankMenuType.HOT_OFFER_CHEAP:
                drawIcon_And_Fon("Bank089", Color.white);
                break;
            case BankMenuType.HOT_OFFER_EXPENSIVE:
                drawIcon_And_Fon("Bank089", Color.blue);
                break;
            case BankMenuType.DISPOSABLE_OFFER:
                drawIcon_And_Fon("Bank085", Color.red);
                break;
            case BankMenuType.LIMITED_OFFER:
                drawIcon_And_Fon("Bank090", Color.red);
                break;
        }

        // Disposable offers and the hot subscription show a fixed word instead of a countdown, so
        // they stop here.
        if (tryDrawTextDescr()) return;

        // Only the limited offer and the two hot-offer types get past the return above. Each picks
        // the BankModel function that supplies its remaining time.
        switch (bank_menu_type) {
            case BankMenuType.HOT_OFFER_CHEAP:
                func_hot_offers = BankModel.timeToEndHotCheapOffers;
                break;
            case BankMenuType.SUBSCRIPTION_HOT:
            case BankMenuType.HOT_OFFER_EXPENSIVE:
            case BankMenuType.DISPOSABLE_OFFER:
                func_hot_offers = BankModel.timeToEndHotExpensiveOffers;
                break;
            case BankMenuType.LIMITED_OFFER:
                func_hot_offers = BankModel.timeToEndLimitedOffer;
                break;
        }

        // Stops any countdown left from an earlier draw, so that two coroutines never write
        // tm_timer at once. The callback deactivates the button, which in turn runs OnDisable.
        this.myStopCoroutine(ref coroutine_update_time);
        coroutine_update_time = StartCoroutine(OfferCommon.updateTimeToEnd(tm_timer, func_hot_offers, () => { gameObject.SetActive(false); }));
    }

    bool tryDrawTextDescr() {
        // Returns false for the timed types and leaves their text alone. Otherwise it shows the
        // bought word for an active hot subscription and the available word for everything else.
        if (bank_menu_type == BankMenuType.LIMITED_OFFER || bank_menu_type == BankMenuType.HOT_OFFER_CHEAP || bank_menu_type == BankMenuType.HOT_OFFER_EXPENSIVE) return false;

        if (bank_menu_type == BankMenuType.SUBSCRIPTION_HOT && GlobalCache.p_viewer.subscriptions.isHotSubscribed()) {
            tm_timer.text = BaseS.BOUGHT;
        } else {
            tm_timer.text = BaseS.AVAILABLE;
        }
        return true;
    }

    void drawIcon_And_Fon(string icon_texture_name, Color fon_color) {
        Managers.spriteHelper().setSpriteMainLit(ss_icon, icon_texture_name);
        ss_fon.color = fon_color;
    }

    void onClick() {
        // Taps are ignored while the main camera manager has them blocked.
        if (Managers.mainCameraManager().isBlockedTap) return;

        // убираем сигн иконку
        if (show_sign_icons[bank_menu_type]) {
            show_sign_icons[bank_menu_type] = false;
            sign_icon.initSignIcon(false);
        }

        switch (bank_menu_type) {
            case BankMenuType.SUBSCRIPTION_HOT:
                Subscriptions s = GlobalCache.p_viewer.subscriptions;
                // An active subscription opens the payment confirmation for its current
                // subscription id. Otherwise the offer dialog opens on the hot subscription tab.
                if (s.isHotSubscribed()) {
                    Managers.dlgManager().AddDlgConfirmPayments((ProductId)s.cur_hot_subscription_id);
                } else {
                    Managers.dlgManager().AddDlgBuyOffers(DlgBuyOffersBasic.BuyOffersTabs.SubscriptionHotOffers);
                }
                break;
            case BankMenuType.HOT_OFFER_CHEAP:
                Managers.dlgManager().AddDlgBuyOffers(DlgBuyOffersBasic.BuyOffersTabs.CheapHotOffers);
                break;
            case BankMenuType.HOT_OFFER_EXPENSIVE:
                Managers.dlgManager().AddDlgBuyOffers(DlgBuyOffersBasic.BuyOffersTabs.ExpensiveHotOffers);
                break;
            case BankMenuType.DISPOSABLE_OFFER:
                Managers.dlgManager().AddDlgBuyOffers(DlgBuyOffersBasic.BuyOffersTabs.DisposableOffers);
                break;
            case BankMenuType.LIMITED_OFFER:
                Managers.dlgManager().addDlgConfirmLimitedOffer(GlobalCache.p_viewer.offers.current_limited_offer_id);
                break;
        }
    }

    void OnDisable() {
        this.myStopCoroutine(ref coroutine_update_time);
    }

    void OnDestroy() {
        // Detaches from the static language event, so the event no longer calls into a destroyed
        // button.
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    void onChangeLanguage() {
        // Re-renders the status word in the new language. For the timed types, tryDrawTextDescr
        // returns without changing anything.
        tryDrawTextDescr();
    }
}
