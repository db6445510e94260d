/*
 * Runs the skill bar: slides it in and out, fills its slots with the acting unit's active skills
 * and then its magic items, tracks the skill the player picked, and flashes a skill the opponent
 * uses. Picking a skill switches the battle to magic targeting; clearing it switches back to hit
 * targeting. setSkillBorder colours two borders and pushes matching text to the state panel.
 * is_skills_showed records the side the bar has settled on. With needShowSkills off, showSkills
 * parks the bar hidden yet marks it shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattlePanelUISkills : MonoBehaviour {
    /// <summary>
    /// InsideAnchor offsets; the hidden bar sits 140 units to the left.
    /// </summary>
    private static Vector2 SKILLS_POS_SHOW = new Vector2(   0f, 240f);
    private static Vector2 SKILLS_POS_HIDE = new Vector2(-140f, 240f);

    private static Vector3 GROUP_SCALE_0 = new Vector3(1f,     1f, 1f);
    /// <summary>
    /// GROUP_SCALE_1 shrinks the bar when more than three slots are in use.
    /// </summary>
    private static Vector3 GROUP_SCALE_1 = new Vector3(0.75f, 0.75f, 1f);

    private Coroutine skills_move_coroutine;
    private bool is_need_show_skills = true;
    private bool is_skills_showed;



    private void OnEnable() {
        stopCoroutineEnemySkill();
    }

    private void OnDisable() {
        stopCoroutineEnemySkill();
    }

    //бордер у скила
    public void setSkillBorder(bool enable, bool can_be_used_on_enemy, bool can_be_used_both) {
        if (skillBorder0.gameObject.activeSelf != enable) {
            skillBorder0.gameObject.SetActive(enable);
            skillBorder1.gameObject.SetActive(enable);
        }


        //выставим текст в плашке состояния боя
        Managers.battlePanel().state.setTextStateSub(selectedSkill != null, enable, can_be_used_on_enemy);
        if (!enable) return;


        //бордер у скила
        if (can_be_used_both) {
            skillBorder0.color = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY;
            skillBorder1.color = UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY;
        } else {
            skillBorder0.color = can_be_used_on_enemy ? 
                UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY : UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY;
            skillBorder1.color = can_be_used_on_enemy ? 
                UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ENEMY : UIConst.CLR_AVA_HIGH_LIGHT_TARGET_MAGIC_ALLY;
        }
    }

    #region Position Skills
    //показать скили
    public void showSkills() {
        // Marking the bar shown here lets a later hideSkills still run and clear the selection.
        if (!is_need_show_skills) {
            forcePositionSkills(false);
            is_skills_showed = true;
            return;
        }

        // The flag becomes true only when the slide-in finishes, so a call during the slide
        // restarts it from the current offset.
        if (is_skills_showed) return;
        Dbg.log("BattlePanelUISkills.showSkills()", true);
        stopSkillsMoveCoroutine();


        // Coroutines cannot run on an inactive object, so the bar jumps straight to its position.
        if (gameObject.activeSelf) {
            skills_move_coroutine = StartCoroutine(TweenUI.tweenMove(skillsIA,
            (Vector2)skillsIA.xyz_offset, SKILLS_POS_SHOW, 0.2f, 0f, () => {
                forcePositionSkills(true);
            }));
        } else {
            forcePositionSkills(true);
        }
    }

    //скрыть скилы
    public void hideSkills() {
        if (!is_skills_showed) return;
        Dbg.log("BattlePanelUISkills.hideSkills()", true);
        is_skills_showed = false;
        stopSkillsMoveCoroutine();


        if (gameObject.activeSelf) {
            skills_move_coroutine = StartCoroutine(TweenUI.tweenMove(skillsIA,
            (Vector2)skillsIA.xyz_offset, SKILLS_POS_HIDE, 0.2f, 0f, () => {
                forcePositionSkills(false);
            }));
        } else {
            forcePositionSkills(false);
        }

        // Hiding also drops the selected skill and returns to hit targeting.
        skipSelectedSkill();
    }

    //сразу ставит скилы на позицию
    public void forcePositionSkills(bool skills_showed) {
        Dbg.log("BattlePanelUISkills.forcePositionSkills( skills_showed {0} )", skills_showed);
        stopSkillsMoveCoroutine();
        skillsIA.xyz_offset = skills_showed ? SKILLS_POS_SHOW : SKILLS_POS_HIDE;
        // Applies the new offset immediately instead of waiting for the anchor's own update.
        skillsIA.forceUpdateAnchors();
        is_skills_showed = skills_showed;
    }

    //останавливает коротин с движением скилов
    public void stopSkillsMoveCoroutine() {
        MonoBehaviourExpands.myStopCoroutine(this, ref skills_move_coroutine);
    }

    public bool needShowSkills {
        get { return is_need_show_skills; }
        set { is_need_show_skills = value; }
    }
    public bool isSkillsShowed {
        get { return is_skills_showed; }
    }
    #endregion


    #region Unit Skills
    private BattleSkillBase selected_skill;
    private ShopItemId skill_shop_item_id;
    private const int SKILL_OFFSET = 110;

    public void initUnitSkills(BattleUnit battle_unit) {
        List<BattleSkillBase> active_skills = battle_unit.skills.activeSkills;
        List<UserItemForBattle> usable_items = battle_unit.items_holder.getActiveMagicItems();


        int skills_cnt = active_skills.Count;
        int items_cnt = usable_items.Count;
        // Skills fill first and items take the remaining slots, e.g. 5 slots, 4 skills and 3 items
        // give 4 skills and 1 item.
        skills_cnt = Mathf.Clamp(skills_cnt, 0, unitSkills.Count);
        items_cnt = Mathf.Clamp(items_cnt, 0, unitSkills.Count - skills_cnt);


        //скилы
        for (int i = 0; i < skills_cnt; i++) {
            unitSkills[i].initSkillItem(active_skills[i], battle_unit, false);
        }


        //итемы
        for (int i = 0; i < items_cnt; i++) {
            unitSkills[i + skills_cnt].initSkillItem(usable_items[i], battle_unit, false);
        }


        int skills_all_cnt = skills_cnt + items_cnt;
        skills_all_cnt = Mathf.Clamp(skills_all_cnt, 0, unitSkills.Count);


        //ставим заглушки
        for (int i = skills_all_cnt; i < unitSkills.Count; i++) {
            unitSkills[i].skipSkill();
        }


        // Three slots give a shadow width of 340 at scale 1; four give 450 at 0.75, and the prize
        // chest flag is still true up to four.
        skillsShadow.dimensions = new Vector2(10 + SKILL_OFFSET * skills_all_cnt, 120f);
        skillsIA.transform.localScale = skills_all_cnt <= 3 ? GROUP_SCALE_0 : GROUP_SCALE_1;
        Managers.battlePanel().setPrizeChestPosition(skills_all_cnt <= 4);
    }

    public void refreshSkillsCooldown(SkillItemId skill_item_id, bool is_magic_item) {
        // Using a consumable item rebuilds the whole bar for the current unit; other uses only
        // redraw usability, which may depend on other units.
        if (is_magic_item) {
            BattleUnit active_unit = CurState.cur_battle_processor.curUnit;
            if (active_unit.items_holder.isConsumableItem(skill_item_id)) {
                initUnitSkills(active_unit);
                return;
            }
        }


        //часть скилов перерисует свои состояния рекомендаций
        //они могут полагаться на инфу других юнитов
        foreach (SkillItemBattleUI skill in unitSkills) {
            skill.drawUsability();
        }
    }

    public void setSelectSkill(BattleSkillBase battle_skill, ShopItemId shop_item_id) {
        // Clears any earlier selection first, resetting glow and mode, then enters magic mode for
        // the new skill.
        skipSelectedSkill();
        selected_skill = battle_skill;
        skill_shop_item_id = shop_item_id;


        HeroesBattlePlatform.setPlatformSelectTargetMagic();
        BattleModel.setMode(BATTLE_SCREEN_MODE.MODE_SELECT_MAGIC);
        UIEventManager.battleSkillSelected(selected_skill.skill_item_id);
    }

    public void skipSelectedSkill() {
        // Does nothing when no skill is selected.
        if (selected_skill != null) {
            for (int i = 0; i < unitSkills.Count; i++) {
                unitSkills[i].setGlow(false);
            }


            selected_skill = null;
            skill_shop_item_id = ShopItemId.NO_SHOPITEM_ID;


            HeroesBattlePlatform.setPlatformSelectTargetHit();
            BattleModel.setMode(BATTLE_SCREEN_MODE.MODE_SELECT_HIT);
        }
    }

    public BattleSkillBase selectedSkill {
        get { return selected_skill; }
    }
    public string selectedSkillName {
        get {
            // Without a shop item id the name comes from the skill's own info, which needs a
            // selected skill.
            if (skill_shop_item_id == ShopItemId.NO_SHOPITEM_ID) {
                return ShopRuneInfoStrings.getSkillInfo(selectedSkill.skill_item_id).name;
            }
            return ShopRuneInfoStrings.getShopItemInfo(skill_shop_item_id).name;
        }
    }

    public List<SkillItemBattleUI> unitSkills {
        get {
            // Filled on first access with every SkillItemBattleUI under UnitSkills, inactive ones
            // included, in hierarchy order.
            if (unit_skills.Count == 0) {
                transform.Find("UnitSkills").GetComponentsInChildren<SkillItemBattleUI>(true, unit_skills);
            }
            return unit_skills;
        }
    }
    private List<SkillItemBattleUI> unit_skills = new List<SkillItemBattleUI>();
    #endregion


    #region Enemy Skill
    private Coroutine skill_clr_coroutine;
    private Coroutine skill_scl_coroutine;

    //показать активный скил противника
    public void showEnemySkill(SkillItemId skill_item_id, bool is_magic_item) {
        stopCoroutineEnemySkill();
        // The sprite stays clear when the panel is inactive.
        if (!gameObject.activeInHierarchy) return; //нельзя играть корутины если пы не активны


        if (is_magic_item) {
            ShopItem skill_shop_item = GlobalCache.getShopItemBySkillItemId(skill_item_id);
            // With no shop item found, the sprite keeps whatever it last showed.
            if (skill_shop_item != null) { //обычные скилы не имеют магаза, в котором можно получить
                Managers.spriteHelper().setSpriteThing(enemySkill, skill_shop_item.shop_item_id);
            }
        } else {
            Managers.spriteHelper().setSpriteSkillFromId(enemySkill, skill_item_id);
        }


        // Fades in over 0.5 s; hideEnemySkill then waits 0.5 s and fades out while scaling to 1.2
        // over 0.5 s.
        skill_clr_coroutine = StartCoroutine(TweenUI.tweenColor(enemySkill, Color.clear, Color.white, 0.5f, 0f, hideEnemySkill));
    }

    //убрать активный скил противника
    private void hideEnemySkill() {
        skill_clr_coroutine = StartCoroutine(TweenUI.tweenColor(enemySkill, Color.white, Color.clear, 0.5f, 0.5f));
        skill_scl_coroutine = StartCoroutine(TweenUI.tweenScaleGameObj(enemySkill.gameObject, 1f, 1.2f, 0.5f, 0.5f));
    }

    //останавливаем тиквены от предыдущих отображений скила оппонента
    private void stopCoroutineEnemySkill() {
        MonoBehaviourExpands.myStopCoroutine(this, ref skill_clr_coroutine);
        MonoBehaviourExpands.myStopCoroutine(this, ref skill_scl_coroutine);
        // Resets colour and scale so a stopped tween leaves no half-faded or enlarged icon.
        enemySkill.color = Color.clear;
        enemySkill.transform.localScale = Vector3.one;
    }
    #endregion

    #region Get Scripts basics
    private InsideAnchor ia_skills;
    private InsideAnchor skillsIA {
        get {
            if (ia_skills == null) {
                ia_skills = transform.Find("UnitSkills").GetComponent<InsideAnchor>();
            }
            return ia_skills;
        }
    }

    private tk2dSlicedSprite spr_skills_shadow;
    private tk2dSlicedSprite skillsShadow {
        get {
            if (spr_skills_shadow == null) {
                spr_skills_shadow = transform.Find("UnitSkills/Shadow").GetComponent<tk2dSlicedSprite>();
            }
            return spr_skills_shadow;
        }
    }

    private tk2dSlicedSprite spr_enemy_skill;
    private tk2dSlicedSprite enemySkill {
        get {
            if (spr_enemy_skill == null) {
                spr_enemy_skill = transform.Find("EnemySkill").GetComponent<tk2dSlicedSprite>();
            }
            return spr_enemy_skill;
        }
    }

    private tk2dSlicedSprite spr_skill_border_0;
    private tk2dSlicedSprite skillBorder0 {
        get {
            if (spr_skill_border_0 == null) {
                spr_skill_border_0 = transform.Find("MagicBorder0").GetComponent<tk2dSlicedSprite>();
            }
            return spr_skill_border_0;
        }
    }

    private tk2dSlicedSprite spr_skill_border_1;
    private tk2dSlicedSprite skillBorder1 {
        get {
            if (spr_skill_border_1 == null) {
                spr_skill_border_1 = transform.Find("MagicBorder1").GetComponent<tk2dSlicedSprite>();
            }
            return spr_skill_border_1;
        }
    }
    #endregion
}
