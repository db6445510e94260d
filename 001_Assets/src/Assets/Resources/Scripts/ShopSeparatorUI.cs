/*
 * Keeps a separator label in the current language by listening for language changes while alive
 * and setting the text once in Awake.
 */
using UnityEngine; 

public class ShopSeparatorUI : MonoBehaviour {

    public bool is_inventory_separator = true;
    public ShopIdx shop_idx = ShopIdx.SHOP_ALL;
    public tk2dTextMesh text;

    void Awake() {
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnDestroy() {
        // Unsubscribing stops the static event from calling into a destroyed object.
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    void onChangeLanguage() {
        if (is_inventory_separator) {
            text.text = getSeparatorStr(shop_idx);
        } else {
            text.text = getBuySeparatorStr(shop_idx);
        }
    }

    private string getSeparatorStr(ShopIdx idx) {
        // The key is the prefix plus the enum's integer value, e.g. "CHEST_1" for value 1, looked
        // up by name in CharEditS.
        return CommonFuncsView.getStringByName(string.Format("CHEST_{0:0}", (int)idx), typeof(CharEditS));
    }

    private string getBuySeparatorStr(ShopIdx idx) {
        return CommonFuncsView.getStringByName(string.Format("BUY_{0:0}", (int)idx), typeof(CharEditS));
    }
}
