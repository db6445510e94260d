/*
 * Fills a stat row of three text meshes (title, value and an optional bonus) from a StatsExpanded
 * or an armor multiplier. Numbers are either written at once or tweened from what is currently
 * shown. Each public init method stores tween_time and then calls one of the private initStat
 * overloads. Those overloads stop any running tween on a mesh before starting another, so at most
 * one coroutine writes to each mesh. The text meshes are found by child name on first use and
 * cached, and disabling the object stops both tweens.
 */
using UnityEngine;

public class StatItemUI : MonoBehaviour {

    public const float TWEEN_TIME = 0.2f;

    /// <summary>
    /// Holds the last StatsExpanded passed to an init method; initStatInvictusArmor does not update
    /// it.
    /// </summary>
    public StatsExpanded stats_expanded;

    private tk2dTextMesh txt_title;
    private tk2dTextMesh txt_value;
    private tk2dTextMesh txt_value_plus;

    /// <summary>
    /// Tween duration read by the private initStat overloads; zero or less writes the text
    /// directly. Every public entry point overwrites it.
    /// </summary>
    private float tween_time = TWEEN_TIME;

    private Coroutine value_coroutine;
    private Coroutine value_plus_coroutine;

    public void initStat(StatsExpanded stats_expanded, float tween_time = 0f) {
        this.tween_time = tween_time;
        this.stats_expanded = stats_expanded;
        initStat(stats_expanded.title, stats_expanded.value, stats_expanded.added_string,
            stats_expanded.prefix_string);
    }

    public void initStatHeroInfo(StatsExpanded stats_expanded, float tween_time = TWEEN_TIME) {
        this.tween_time = tween_time;
        this.stats_expanded = stats_expanded;
        // Relies on enum order: types from STATS_UNKNOWN through CRITS inclusive still print a
        // zero value, and every other type shows blank when its value is zero.
        bool show_value_zero = 
            StatsType.STATS_UNKNOWN <= stats_expanded.stats_type &&
            stats_expanded.stats_type <= StatsType.CRITS;
        //don't use + in bunus if: CRIT_SIZE CRIT
        bool use_plus_in_bonus = !(stats_expanded.stats_type == StatsType.CRIT_SIZE ||
            stats_expanded.stats_type == StatsType.CRIT);
        initStat(stats_expanded.title, stats_expanded.value,
            stats_expanded.added_string, stats_expanded.value_bonus, stats_expanded.prefix_string,
            show_value_zero, use_plus_in_bonus);
    }

    public void initStatHeroTooltip(StatsExpanded stats_expanded, float tween_time = 0f) {
        this.tween_time = tween_time;
        this.stats_expanded = stats_expanded;
        // The bonus mesh is not written here, so the bonus appears only as the gradient of the
        // value text.
        initStat(stats_expanded.title, stats_expanded.value,
            stats_expanded.added_string, stats_expanded.prefix_string);
        //make green or red text if bonus
        if (stats_expanded.value_bonus == 0f || 
            stats_expanded.stats_type == StatsType.STATS_UNKNOWN ||
            stats_expanded.stats_type == StatsType.MANA) {
            // Zero bonus, unknown type and MANA stay yellow even when a bonus is set. A NaN bonus
            // matches no branch and keeps the previous gradient.
            tkValue.textureGradient = ColorUtils.TextureGradient.YELLOW;
        } else if (stats_expanded.value_bonus < 0f) {
            tkValue.textureGradient = ColorUtils.TextureGradient.RED;
        } else if (stats_expanded.value_bonus > 0f) {
            tkValue.textureGradient = ColorUtils.TextureGradient.GREEN;
        }
    }

    public void initStatInvictusArmor(StatValuePair stat_value_pair, float tween_time = TWEEN_TIME) {
        this.tween_time = tween_time;
        // Turns a multiplier into a percent change: 1.25 gives 125 - 100 = 25, shown as "+25%".
        int value_int = (int)(stat_value_pair.value*100) - 100;
        initStat(StatsString.getStatName(stat_value_pair.stat), value_int, "%", "+");
    }

