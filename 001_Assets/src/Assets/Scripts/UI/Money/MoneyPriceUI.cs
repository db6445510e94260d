/*
 * Shows a price as text with a gold or crystal icon set just after it, tinting the text through
 * textureGradient: 1 for free, 3 for affordable, 7 for not affordable. Each init method writes the
 * text and then calls draw, which swaps the icon sprite and moves it using the text's estimated
 * width for that string. Awake must have run so both child components are found before any init
 * call.
 */
using UnityEngine;

public class MoneyPriceUI : MonoBehaviour
{
    const int TG_PRICE_FREE = 1;
    const int TG_PRICE_ENOUGHT = 3;
    const int TG_PRICE_NO = 7;

    tk2dTextMesh tm_price;
    tk2dSlicedSprite ss_icon;

    void Awake()
    {
        tm_price = GetComponentInChildren<tk2dTextMesh>();
        ss_icon = GetComponentInChildren<tk2dSlicedSprite>();
    }

    /// <summary>
    /// Free prices always use gradient 1 regardless of the player's money.
    /// </summary>
    public void initFree(string str_price, bool is_gold)
    {
        tm_price.text = str_price;
        tm_price.textureGradient = TG_PRICE_FREE;
        draw(str_price, is_gold ? UIConst.SPR_ICON_GOLD : UIConst.SPR_ICON_CRYSTAL);
    }

    public void initGold(int price, bool is_enough)
    {
        var sp = price.ToString();
        tm_price.text = sp;
        draw(sp, UIConst.SPR_ICON_GOLD, is_enough);
    }

    public void initCrystal(int price, bool is_enough)
    {
        var sp = price.ToString();
        tm_price.text = sp;
        draw(sp, UIConst.SPR_ICON_CRYSTAL, is_enough);
    }

    /// <summary>
    /// Unlike the other overloads, the gradient goes to textWith2Colors together with price instead
    /// of through checkEnough.
    /// </summary>
    public void initCrystal(string str_price, int price, bool is_enough)
    {
        tk2dTextMeshExpands.textWith2Colors(tm_price, str_price, (TextGradient)(is_enough ? TG_PRICE_ENOUGHT : TG_PRICE_NO), price);
        draw(str_price, UIConst.SPR_ICON_CRYSTAL);
    }

    public void initCrystal(int price)
    {
        // Affordability comes from GlobalCache.p_viewer.hasCrystalMoney(price, false).
        initCrystal(price, GlobalCache.p_viewer.hasCrystalMoney(price, false));
    }

    public void checkEnough(bool is_enough)
    {
        tm_price.textureGradient = is_enough ? TG_PRICE_ENOUGHT : TG_PRICE_NO;
    }

    void draw(string str_price, string spr_name, bool is_enough)
    {
        checkEnough(is_enough);
        draw(str_price, spr_name);
    }

   void draw(string str_price, string spr_name)
    {
        Managers.spriteHelper().setSpriteMainLit(ss_icon, spr_name);
        var sz = tm_price.GetEstimatedMeshBoundsForString(str_price);
        // The icon x is the text x plus half the estimated width: text at x 10 measuring 40 wide
        // puts the icon at 30; y is left unchanged.
        ss_icon.transform.localPosition = new Vector2(tm_price.transform.localPosition.x + sz.size.x / 2, ss_icon.transform.localPosition.y);
    }
}
