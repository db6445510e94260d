using UnityEngine;

/// <summary>
/// Shows a price amount with a gold or crystal icon and tints the background sprite green when the
/// item can be bought and white when it cannot. Awake finds its parts by fixed child paths, and
/// setPrice may only be called after that.
/// </summary>
public class PriceInfoUI : MonoBehaviour
{
    private static readonly Color32 buy_color = new Color32(84,202,68,255);
    private static readonly Color32 not_buy_color = new Color32(255, 255, 255, 255);

    protected tk2dTextMesh tm_price;
    protected tk2dSlicedSprite ss_money;
    protected tk2dSlicedSprite ss_label;

    protected virtual void Awake()
    {
        // Transform.Find returns null for a missing path, so "TextPrice" and "TextPrice/MoneyGold"
        // must exist or these GetComponent calls throw.
        tm_price = transform.Find("TextPrice").GetComponent<tk2dTextMesh>();
        ss_money = transform.Find("TextPrice/MoneyGold").GetComponent<tk2dSlicedSprite>();
        ss_label = GetComponent<tk2dSlicedSprite>();
    }

    public virtual void setPrice(MoneyTypedPrice price_struct, bool can_buy)
    {
        setPrice(price_struct.cost, price_struct.money_type, can_buy);
    }

    public void setPrice(int price, MoneyType money_type, bool can_buy)
    {
        tm_price.text = string.Format("{0}", price);
        ss_money.gameObject.SetActive(true);
        // Any money type other than MONEY_GOLD gets the crystal icon.
        Managers.spriteHelper().setSpriteMainLit(ss_money, money_type == MoneyType.MONEY_GOLD ? UIConst.SPR_ICON_GOLD : UIConst.SPR_ICON_CRYSTAL);
        // buy_color is 84, 202, 68, a green; not_buy_color is plain white.
        ss_label.color = can_buy ? buy_color : not_buy_color;
    }
}
