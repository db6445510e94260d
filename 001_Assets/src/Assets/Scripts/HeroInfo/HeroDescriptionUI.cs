/*
 * Fills the hero description panel with localized labels, the attack type, zone, targets,
 * immunities and class of a barrack item, and the legend text. Awake binds the child text meshes
 * by path and writes the labels, which are rewritten on each language change until OnDestroy. The
 * unit overload also positions the panel and records its height, exposed through height.
 */
using UnityEngine;

public class HeroDescriptionUI : MonoBehaviour
{
    // base params
    private tk2dTextMesh charactar_class_title;
    private CharacterClassNameUI ccnui;

    private tk2dTextMesh attack_type_title;
    private tk2dTextMesh attack_type_value;
    private tk2dTextMesh attack_zone_title;
    private tk2dTextMesh attack_zone_value;
    private tk2dTextMesh attack_tagets_title;
    private tk2dTextMesh attack_tagets_value;
    private tk2dTextMesh immunities_title;
    private tk2dTextMesh immunities_value;

    private tk2dTextMesh legend_title;
    private tk2dTextMesh legend_desc;

    private Vector3 default_pos = Vector3.zero;
    private float descr_height = 0.0f;

    private const int SIZE_Y_BASE = 205;

    void Awake()
    {
        // Child lookups use fixed paths; renaming a child makes Find return null, and GetComponent
        // then throws.
        charactar_class_title = transform.Find("BaseParams/CharacterClassTitle").GetComponent<tk2dTextMesh>();
        ccnui = GetComponentInChildren<CharacterClassNameUI>();
        attack_type_title = transform.Find("BaseParams/AttackTypeTitle").GetComponent<tk2dTextMesh>();
        attack_type_value = transform.Find("BaseParams/AttackTypeValue").GetComponent<tk2dTextMesh>();
        attack_zone_title = transform.Find("BaseParams/AttackZoneTitle").GetComponent<tk2dTextMesh>();
        attack_zone_value = transform.Find("BaseParams/AttackZoneValue").GetComponent<tk2dTextMesh>();
        attack_tagets_title = transform.Find("BaseParams/AttackTargetsTitle").GetComponent<tk2dTextMesh>();
        attack_tagets_value = transform.Find("BaseParams/AttackTargetsValue").GetComponent<tk2dTextMesh>();
        immunities_title = transform.Find("BaseParams/ImmunitiesTitle").GetComponent<tk2dTextMesh>();
        immunities_value = transform.Find("BaseParams/ImmunitiesValue").GetComponent<tk2dTextMesh>();

        legend_title = transform.Find("LegendTitle/TextTtitle").GetComponent<tk2dTextMesh>();
        legend_desc = transform.Find("LegendContent/TextDesc").GetComponent<tk2dTextMesh>();
        // Remembered so that setDescription can move the panel vertically while keeping its
        // original x and z.
        default_pos = transform.localPosition;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    public void setDescription(UnitHero unit, float start_pos)
    {
        // The panel goes to y = -start_pos, so a start_pos of 300 gives y -300.
        transform.localPosition = new Vector3(default_pos.x, -start_pos, default_pos.z);
        setOtherParamsText(unit.barrackItem);
        legend_desc.text = HeroStrings.getHeroInfo(unit.barrackItemId).descr;
        Bounds bounds_text = legend_desc.GetEstimatedMeshBoundsForString(legend_desc.text);
        // Height is the legend's estimated text height truncated to an int, plus SIZE_Y_BASE for
        // the fixed part: 118.7 gives 118 + 205 = 323.
        descr_height = (int)bounds_text.size.y + SIZE_Y_BASE;
    }

    public void setDescription(BarrackItem barrack_item)
    {
        // Only the parameter rows change; position, legend and height keep their last values.
        setOtherParamsText(barrack_item);
    }

    public float height
    {
        get { return descr_height; }
    }

    void setOtherParamsText(BarrackItem barrack_item)
    {
        // string.Format with no arguments unescapes doubled braces, so these strings must contain
        // no placeholders.
        attack_type_value.scaledOneLineText(string.Format(HeroStrings.getHeroAttackType(barrack_item.attackType), new object[0]));
        attack_zone_value.scaledOneLineText(string.Format(barrack_item.isMelee ? CharEditS.UNIT_KILL_NEAR : CharEditS.UNIT_KILL_ALL, new object[0]));
        attack_tagets_value.scaledOneLineText(string.Format(barrack_item.isMultiple ?
            CharEditS.UNIT_ENEMY_TARGET_ALL : CharEditS.UNIT_ENEMY_TARGET_ONE, new object[0]));
        immunities_value.scaledOneLineText(EffectController.getAllImmunities(barrack_item.unitImmunities));
        ccnui.setCharacterClass(barrack_item.character_class_id);
    }

    void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    void onChangeLanguage()
    {
        // Titles are shrunk to fit on one line, while the legend title is set as plain text.
        charactar_class_title.scaledOneLineText(CharEditS.CHARACTER_CLASS_LABEL);
        attack_type_title.scaledOneLineText(CharEditS.ATTACK_TYPE_LABEL);
        attack_zone_title.scaledOneLineText(CharEditS.UNIT_KILL_ZONE);
        attack_tagets_title.scaledOneLineText(CharEditS.UNIT_ENEMY_TARGET_LABEL);
        immunities_title.scaledOneLineText(CharEditS.IMMUNITIES_LABEL);
        legend_title.text = CharEditS.LEGEND;
    }
}
