/*
 * Fills the summary panel for a bank product: product avatars or a hero avatar, the crystal total,
 * up to four icon-and-text rows, and a hero-or-souls block. init resets the reused rows, then
 * dispatches on the product type to a method that reads amounts from BankModel, fills the rows and
 * applies one of two vertical layouts. from_payment_confirm chooses between the viewer's current
 * VIP values and Vip's stored previous ones, and also chooses the avatar background color.
 * is_bought only blanks the VIP points line.
 */
using UnityEngine;
using System;

public class BankSuggestionsUI : MonoBehaviour {

    tk2dSlicedSprite ss_avas_fon;
    tk2dSlicedSprite[] ss_avas;

    tk2dTextMesh tm_all_crystals;

    HeroAndSouls hero_soul;

    ImgAndTextUI[] img_texts;

    AvaContentBase hero_ava;
    GameObject product_ava_cont;

    TicketAvaCountUI ticket_ava;

    bool is_bought;
    /// <summary>
    /// When true, VIP values come from the viewer's current state; when false, from the stored
    /// previous values. Each init call overwrites it.
    /// </summary>
    bool from_payment_confirm = true;

    void Awake() {
        ss_avas_fon = transform.Find("AvaCont").GetComponent<tk2dSlicedSprite>();
        ss_avas = new tk2dSlicedSprite[]{ transform.Find("AvaCont/Ava1").GetComponent<tk2dSlicedSprite>(), transform.Find("AvaCont/Ava2").GetComponent<tk2dSlicedSprite>(), transform.Find("AvaCont/Ava3").GetComponent<tk2dSlicedSprite>(), transform.Find("AvaCont/Ava4").GetComponent<tk2dSlicedSprite>() };

        // Found even while inactive, because init hides it for every product except subscriptions.
        ticket_ava = GetComponentInChildren<TicketAvaCountUI>(true);

        product_ava_cont = CommonFuncsView.getChildrenByName(gameObject, "AvaCont").gameObject;
        tm_all_crystals = transform.Find("AllCrystals").GetComponent<tk2dTextMesh>();
        hero_soul = GetComponentInChildren<HeroAndSouls>();

        // Collects only children that are active at this point, in hierarchy order. Rows are
        // addressed by index 0 to 3, so four must be found.
        img_texts = GetComponentsInChildren<ImgAndTextUI>(); // не включая картинку soul/hero
        hero_ava = GetComponentInChildren<AvaContentBase>(true);
        hero_ava.init(false, false);
    }

    public void init(ProductId product_id, bool from_payment_confirm = true, bool is_bought = false) {
        // Both flags are stored first, because the per-type methods and drawAvaFon read them.
        this.from_payment_confirm = from_payment_confirm;
        this.is_bought = is_bought;

        Array.ForEach(ss_avas, ava => Managers.spriteHelper().setSpriteMainLit(ava, OfferCommon.getSpriteName(product_id)));

        OfferCommon.showAvas(product_id, ss_avas[0].gameObject, ss_avas[1].gameObject, ss_avas[2].gameObject, ss_avas[3].gameObject);

        ProductType pt = BankModel.productType(product_id);
        // The hero-or-souls block is shown only when the product type gives a hero or souls.
        hero_soul.gameObject.SetActive(BankModel.isGiveHeroOrSouls(pt));
        updateHeroAva(product_id);

        // Undoes what an earlier init may have left on this reused panel: only subscriptions show
        // the ticket, and the VIP branch of basic offers hides row 2. Row 3's visibility is set by
        // the layout methods.
        ticket_ava.gameObject.SetActive(false);
        img_texts[1].gameObject.SetActive(true);
        img_texts[2].gameObject.SetActive(true);

        switch (pt) {
            case ProductType.BASIC_OFFER:
                initOffersBasic(product_id);
                break;
            case ProductType.BASIC_DISPOSABLE_OFFER:
                initOffersBasicDisposable(product_id);
                break;
            case ProductType.HOT_CHEAP_OFFER:
            case ProductType.HOT_EXPENSIVE_OFFER:
                initOffersHot(product_id);
                break;
            case ProductType.DISPOSABLE_OFFER:
                initOffersDisposable(product_id);
                break;
            case ProductType.SUBSCRIPTION_HOT:
            case ProductType.SUBSCRIPTION:
                initSubscription(product_id);
                break;
        }
    }

    void updateHeroAva(ProductId product_id) {
        BarrackItemId bid = BankModel.barrackItemIdByProductId(product_id);

        // NO_HERO_ID means the product gives no hero; in that case the product avatars are shown
        // instead of the hero avatar.
        bool hero_ava_active = bid != BarrackItemId.NO_HERO_ID;

        product_ava_cont.gameObject.SetActive(!hero_ava_active);
        hero_ava.gameObject.SetActive(hero_ava_active);

        if (hero_ava_active) {
            hero_ava.updateStarsLevelAva(bid, 0, 0);
        }
    }

