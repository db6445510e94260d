using UnityEngine;

/// <summary>
/// Reuses the price label for two views: a price, or a one-line info text tinted by whether
/// crafting is possible. setCntent switches which text object is active, so the MoneyTypedPrice
/// setPrice shows the price and setCraftInfo shows the info.
/// </summary>
public class PriceVipInfoLit : PriceInfoUI
{
    protected static readonly Color32 craft_color = new Color32(96,96,255,255);
    protected static readonly Color32 not_craft_color = new Color32(33,29,62,255);

    protected tk2dTextMesh tm_info;

    protected override void Awake()
    {
        base.Awake();
        tm_info = transform.Find("TextInfo").GetComponent<tk2dTextMesh>();
    }

    public override void setPrice(MoneyTypedPrice price_struct, bool can_buy)
    {
        setCntent();
        base.setPrice(price_struct, can_buy);
    }

    public void setCraftInfo(string str_info, bool can_craft)
    {
        setCntent(false);
        tk2dTextMeshExpands.scaledOneLineText(tm_info, str_info);
        // Sets the same background sprite the base class tints for buying, so whichever view was
        // set last decides the colour.
        ss_label.color = can_craft ? craft_color : not_craft_color;
    }

    private void setCntent(bool is_price = true)
    {
        tm_price.gameObject.SetActive(is_price);
        tm_info.gameObject.SetActive(!is_price);
    }
}
