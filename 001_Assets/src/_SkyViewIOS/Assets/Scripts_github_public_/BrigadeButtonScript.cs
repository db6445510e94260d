/*
 * A brigade button that tints its background by its active state. It shows a sign icon only while
 * inactive and while `UnitsModel.canImproveReserveUnits` returns true for its `is_melee` flag. The
 * icon is rechecked on enable, on `setActive` and on the skill-points event.
 */
using UnityEngine;

public class BrigadeButtonScript : ButtonScript
{
    SignIconUI sign_icon;

    tk2dSlicedSprite fon;

    bool is_active;
    bool is_melee;

    protected override void Awake()
    {
        base.Awake();

        fon = GetComponent<tk2dSlicedSprite>();
        sign_icon = GetComponentInChildren<SignIconUI>();

        // delegates
        SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeSkillPointsFromZero -= onChangeSkillPointsFromZero;
    }

    void OnEnable()
    {
        checkSighIcon();
    }

    /// <summary>
    /// Only stores the flag; the icon uses it on its next recheck.
    /// </summary>
    public void setMelee(bool is_melee)
    {
        this.is_melee = is_melee;
    }

    public void setActive(bool is_active)
    {
        this.is_active = is_active;

        Color32 clr_not_active = CommonFuncsView.hexToColor("2E5B88FF");
        Color32 clr_active = CommonFuncsView.hexToColor("6193F5FF");

        fon.color = is_active ? clr_active : clr_not_active;

        checkSighIcon();
    }

    void checkSighIcon()
    {
        sign_icon.initSignIcon(!is_active && UnitsModel.canImproveReserveUnits(is_melee));
    }

    void onChangeSkillPointsFromZero()
    {
        checkSighIcon();
    }
}
