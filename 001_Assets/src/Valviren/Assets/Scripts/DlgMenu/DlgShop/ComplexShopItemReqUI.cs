using UnityEngine;

// One item of a craft recipe: its picture with the level needed, and the count needed, green when the hero has them.
public class ComplexShopItemReqUI : MonoBehaviour
{
    private UserItemUI user_item_ui;
    private tk2dTextMesh tm_count;

    private void Awake()
    {
        user_item_ui = GetComponentInChildren<UserItemUI>(true);
        tm_count = transform.Find("CountText").GetComponent<tk2dTextMesh>();
    }

    // False (and hidden) when the recipe has no item in this place.
    public bool init(ComplexShopItemReq complex_shop_item_req, UnitHero unit_hero)
    {
        if (!complex_shop_item_req.isValid)
        {
            gameObject.SetActive(false);
            return false;
        }

        gameObject.SetActive(true);

        ShopItem req_shop_item = GlobalCache.getShopItem(complex_shop_item_req.req_shopitem_id);
        user_item_ui.init(req_shop_item.shop_item_id, req_shop_item.shop_idx, req_shop_item.isCollecting, complex_shop_item_req.req_shopitem_level);

        tm_count.text = string.Format("x{0}", complex_shop_item_req.req_shopitem_count);
        tm_count.textureGradient = (int)(InventoryModel.hasReqItems(complex_shop_item_req, unit_hero) ? TextGradient.GREEN : TextGradient.RED);

        return true;
    }
}
