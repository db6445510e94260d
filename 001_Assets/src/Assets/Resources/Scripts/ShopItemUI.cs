/*
 * Shows a shop item as an icon on a background tinted by its shop category, inside one of two
 * circle frames chosen by whether it is being collected. init is the entry point. It runs Awake
 * itself if Unity has not done so yet, so the sprite references are ready either way.
 */
using UnityEngine;

public class ShopItemUI : MonoBehaviour {
    protected tk2dUIItem ui_item;
    protected tk2dSlicedSprite ss_icon;
    protected tk2dSlicedSprite ss_fon;
    private   tk2dSlicedSprite ss_frame;
    /// <summary>
    /// Guards Awake so that the explicit call from init and Unity's own call do not fetch the
    /// components twice.
    /// </summary>
    protected bool was_awaked = false;
    /// <summary>
    /// Each hex string is parsed once into a static color shared by all instances, and setFon uses
    /// these colors to tint the background.
    /// </summary>
    private static Color attack_color = CommonFuncsView.hexToColor("990000FF");
    private static Color defence_color = CommonFuncsView.hexToColor("6E6200FF");
    private static Color health_color = CommonFuncsView.hexToColor("0057E6FF");
    private static Color mag_defence_color = CommonFuncsView.hexToColor("008316FF");
    private static Color mana_color = CommonFuncsView.hexToColor("66006CFF");
    private static Color premium_color = CommonFuncsView.hexToColor("FF6400FF");

    protected virtual void Awake() {
        if (was_awaked)
            return;
        ui_item = GetComponent<tk2dUIItem>();
        // Looked up only when unset, so a value that was already assigned is kept.
        if (ss_icon == null)
            ss_icon = GetComponent<tk2dSlicedSprite>();
        // Requires a child named "Fon" with a sliced sprite, and a "Frame" child under it with its
        // own sliced sprite.
        ss_fon = transform.Find("Fon").GetComponent<tk2dSlicedSprite>();
        ss_frame = transform.Find("Fon/Frame").GetComponent<tk2dSlicedSprite>();
        was_awaked = true;
    }

    public virtual void init(ShopItemId shop_item_id,
        ShopIdx shop_idx, 
        bool is_collecting) {

        if(!was_awaked) 
            Awake();

        Managers.spriteHelper().setSpriteThing(ss_icon, shop_item_id);
        setFon(shop_idx);
        setFrameType(is_collecting);
    }

    private void setFon(ShopIdx shop_idx) {
        Color color = Color.white;
        switch (shop_idx) {
            case ShopIdx.SHOP_ATTACK:
                color = attack_color;
                break;
            case ShopIdx.SHOP_DEFENCE:
                color = defence_color;
                break;
            case ShopIdx.SHOP_DEV:
                color = Color.black;
                break;
            case ShopIdx.SHOP_HEALTH:
                color = health_color;
                break;
            case ShopIdx.SHOP_MAG_DEFENCE:
                color = mag_defence_color;
                break;
            case ShopIdx.SHOP_MANA:
                color = mana_color;
                break;
            case ShopIdx.SHOP_PREMIUM:
                color = premium_color;
                break;
            // Categories without their own color, such as SHOP_ALL, fall back to white, while
            // SHOP_DEV uses black.
            default:
                color = Color.white;
                break;
        }
        ss_fon.color = color;
    }

    protected void setFrameType(bool is_collecting) {
        Managers.spriteHelper().setSpriteMainLit( ss_frame, is_collecting ? "Circle_02" : "Circle_01" );
    }
}