    void initOffersBasic(ProductId product_id) {
        BasicOfferId bd = (BasicOfferId)product_id;
        // Outside a payment confirmation, the stored previous VIP level is used instead of the
        // current one.
        byte current_vip_level = from_payment_confirm ? GlobalCache.p_viewer.vip_info.vip_level : Vip.prevVipLevel;

        int need_cry = BankModel.crystalsByBasicOffer(bd);
        int all_crystals = BankModel.allCrystalsByBasicOffer(bd, current_vip_level);
        int vip_bonus_cry = BankModel.vipBonus(need_cry, current_vip_level);
        int usd = BankModel.usdForBasicOffer(bd);
        int vip_points = BankModel.vipPoints(usd);

        // Three rows: row 0 shows the base crystals. With a VIP level, row 1 shows the VIP bonus
        // and row 2 the VIP points. At VIP level 0, the points move up into row 1 and row 2 is
        // hidden.
        showBasic_And_Subscription(false);
        tm_all_crystals.text = string.Format("{0}", all_crystals);

        img_texts[0].setImgAndText("icon_crystal", need_cry.ToString());
        if (current_vip_level != 0) {
            img_texts[1].vipBonusString(vip_bonus_cry, current_vip_level);
            img_texts[2].gameObject.SetActive(true);
            img_texts[2].vipPointsString(vip_points, from_payment_confirm, is_bought);
        } else {
            img_texts[2].gameObject.SetActive(false);
            img_texts[1].vipPointsString(vip_points, from_payment_confirm, is_bought);
        }

        drawAvaFon(false, product_id);
    }

    void initOffersBasicDisposable(ProductId product_id) {
        BasicDisposableOfferId bd = (BasicDisposableOfferId)product_id;
        byte current_vip_level = from_payment_confirm ? GlobalCache.p_viewer.vip_info.vip_level : Vip.prevVipLevel;

        int need_cry = BankModel.crystalsByBasicDisposable(bd);
        int cry_bonus = BankModel.crystalBonusByBasicDisposable(bd);
        int all_crystals = BankModel.allCrystalsByBasicDisposable(bd, current_vip_level);
        int vip_bonus_cry = BankModel.vipBonus(need_cry, current_vip_level);
        int usd = BankModel.usdForBasicDisposable(bd);
        int vip_points = BankModel.vipPoints(usd);

        // Four rows: base crystals, bonus crystals, then the same VIP shift as basic offers,
        // applied to rows 2 and 3.
        showBasic_And_Subscription(true);
        tm_all_crystals.text = string.Format("{0}", all_crystals);


        img_texts[0].setImgAndText("icon_crystal", need_cry.ToString());
        img_texts[1].setImgAndText("icon_crystal", string.Format(DialogsS.DLG_BUY_CRYSTAL_CONFIRM_BONUS_CRYSTALS, cry_bonus));
        if (current_vip_level != 0) {
            img_texts[2].vipBonusString(vip_bonus_cry, current_vip_level);
            img_texts[3].gameObject.SetActive(true);
            img_texts[3].vipPointsString(vip_points, from_payment_confirm, is_bought);
        } else {
            img_texts[3].gameObject.SetActive(false);
            img_texts[2].vipPointsString(vip_points, from_payment_confirm, is_bought);
        }

        drawAvaFon(false, product_id);
    }

    void initOffersHot(ProductId product_id) {
        HotOfferId offer_id = (HotOfferId)product_id;

        int need_cry = BankModel.crystalsByHotOffer(offer_id);
        int usd = BankModel.usdForHotOffer(offer_id);
        int stones_count = BankModel.stonesCountByHotOffer(offer_id);
        int vip_points = BankModel.vipPoints(usd);

        showHot_And_Disposible(false);
        // Hot offers add no VIP bonus, so the total is just the offer's own crystals.
        tm_all_crystals.text = string.Format("{0}", need_cry);


        img_texts[0].setImgAndText("icon_crystal", need_cry.ToString());
        img_texts[1].setImgAndText("Inv103", string.Format(DialogsS.DLG_BUY_CRYSTAL_CONFIRM_STONES, stones_count));
        img_texts[2].vipPointsString(vip_points, from_payment_confirm, is_bought);

        byte souls_count = BankModel.soulsCountByHotOffer(offer_id);
        // Souls take precedence, and a hero is shown only when the offer gives no souls. If the
        // offer gives neither, the block keeps whatever avatar it showed before.
        if (souls_count > 0) {
            hero_soul.setSoulsAva(BankModel.soulIdByHotOffer(offer_id), souls_count);
        } else {
            BarrackItemId b_id = BankModel.barrackItemIdByHotOffer(offer_id); // Будет 0, если по данному предложению не даётся героя
            if (b_id != BarrackItemId.NO_HERO_ID) {
                hero_soul.setHeroAva(b_id);
            }
        }

        // The bought color appears only on payment confirmations for a hot offer that has already
        // been bought.
        drawAvaFon(GlobalCache.p_viewer.offers.isHotOfferBought(offer_id), product_id);
    }

