/*
 * Shows a skill cooldown in three ways: as a number, as a radial progress bar, and as a divider
 * sprite chosen from the maximum cooldown. Each child component is found on first use and then
 * cached.
 */
using UnityEngine;

public class CoolDownItemUI : MonoBehaviour {
    private tk2dTextMesh tk_cooldown;
    private tk2dUIProgressBar pb_cooldown;
    private tk2dSlicedSprite ss_cooldown;

    public void init(byte cur_value, byte max_value) {
        tkCooldown.text = string.Format("{0}", cur_value);
        // The bar fill is the remaining share of the cooldown: 2 of 4 gives 0.5. A current value
        // of zero skips the division and leaves the bar empty.
        pbCooldown.Value = (cur_value == 0) ? 0f : ((float)cur_value / (float)max_value);
        Managers.spriteHelper().setSpriteSkillCooldown(ssCooldown, max_value);
    }

    /// <summary>
    /// Shows the full cooldown as text, with an empty bar.
    /// </summary>
    public void init(byte max_value) {
        tkCooldown.text = string.Format("{0}", max_value);
        pbCooldown.Value = 0f;
        Managers.spriteHelper().setSpriteSkillCooldown(ssCooldown, max_value);
    }

    private tk2dTextMesh tkCooldown {
        get {
            if (tk_cooldown == null) {
                tk_cooldown = GetComponentInChildren<tk2dTextMesh>();
            }
            return tk_cooldown;
        }
    }

    private tk2dUIProgressBar pbCooldown {
        get {
            if (pb_cooldown == null) {
                // The true argument makes the search include inactive children. The radial bar is
                // built once, when it is first cached.
                pb_cooldown = GetComponentInChildren<tk2dUIProgressBar>(true);
                pb_cooldown.radialSpriteBar.Build();
            }
            return pb_cooldown;
        }
    }

    private tk2dSlicedSprite ssCooldown {
        get {
            if (ss_cooldown == null) {
                ss_cooldown = transform.Find("SpriteDiveder").GetComponent<tk2dSlicedSprite>();
            }
            return ss_cooldown;
        }
    }
}
