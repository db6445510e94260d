/*
 * A row with an optional icon and a text line, used in offer details. Besides icon-and-text and
 * text-only modes, it builds the VIP points line and the VIP bonus line. The img and text children
 * are looked up on first use.
 */
using UnityEngine;

public class ImgAndTextUI : MonoBehaviour {

    tk2dSlicedSprite _img;
    public tk2dSlicedSprite img {
        get {
            if (_img == null) {
                _img = transform.Find("Img").GetComponent<tk2dSlicedSprite>();
            }
            return _img;
        }
    }

    tk2dTextMesh _text;
    public tk2dTextMesh text {
        get {
            if (_text == null) {
                _text = GetComponentInChildren<tk2dTextMesh>();
            }
            return _text;
        }
    }

    public void setImgAndText(string sprite_name, string text_value) {
        img.gameObject.SetActive(true);
        Managers.spriteHelper().setSpriteMainLit(img, sprite_name);
        text.text = text_value;
    }

    public void setText(string text_value) {

        img.gameObject.SetActive(false);
        text.text = text_value;
    }

    public void vipPointsString(int vip_points, bool from_payment_confirm, bool is_bought) {
        img.gameObject.SetActive(false);

        // Products that are already bought show no VIP points line.
        if (is_bought) {
            text.text = string.Empty;
            return;
        }

        Vip vip_info = GlobalCache.p_viewer.vip_info;
        byte vip_level = 0;
        byte cur_vip_level = 0;

        // Compares the VIP level the new points would reach with the starting level. The starting
        // values come from the viewer's current state for payment confirmations and from Vip's
        // stored previous values otherwise.
        if (from_payment_confirm) {
            vip_level = VipModel.nextLevelWithPoints(vip_points, vip_info.vip_points, vip_info.vip_level);
            cur_vip_level = vip_info.vip_level;
        } else {
            vip_level = VipModel.nextLevelWithPoints(vip_points, Vip.prevVipPoints, Vip.prevVipLevel);
            cur_vip_level = Vip.prevVipLevel;
        }

        // If the level does not change, the points are shown; otherwise the new level is
        // announced, with different wording for payment confirmations and for other views.
        if (vip_level == cur_vip_level) {
            tk2dTextMeshExpands.textWith2Colors(text, DialogsS.DLG_BUY_CRYSTAL_CONFIRM_VIP_POINTS, vip_points, TextGradient.YELLOW, "VIP");
        } else {
            if (from_payment_confirm) {
                tk2dTextMeshExpands.textWith2Colors(text, DialogsS.DLG_BUY_CRYSTAL_CONFIRM_NEW_VIP, TextGradient.YELLOW, CommonUIFuncs.vipLevel(vip_level));
            } else {
                tk2dTextMeshExpands.textWith2Colors(text, DialogsS.DLG_BUY_CRYSTAL_CONFIRM_HAVE_NEW_VIP, TextGradient.YELLOW, CommonUIFuncs.vipLevel(vip_level));
            }
        }
    }

    public void vipBonusString(int vip_crystals, byte vip_level) {
        img.gameObject.SetActive(true);
        Managers.spriteHelper().setSpriteMainLit(img, "icon_crystal");
        // Example: 50 bonus crystals produce "+50 (" followed by the level text and ")".
        tk2dTextMeshExpands.textWith2Colors(text, "+{0} ({1})", vip_crystals, TextGradient.YELLOW, CommonUIFuncs.vipLevel(vip_level));
    }
}
