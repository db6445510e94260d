/*
 * Shows a fixed tooltip: sets its text, then positions it using inherited finger offsets.
 */
using UnityEngine;

public class TooltipStaticInfoUI : TooltipInfoUI {

    public void initStatic(string message, Vector2 screen_pos) {
        setMessage(message);
        setScreenPosition(screen_pos, fingerOffsetUpY, fingerOffsetDownY, fingerOffsetX);
    }
}
