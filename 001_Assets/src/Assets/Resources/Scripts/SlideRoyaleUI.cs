/*
 * Drives a horizontal category slider split into equal parts, one part per SlideSeparatorUI child,
 * where the selected sector spans two parts. A click is converted to a sector index and forwarded
 * by SendMessage to a configured target. setSeparator then tweens the shadow, separators and
 * avatars to that sector and plays a sound. The field sector_idx keeps the current sector so that
 * later clicks can be mapped against the widened slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideRoyaleUI : MonoBehaviour {
    public GameObject send_message_target;
    public string send_message;
    private MoveShadowUI move_shadow;
    private tk2dSlicedSprite sprite;
    private tk2dUIItem ui_item;
    private int max_sector_idx;
    private List<SlideSeparatorUI> separators = new List<SlideSeparatorUI>();
    private List<ShopAvaUI> avas = new List<ShopAvaUI>();
    private float part_pixels = 0;
    private int sector_idx = 0;

    void Awake() {
        sprite = GetComponent<tk2dSlicedSprite>();
        ui_item = GetComponent<tk2dUIItem>();
        move_shadow = GetComponentInChildren<MoveShadowUI>(true);
        GetComponentsInChildren<SlideSeparatorUI>(true, separators);
        GetComponentsInChildren<ShopAvaUI>(true, avas);

        int slide_width = (int)sprite.dimensions.x - 5; // к концам слайда есть закругление, про него не сказали - поэтому - укр.
        // Each part gets an equal share of the width, e.g. 8 separators and 805 px give 100 px
        // each. Because the selected sector covers two parts, there is one sector fewer than
        // parts, so the last index is Count - 2.
        part_pixels = (float)slide_width / separators.Count;
        max_sector_idx = separators.Count - 2;

        for (int i = 0; i < separators.Count; i++) {
            separators[i].slide_idx = i;
            separators[i].part_size = part_pixels;
        }

        // Assumes at least seven ShopAvaUI children, mapped in child order to this fixed list of
        // shop categories.
        avas[0].init(part_pixels, 0, ShopIdx.SHOP_ALL);
        avas[1].init(part_pixels, 1, ShopIdx.SHOP_ATTACK);
        avas[2].init(part_pixels, 2, ShopIdx.SHOP_HEALTH);
        avas[3].init(part_pixels, 3, ShopIdx.SHOP_DEFENCE);
        avas[4].init(part_pixels, 4, ShopIdx.SHOP_MANA);
        avas[5].init(part_pixels, 5, ShopIdx.SHOP_MAG_DEFENCE);
        avas[6].init(part_pixels, 6, ShopIdx.SHOP_PREMIUM);

        move_shadow.part_size = part_pixels;
        // The initial selection of sector 0 runs through TweenUI.waitAndDo with zero delay rather
        // than directly in Awake.
        StartCoroutine(TweenUI.waitAndDo(0, () => setSeparator(0, 0.2f)));
    }

    public void onDown() {
        Vector2 mousePosition = ui_item.Touch.position;
        Camera uiCam = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);
        Vector3 inputPos = uiCam.ScreenToWorldPoint(new Vector3(mousePosition.x, mousePosition.y));
        int res_x = (int)(inputPos.x - gameObject.transform.position.x); // сдвиг мышка-начало_слайда

        int sector_idx = (int)((float)res_x / part_pixels);

        // The part under the click and the part right after it both belong to the current sector,
        // and parts further right are shifted by the widened slot. With 100 px parts and sector 2
        // selected, a click at 350 gives part 3, which stays sector 2, and a click at 550 gives
        // part 5, which becomes sector 4.
        if( sector_idx == this.sector_idx ||   // магия
            sector_idx == this.sector_idx + 1 ) { //магия
            sector_idx = this.sector_idx;
        } else if (sector_idx > this.sector_idx) { //магия
            sector_idx--;
        }

        if (sector_idx > max_sector_idx)
            sector_idx = max_sector_idx;

        doSendMessage(sector_idx);
    }

    public void setSeparator(int sector_idx = 1, float time = 0.2f) {
        this.sector_idx = sector_idx;
        move_shadow.setShadowPosition(sector_idx, time);
        foreach (var separ in separators)
            separ.setSeparatorPosition(sector_idx, time / 2);
        foreach (var ava in avas)
            ava.setAvaPosition(sector_idx, time / 2);
        Managers.audioManager().playUI(SoundUIId.DRAG_HERO);
    }

    public void animateShopAva(int idx) {
        // An index past the end of the list falls back to the first avatar.
        if (avas.Count <= idx)
            idx = 0;
        avas[idx].doAnim();
    }

    public void doSendMessage(int idx) {
        if (send_message_target != null && send_message != null)
            send_message_target.SendMessage(send_message, idx);
    }

    //=================================
    public void slideShopChestTo(int idx) {
        Managers.charEditPanel().animator.slideShopChestTo(idx);
    }

    public void slideTabChestTo(int idx) {
        setSeparator(idx, 0.2f);
    }

    //-----------------------------------
    public ShopAvaUI getAvaFromSlideIdx(byte slide_idx) {
        foreach (var ava in avas)
            if (ava.slideIdx == slide_idx)
                return ava;
        return null;
    }
}
