/*
 * Tells apart scrolling the brigade reserve list from dragging a hero avatar out of it.
 * setActiveAva records the avatar and the press position. While an avatar is active, Update checks
 * the gesture each frame during the press and calls onUp on release. The first movement beyond
 * SHIFT_D decides the gesture for the rest of the press. A drag disables the scroll area and hands
 * the unit to the brigade controller, and onUp turns a short press into a click and resets the
 * state. The highlight methods show the frame at half or full opacity.
 */
using UnityEngine;

public class BrigadePanelScrollRectUI : MonoBehaviour {

tk2dUIScrollableArea scroll_script;

[HideInInspector]
static public float SHIFT_D = 0;

Color high_light_color = Color.white;
Color high_light_color_alpha = Color.white;

GameObject high_light_go;
tk2dSlicedSprite high_light_sprite;

CharAvaUI active_ava;

Vector3 down_pos = Vector3.zero;

/// <summary>
/// Tells whether the frame currently shows the full-opacity highlight.
/// </summary>
public bool             was_high_lighted_bright = false;
bool                    was_move = false;
bool                    was_scroll = false;

public void Awake() {
    scroll_script = GetComponent<tk2dUIScrollableArea>();
    high_light_go = scroll_script.transform.Find("Background/HighLightBright").gameObject;
    high_light_sprite = high_light_go.GetComponent<tk2dSlicedSprite>();
    Color def_color = high_light_sprite.color;
    // The same sprite colour is kept at two opacities: 0.5 for the normal highlight and 1 for the
    // bright one.
    high_light_color = new Color(def_color.r, def_color.g, def_color.b, 0.5f);
    high_light_color_alpha = new Color(def_color.r, def_color.g, def_color.b, 1f);

    // Scales the threshold with screen density and keeps at least 8. For example, 320 dpi gives
    // 32, and a dpi of 0 gives 8.
    SHIFT_D = Mathf.Max(8, Screen.dpi / 10);
    Dbg.log("SHIFT_D " + SHIFT_D, true);

    scroll_script.minMaxOverSlide = new Vector2(-10, 10);
}

    public void Update() {
        if (active_ava != null) {
            if (MyInput.isDown()) checkState();
            else
                onUp();
        }
    }

    void checkState () {
        // Once scroll or move is decided, nothing is re-checked until release.
        if (was_scroll || was_move) return;

        Vector3 current_position = MyInput.getPosition();
        float d_x = Vector3.Distance(current_position, down_pos);

        if (Mathf.Abs(d_x) > SHIFT_D) {

            float d_x_x = Mathf.Abs(current_position.x - down_pos.x);
            float d_y_y = Mathf.Abs(current_position.y - down_pos.y);
            // The horizontal-to-vertical ratio chooses the gesture. Moving 10 across and 40 down
            // gives 0.25, a scroll. Moving 40 across and 10 down gives 4, a drag. With no vertical
            // movement the ratio is infinite, so it counts as a drag.
            float ratio = d_x_x / d_y_y;
            if (ratio < 0.6f) {
                was_scroll = true;
                if (active_ava != null) active_ava.highLight(false);
            }
            else if (active_ava != null) {
                was_move = true;
                // The scroll area is turned off so the list does not move while the hero is
                // dragged; onUp turns it back on.
                scroll_script.enabled = false;
                active_ava.highLight(false);
                active_ava.setAvaColor(false);
                Managers.brigadeController().initHeroFromZapas(active_ava.unit);
            }
        }
    }

    #region HIGH LIGHT FRAME
    public void highLight() {
        setFrameHighlighted(high_light_color);
        was_high_lighted_bright = false;
    }

    public void highLightBright() {
        setFrameHighlighted(high_light_color_alpha);
        was_high_lighted_bright = true;
    }

    public void resetHighLight() {
        high_light_go.SetActive(false);
        was_high_lighted_bright = false;
    }

    private void setFrameHighlighted(Color color) {
        high_light_go.SetActive(true);
        high_light_sprite.color = color;
    }
    #endregion

    public void onUp() {

        if (!was_scroll  && active_ava != null) {
            // A release counts as a click when there was no scroll, and either there was no
            // movement or the dragged unit has no owner and is not over the reserve.
            if (!was_move || (!active_ava.unit.hasOwner && !active_ava.isAboveZapas)) {
                active_ava.clickMade();
                // The touch is reset after a click.
                MyInput.resetTouch();
            } 
        }

        if (was_move && active_ava != null) active_ava.setAvaColor(true);

        scroll_script.enabled = true;
        active_ava            = null;
        was_move              = false;
        was_scroll            = false;
    }

    public void setActiveAva(CharAvaUI ava) {

        // Avatars dragged out of the brigade are not tracked here.
        if (ava.is_dragged_from_brigade) {
            return;
        }

        active_ava = ava;
        down_pos = MyInput.getPosition();
    }
}
