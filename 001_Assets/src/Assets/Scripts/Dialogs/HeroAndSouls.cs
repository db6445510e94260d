/*
 * Shows either a hero avatar or a soul avatar, with a colored caption naming the hero and, for
 * souls, their count. The child components are looked up on first use and cached.
 */
using UnityEngine;

public class HeroAndSouls : MonoBehaviour {

    SoulAvaUI _soul_ava_ui;
    HeroAvaLiteUI _hero_ava_lite_ui;
    tk2dTextMesh _text;

    /// <summary>
    /// GetComponentInChildren skips inactive children by default, so each lookup must first run
    /// while its child is still active.
    /// </summary>
    tk2dTextMesh text {
        get {
            if (_text == null) {
                _text = GetComponentInChildren<tk2dTextMesh>();
            }
            return _text;
        }
    }

    SoulAvaUI soulAvaUi {
        get {
            if (_soul_ava_ui == null) {
                _soul_ava_ui = GetComponentInChildren<SoulAvaUI>();
            }
            return _soul_ava_ui;
        }
    }

    HeroAvaLiteUI heroAvaLiteUI {
        get {
            if (_hero_ava_lite_ui == null) {
                _hero_ava_lite_ui = GetComponentInChildren<HeroAvaLiteUI>();
            }
            return _hero_ava_lite_ui;
        }
    }

    public void setHeroAva(BarrackItemId barrack_item_id) {
        heroAvaLiteUI.initAva(barrack_item_id);
        turnOnHeroOrSoul(true);

        tk2dTextMeshExpands.scaledTextWith2Colors(text, DialogsS.DLG_BUY_HOT_OFFERS_HEROES, TextGradient.LIME, HeroStrings.getHeroInfo(barrack_item_id).name);
    }

    public void setSoulsAva(BarrackItemId barrack_item_id, byte souls_count) {
        soulAvaUi.initAva(barrack_item_id);
        turnOnHeroOrSoul(false);

        tk2dTextMeshExpands.scaledTextWith3Colors(text, DialogsS.DLG_BUY_HOT_OFFERS_SOULS, TextGradient.WAX, souls_count, TextGradient.LIME, HeroStrings.getHeroInfo(barrack_item_id).name);
    }

    /// <summary>
    /// Exactly one avatar stays active. The getter for the avatar being hidden runs before
    /// SetActive, so it is cached while still active.
    /// </summary>
    void turnOnHeroOrSoul(bool is_hero) {
        heroAvaLiteUI.gameObject.SetActive(is_hero);
        soulAvaUi.gameObject.SetActive(!is_hero);
    }
}
