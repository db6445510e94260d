/*
 * Turns on or off three child icons, found as Property_0, Property_1 and Property_2, to match a
 * skill's multiple, usable-on-immune and physical-damage-only flags. init calls Awake itself when
 * needed, so it also works before Unity has awakened the object, and was_awaked keeps the lookups
 * from running twice.
 */
using UnityEngine;

public class MagicStatsIconsUI : MonoBehaviour {

    private MagicIconUI property_0;
    private MagicIconUI property_1;
    private MagicIconUI property_2;
    private bool was_awaked = false;



    void Awake()
    {
        if (was_awaked)
            return;

        this.property_0 = this.transform.Find("Property_0").GetComponent<MagicIconUI>();
        this.property_1 = this.transform.Find("Property_1").GetComponent<MagicIconUI>();
        this.property_2 = this.transform.Find("Property_2").GetComponent<MagicIconUI>();

        was_awaked = true;
    }



    public void init(SkillItem skill_item)
    {
        if (!was_awaked) Awake();

        // Each icon is active exactly when its flag is true, so a hidden icon reappears on a later
        // init.
        property_0.gameObject.SetActive(skill_item.isMultiple);
        property_1.gameObject.SetActive(skill_item.canBeUsedOnImmune);
        property_2.gameObject.SetActive(skill_item.makeOnlyPhysicDamage);
    }
}
