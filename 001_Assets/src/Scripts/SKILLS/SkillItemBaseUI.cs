/*
 * Shared base for skill icons. Each public initSkillItem overload reduces its source to an icon
 * id, a level, targeting flags and a using type, and the private overloads then set the icon
 * sprite, the level badge and the border. Shop items get the shop icon; everything else gets the
 * skill icon. The two tint colours stay in protected fields so subclasses can reuse them after
 * init.
 */
using UnityEngine;

public class SkillItemBaseUI : MonoBehaviour {
    private tk2dSlicedSprite spr_skill_item;
    private LevelInfoUI info_level;
    protected SkillBorderUI skill_border;
    /// <summary>
    /// Fully transparent white, used by subclasses to hide glow sprites.
    /// </summary>
    protected Color clr_type_normal = new Color(1f, 1f, 1f, 0f);
    protected Color clr_type_use_1 = Color.white;
    protected Color clr_type_use_2 = Color.white;
    protected bool was_awaked;

    protected virtual void Awake() {
        spr_skill_item = GetComponent<tk2dSlicedSprite>();
        info_level = GetComponentInChildren<LevelInfoUI>(true);
        skill_border = GetComponentInChildren<SkillBorderUI>();
        was_awaked = true;
    }

    public void initSkillItem(UnitSkill us) {
        initSkillItem(us.skill_item_id, us.level, us.canBeUsedOnEnemy, us.canBeUsedBoth, us.usingType);
    }

    public void initSkillItem(SkillItem skill_item) {
        // A bare SkillItem carries no level, so level 0 is shown.
        initSkillItem(skill_item.skill_item_id, (short)0, skill_item.canBeUsedOnEnemy, skill_item.canBeUsedBoth, skill_item.usingType);
    }

    public void initSkillItem(BattleSkillBase bsb, ShopItemId shop_item_id) {
        initSkillItem(shop_item_id, bsb.level, bsb.canBeUsedOnEnemy, bsb.canBeUsedBoth, bsb.usingType);
    }

    public void initSkillItem(BattleSkillBase bsb) {
        initSkillItem(bsb.skill_item_id, bsb.level, bsb.canBeUsedOnEnemy, bsb.canBeUsedBoth, bsb.usingType);
    }

    private void initSkillItem(ShopItemId shop_item_id, short level, bool can_be_used_on_enemy, bool can_be_used_both, MAGIC_USING_TYPE using_type) {
        if (!was_awaked) Awake();
        // Reactivates the icon, since a subclass may have hidden it.
        if (!gameObject.activeSelf) gameObject.SetActive(true);
        Managers.spriteHelper().setSpriteThing(spr_skill_item, shop_item_id);
        initSkillItem(level, can_be_used_on_enemy, can_be_used_both, using_type);
    }

    private void initSkillItem(SkillItemId skill_item_id, short level, bool can_be_used_on_enemy, bool can_be_used_both, MAGIC_USING_TYPE using_type) {
        if (!was_awaked) Awake();
        if (!gameObject.activeSelf) gameObject.SetActive(true);
        Managers.spriteHelper().setSpriteSkillFromId(spr_skill_item, skill_item_id);
        initSkillItem(level, can_be_used_on_enemy, can_be_used_both, using_type);
    }

    private void initSkillItem(short level, bool can_be_used_on_enemy, bool can_be_used_both, MAGIC_USING_TYPE using_type) {
        setLevel(level);
        // A skill usable on both sides gets the enemy colour first and the ally colour second.
        // Otherwise both slots hold the one matching colour, so the border shows a single tint.
        if (can_be_used_both) {
            clr_type_use_1 = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY;
            clr_type_use_2 = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY;
        } else {
            clr_type_use_1 = can_be_used_on_enemy ? UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY : UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY;
            clr_type_use_2 = clr_type_use_1;
        }
        skill_border.init(using_type, clr_type_use_1, clr_type_use_2);
    }

    public void setLevel(short level) {
        info_level.setLevel(level);
    }
}