    private void initStat(string title, float value, string added_string, string prefix_string,
        bool show_value_zero = true) {

        // Activating here lets a hidden row be filled and shown in one call. If a parent is still
        // inactive, activeInHierarchy stays false and the text is set without a tween.
        if (!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
        tkTitle.scaledOneLineText(title);

        stopCoroutineValue();
        // With show_value_zero false, a value that CommonFuncsView.equalsFloat treats as zero
        // blanks the mesh instead of printing 0.
        if (!show_value_zero && CommonFuncsView.equalsFloat(value, 0f)) {
            tkValue.text = string.Empty;
        } else if(gameObject.activeInHierarchy && tween_time > 0f) {
            // The tween starts from the number now displayed, so calling init again animates from
            // the old value to the new one.
            float numberFrom = parseParamValue(tkValue.text);
            // The inner Format builds a template such as "x{0}%" for prefix "x" and suffix "%",
            // leaving the {0} slot for tweenNumber to fill.
            value_coroutine = StartCoroutine(
                TweenUI.tweenNumber(tkValue, numberFrom, value,
                    string.Format("{2}{0}{1}", "{0}", added_string, prefix_string),
                    tween_time));
        } else {
            tkValue.text = string.Format("{2}{0}{1}", value, added_string, prefix_string);
        }
    }

    private void initStat(string title, float value, string added_string, float value_plus, string prefix_string,
        bool show_value_zero = true, bool use_plus_in_bonus = true) {

        initStat(title, value, added_string, prefix_string, show_value_zero);

        // The bonus is shown with a leading "+" unless that is turned off; for example, value_plus
        // 5 with suffix "%" and an empty prefix gives "+5%".
        string plus_in_bonus = "+";
        if (!use_plus_in_bonus) {
            plus_in_bonus = string.Empty;
        }
        stopCoroutineValuePlus();
        // Zero or negative bonuses are never shown, whatever show_value_zero says.
        if (value_plus <= 0f) {
            tkValuePlus.text = string.Empty;
        } else if (gameObject.activeInHierarchy && tween_time > 0f) {
            float numberFrom = parseParamValue(tkValuePlus.text);
            value_plus_coroutine = StartCoroutine(
                TweenUI.tweenNumber(tkValuePlus, numberFrom, value_plus,
                    string.Format("{3}{2}{0}{1}", "{0}", added_string, prefix_string, plus_in_bonus),
                    tween_time));
        } else {
            tkValuePlus.text = string.Format("{3}{2}{0}{1}", value_plus, added_string, prefix_string, plus_in_bonus);
        }
    }

    /// <summary>
    /// Strips a trailing '%' and a leading 'x' so text made by the formats above parses back. For
    /// example, "+12%" becomes "+12" and then 12. Text that still fails to parse gives 0, so the
    /// tween then starts from zero.
    /// </summary>
    private float parseParamValue(string txt_value) {
        float value = 0f;
        txt_value = txt_value.TrimEnd('%');
        txt_value = txt_value.TrimStart('x');
        float.TryParse(txt_value, out value);
        return value;
    }

    private void stopCoroutineValue() {
        this.myStopCoroutine(ref value_coroutine);
    }

    private void stopCoroutineValuePlus() {
        this.myStopCoroutine(ref value_plus_coroutine);
    }

    /// <summary>
    /// Stops the tweens when the row is hidden; the next init restarts from the displayed text.
    /// </summary>
    private void OnDisable() {
        stopCoroutineValue();
        stopCoroutineValuePlus();
    }

    /// <summary>
    /// Finds child "TextName" on first use and caches it; the two properties below do the same for
    /// "TextValue" and "TextValuePlus".
    /// </summary>
    public tk2dTextMesh tkTitle {
        get {
            if (txt_title == null) {
                txt_title = transform.Find("TextName").GetComponent<tk2dTextMesh>();
            }
            return txt_title;
        }
    }

    public tk2dTextMesh tkValue {
        get {
            if (txt_value == null) {
                txt_value = transform.Find("TextValue").GetComponent<tk2dTextMesh>();
            }
            return txt_value;
        }
    }

    public tk2dTextMesh tkValuePlus {
        get {
            if (txt_value_plus == null) {
                txt_value_plus = transform.Find("TextValuePlus").GetComponent<tk2dTextMesh>();
            }
            return txt_value_plus;
        }
    }
}