    void initOffersDisposable(ProductId product_id) {
        DisposableOfferId bd = (DisposableOfferId)product_id;

        int need_cry = BankModel.crystalsByDisposableOffer(bd);
        int usd = BankModel.usdForDisposableOffer(bd);
        int gold = BankModel.goldByDisposableOffer(bd);
        int stones_count = BankModel.stonesCountByDisposableOffer(bd);
        int vip_points = BankModel.vipPoints(usd);

        // Four rows: crystals, gold, stones and VIP points. The layout puts the hero block above
        // the VIP row.
        showHot_And_Disposible(true);
        tm_all_crystals.text = string.Format("{0}", need_cry);

        img_texts[0].setImgAndText("icon_crystal", need_cry.ToString());
        img_texts[1].setImgAndText("icon_gold", gold.ToString());
        img_texts[2].setImgAndText("Inv103", string.Format(DialogsS.DLG_BUY_CRYSTAL_CONFIRM_STONES, stones_count));
        img_texts[3].vipPointsString(vip_points, from_payment_confirm, is_bought);

        BarrackItemId b_id = BankModel.barrackItemIdByDisposableOffer(bd); // т.к. всегда даётся только 1 герой
        hero_soul.setHeroAva(b_id);

        drawAvaFon(GlobalCache.p_viewer.offers.isDisposableBought(bd), product_id);
    }

    void initSubscription(ProductId product_id) {
        SubscriptionId ss = (SubscriptionId)product_id;

        int all_crystals = BankModel.allCrystalsBySubscription(ss);
        int day_cry = BankModel.crystalsPerDayBySubscription(ss);
        int first_day_cry = BankModel.crystalsFirstDayBySubscription(ss);
        int range = BankModel.subscriptionRange(ss);
        int usd = BankModel.usdForSubscription(ss);
        int vip_points = BankModel.vipPoints(usd);


        // Reuses the four-row disposable layout, so the hero-or-souls slot falls between the
        // first-day row and the VIP row. The ticket avatar is shown only on this path.
        showHot_And_Disposible(true);

        ticket_ava.gameObject.SetActive(true);
        ticket_ava.setBankTickets(ss);
        tm_all_crystals.text = string.Format("{0}", all_crystals);

        img_texts[0].setImgAndText("icon_crystal", string.Format(DialogsS.DLG_BUY_SUBSCRIPTION_CONFIRM_PERDAY_CRYSTALS, day_cry));
        // The range row is text only, so its icon is hidden.
        img_texts[1].setText(string.Format(DialogsS.DLG_BUY_SUBSCRIPTION_CONFIRM_RANGE, range));
        img_texts[2].setImgAndText("icon_crystal", string.Format(DialogsS.DLG_BUY_SUBSCRIPTION_FIRST_DAY, first_day_cry));
        img_texts[3].vipPointsString(vip_points, from_payment_confirm, is_bought);

        bool is_subscribed = BankModel.isSubscriptied(ss);

        drawAvaFon(is_subscribed, product_id);
    }

    void drawAvaFon(bool is_bought, ProductId product_id) {
        // Outside a payment confirmation, one fixed color is used whatever the bought state. The
        // parameter hides the field of the same name.
        if (from_payment_confirm) {
            ss_avas_fon.color = is_bought ? OfferCommon.boughtColor() : OfferCommon.getSpriteColor(product_id, false);
        } else {
            ss_avas_fon.color = OfferCommon.nonPaymentConfirmColor();
        }
    }

    void showBasic_And_Subscription(bool is_big) {
        img_texts[3].gameObject.SetActive(is_big);
        // Rows start at y 90 and step by -60, giving 90, 30 and -30, plus -90 for the fourth row
        // when is_big.
        int start_y = 90, step = -60;

        for (int idx = 0, i_c = is_big ? 4 : 3; idx < i_c; idx++) {
            Vector3 pos = img_texts[idx].transform.localPosition;
            pos.y = start_y + step * idx;
            img_texts[idx].transform.localPosition = pos;
        }
    }

    void showHot_And_Disposible(bool is_big) {
        img_texts[3].gameObject.SetActive(is_big);
        // Example: the big layout puts rows 0 to 2 at 100, 50 and 0, the block at -50 and row 3 at
        // -100. The small layout puts rows at 90 and 30, the block at -30 and row 2 at -90.
        int start_y = is_big ? 100 : 90; // 100 - disposible, 90 - hot offer
        int step = is_big ? -50 : -60; // -50 - disposible, -60 - hot offer

        int i_count = is_big ? 4 : 3; 
        int sacr_op_idx = is_big ? 3 : 2; // в дисп сперва идут крыст, голда, stones

        for (int idx = 0; idx < i_count; idx++) {
            Vector3 pos = img_texts[idx].transform.localPosition;
            pos.y = start_y + step * idx;

            // The hero-or-souls block takes this row's slot and the row moves one step lower. This
            // is always the last row placed, so no other row shifts.
            if (idx == sacr_op_idx) {
                hero_soul.transform.localPosition = pos;
                pos.y = start_y + step * (idx + 1);
            }

            img_texts[idx].transform.localPosition = pos;
        }
    }
}
