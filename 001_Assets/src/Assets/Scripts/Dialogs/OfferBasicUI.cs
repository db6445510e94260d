/*
 * Shows one basic or basic-disposable offer card: title, background color, sprite, the total
 * crystals at the viewer's current VIP level, and the dollar price. init stores the product and
 * draws the card. Each re-enable redraws it, so the total reflects the VIP level at that moment,
 * and a click opens the payment confirmation.
 */
using UnityEngine;

public class OfferBasicUI : MonoBehaviour {

    public tk2dTextMesh description_text;
    public tk2dTextMesh title_text;
    public tk2dTextMesh cost_text;
    public tk2dSlicedSprite common_fon;
    public tk2dSlicedSprite ava_sprite;

    ProductId product_id;

    public void init(ProductId product_id) {
        this.product_id = product_id;

        draw();
    }

    void OnEnable() {
        // A product id of 0 is the field's default before init, so nothing is drawn until init has
        // run.
        if (product_id != 0) {
            draw();
        }
    }

    void draw() {
        // Any product that BankModel does not report as basic disposable is cast to a basic offer
        // id.
        if (BankModel.isProductBasicDisposable(product_id)) {
            initBasicDisposable();
        } else {
            initBasic();
        }

        common_fon.color = OfferCommon.getSpriteColor(product_id, false);
        title_text.text = OfferCommon.productName(product_id);

        Managers.spriteHelper().setSpriteMainLit(ava_sprite, OfferCommon.getSpriteName(product_id));
    }

    void initBasicDisposable() {
        byte vip_level = GlobalCache.p_viewer.vip_info.vip_level;
        BasicDisposableOfferId bd = (BasicDisposableOfferId)product_id;

        int usd = BankModel.usdForBasicDisposable(bd);
        int all_crystals = BankModel.allCrystalsByBasicDisposable(bd, vip_level);

        description_text.text = string.Format("{0}", all_crystals);
        cost_text.text = CommonUIFuncs.getBankUsdFormat(usd);
    }

    void initBasic() {
        byte vip_level = GlobalCache.p_viewer.vip_info.vip_level;
        BasicOfferId b = (BasicOfferId)product_id;

        int usd = BankModel.usdForBasicOffer(b);
        int all_crystals = BankModel.allCrystalsByBasicOffer(b, vip_level);

        description_text.text = string.Format("{0}", all_crystals);
        cost_text.text = CommonUIFuncs.getBankUsdFormat(usd);
    }

    public void onClick() {
        Managers.dlgManager().AddDlgConfirmPayments(product_id);
    }
}
