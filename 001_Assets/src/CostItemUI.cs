/*
 * Renders one price entry: Awake caches the cost text and currency icon children, and init fills
 * them from a typed price.
 */
using UnityEngine;

public class CostItemUI : MonoBehaviour
{
    private tk2dTextMesh cost_text;

    private tk2dSlicedSprite spr_money;

    private void Awake()
    {
        cost_text = base.transform.Find("CostText").GetComponent<tk2dTextMesh>();
        spr_money = base.transform.Find("CostIcon").GetComponent<tk2dSlicedSprite>();
    }

    public void init(MoneyTypedPrice typedPrice)
    {
        Managers.spriteHelper().setSpriteMainLit(spr_money, (typedPrice.money_type == MoneyType.CRYSTAL) ? "icon_crystal" : "icon_gold");
        bool hasMoney = GlobalCache.p_viewer.hasMoney(typedPrice);
        cost_text.text = typedPrice.cost.ToString();
        // Gradient index 1 is used when the viewer has enough money to pay, and 7 when they do
        // not.
        cost_text.textureGradient = ((!hasMoney) ? 7 : 1);
    }
}
