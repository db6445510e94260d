/*
 * A tappable skill button in the battle panel, for either a unit's skill or a usable item. After
 * init, drawUsability shows at most one blocker badge, checked in the fixed order cooldown,
 * missing mana, curse. It also dims the icon when the skill can't be used and rebuilds the tooltip
 * text. A press opens a tooltip following the same order and hooks the release. The release counts
 * as a click only if no tooltip is open; the click then selects the skill with a glow, or
 * deselects it through the battle panel, while failed clicks pulse the blocking badge.
 */
using UnityEngine;
using System.Collections;

public class SkillItemBattleUI : SkillItemBaseUI {
    private BattleUnit cur_unit;
    private BattleSkillBase cur_bsb;
    private ShopItemId shop_item_id;
    private tk2dUIItem ui_item;
    private GameObject go_cooldown, go_mana, go_curse;
    private CoolDownItemUI cooldown_item;
    private ManaSkillItemUI mana_item, curse_item;
    private tk2dSlicedSprite spr_glow_0, spr_glow_1;
    /// <summary>
    /// Badge pulse scales, and durations in seconds. cooldown_time_to_new also sets how long the
    /// glow scale-up takes.
    /// </summary>
    private float cooldown_scale_normal = 1f,
                  cooldown_scale_big = 1.5f,
                  cooldown_time_to_new = 0.1f,
                  cooldown_time_to_back = 0.05f;
    private bool is_blocked, is_selected, is_another_tip;
    private Coroutine tune_corutine;
    /// <summary>
    /// Cached tooltip text, rebuilt by createDescr on every drawUsability.
    /// </summary>
    private string names, descr;
    /// <summary>
    /// Non-null while a badge pulse runs. cooldownToNoramlSize clears it, so only one tracked pulse
    /// can run at a time.
    /// </summary>
    private IEnumerator cooldown_tune_corutine;
    private InfoStrings info_s;

    protected override void Awake() {
        // The base init paths call this virtual Awake early. The guard then stops a later Unity
        // Awake from subscribing the OnDown handler a second time.
        if (was_awaked) return;
        base.Awake();
        go_cooldown = transform.Find("CooldownItem").gameObject;
        go_mana = transform.Find("ManaSkillItem").gameObject;
        go_curse = transform.Find("CurseSkillItem").gameObject;
        cooldown_item = go_cooldown.GetComponentInChildren<CoolDownItemUI>(true);
        mana_item = go_mana.GetComponentInChildren<ManaSkillItemUI>(true);
        curse_item = go_curse.GetComponentInChildren<ManaSkillItemUI>(true);
        spr_glow_0 = transform.Find("Glow0").GetComponent<tk2dSlicedSprite>();
        spr_glow_1 = transform.Find("Glow1").GetComponent<tk2dSlicedSprite>();
        ui_item = GetComponent<tk2dUIItem>();
        ui_item.OnDown += onDownBattle;
    }

    public void initSkillItem(BattleSkillBase bsb, BattleUnit unit, bool is_another_tip = false) {
        cur_unit = unit;
        cur_bsb = bsb;
        // No shop id marks a plain skill, so isMagicItem is false and the description comes from
        // the skill id.
        shop_item_id = ShopItemId.NO_SHOPITEM_ID;
        base.initSkillItem(cur_bsb);
        initSkill(is_another_tip);
    }

    public void initSkillItem(UserItemForBattle ui, BattleUnit unit, bool is_another_tip = false) {
        cur_unit = unit;
        cur_bsb = ui.battleSkillBase;
        // Item skills keep the shop id, so the icon and the description come from the shop item
        // instead.
        shop_item_id = ui.shop_item_id;
        base.initSkillItem(cur_bsb, shop_item_id);
        initSkill(is_another_tip);
    }

    private void initSkill(bool is_another_tip) {
        // When set, a press shows only the plain description tooltip and never selects the skill.
        this.is_another_tip = is_another_tip;
        setGlow(false);
        drawUsability();
    }

    public void skipSkill() {
        // Clearing the references makes getSkillId report NO_SKILL and makes drawUsability do
        // nothing until the next init.
        cur_unit = null;
        cur_bsb = null;
        shop_item_id = ShopItemId.NO_SHOPITEM_ID;
        if (gameObject.activeSelf) gameObject.SetActive(false);
    }

    public void drawUsability() {
        if (cur_bsb == null) return;
        // All badges are hidden first, so at most one branch below turns one back on.
        go_cooldown.SetActive(false);
        go_mana.SetActive(false);
        go_curse.SetActive(false);
        // Cooldown outranks missing mana, and missing mana outranks the curse.
        if (!cur_bsb.noCooldown) {
            go_cooldown.SetActive(true);
            cooldown_item.init(cur_bsb.cur_cooldown, cur_bsb.getMaxCooldown());
        } else if (!cur_bsb.hasEnoughManaToUse(cur_unit.curMana)) {
            go_mana.SetActive(true);
            mana_item.init(cur_bsb.needAnotherManaToUSe(cur_unit.curMana));
        } else if (!cur_unit.canUseMagic) {
            go_curse.SetActive(true);
            curse_item.init(cur_unit.noMagicUse);
        }
        // Dimming uses the battle model's own usability check rather than the badge branches
        // above.
        skill_border.setActiveBlackout(!canUseSkill);
        createDescr();
    }

    public bool canUseSkill {
        get {
            return BattleModel.canUnitUseSkill(cur_unit, cur_bsb);
        }
    }

    public SkillItemId getSkillId {
        get {
            return cur_bsb == null ? SkillItemId.NO_SKILL : cur_bsb.skill_item_id;
        }
    }

    public bool isMagicItem {
        get {
            return shop_item_id != ShopItemId.NO_SHOPITEM_ID;
        }
    }

    /// <summary>
    /// Restores badge scales, stops the glow tween and unblocks taps. It also drops a pending
    /// release handler, so a press cut short by disabling can't fire a click later.
    /// </summary>
    private void OnDisable() {
        cooldownToNoramlSize();
        toDefaultState();
        setBlockTap(false);
        ui_item.OnUp -= onUpBattle;
    }

    public void setBlockTap(bool blocked) {
        is_blocked = blocked;
    }

    public void setGlow(bool animate = false) {
        is_selected = animate;
        toDefaultState();
        if (animate) {
            spr_glow_0.color = clr_type_use_1;
            spr_glow_1.color = clr_type_use_2;
            // The glow takes the border's tint pair. The icon then tweens from its current scale
            // to 1.1 over cooldown_time_to_new, which is 0.1 seconds.
            tune_corutine = StartCoroutine(TweenUI.tweenScaleGameObj(gameObject, transform.localScale.x, 1.1f, cooldown_time_to_new));
        } else {
            // Unselected icons snap straight back to unit scale.
            transform.localScale = Vector3.one;
        }
    }

    private void toDefaultState() {
        MonoBehaviourExpands.myStopCoroutine(this, ref tune_corutine);
        spr_glow_0.color = clr_type_normal;
        spr_glow_1.color = clr_type_normal;
    }

    private void onDownBattle() {
        // Tooltip-only mode shows the description and skips the release hook, so no click follows.
        if (is_another_tip) {
            Managers.tipManager().AddAnotherTooltipInfo(descr, ui_item);
            return;
        }
        // Same priority as drawUsability. The tooltip carries the cooldown values, the missing
        // mana, or the curse count, and otherwise just the description.
        if (!cur_bsb.noCooldown) {
            Managers.tipManager().AddTooltipInfoBattleMagic(cur_bsb.cur_cooldown, cur_bsb.getMaxCooldown(), 
                                                 descr, ui_item, 0.2f);
        } else if (!cur_bsb.hasEnoughManaToUse(cur_unit.curMana)) {
            Managers.tipManager().AddTooltipInfoBattleMagic(cur_bsb.needAnotherManaToUSe(cur_unit.curMana), true, 
                                                 descr, ui_item, 0.2f);
        } else if (!cur_unit.canUseMagic) {
            Managers.tipManager().AddTooltipInfoBattleMagic((int)cur_unit.noMagicUse, false,
                                                 descr, ui_item, 0.2f);
        } else {
            Managers.tipManager().AddTooltipInfo(descr, ui_item, 0.2f);
        }
        // Subscribed on each press and removed in onUpBattle, so each press produces at most one
        // release check.
        ui_item.OnUp += onUpBattle;
    }

    private void onUpBattle() {
        ui_item.OnUp -= onUpBattle;
        // A press that leaves a tooltip open is not treated as a click.
        if (!Managers.tipManager().isTooltipInfoOpened) {
            onClickBattleMode();
        }
    }

    private void onClickBattleMode() {
        if (is_blocked) return;
        // Taps do nothing while an attack plays or auto battle runs.
        if (Managers.heroesBattleController().isAttackNow || CurState.autobattle_mode) return;
        if (!cur_bsb.noCooldown) {
            // Each blocker pulses its badge and posts a message, then returns before the click
            // sound plays.
            tuneCooldown(go_cooldown);
            Managers.tipManager().AddTooltipMessage(string.Format(DialogsS.PANEL_BATTLE_MESSAGE_TYPE1, cur_bsb.cur_cooldown, cur_bsb.getMaxCooldown()));
            return;
        } else if (!cur_bsb.hasEnoughManaToUse(cur_unit.curMana)) {
            tuneCooldown(go_mana);
            Managers.tipManager().AddTooltipMessage(string.Format(DialogsS.PANEL_BATTLE_MESSAGE_TYPE2, cur_bsb.getSIManaToUse));
            return;
        } else if (!cur_unit.canUseMagic) {
            tuneCooldown(go_curse);
            Managers.tipManager().AddTooltipMessage(DialogsS.PANEL_BATTLE_MESSAGE_TYPE4);
            return;
        } else if (cur_bsb.makeOnlyPhysicDamage && !cur_unit.canMakePhysicDamage) {
            Managers.tipManager().AddTooltipInfo(DialogsS.PANEL_BATTLE_MESSAGE_TYPE3, ui_item);
            return;
        } else if (!is_selected && canUseSkill) {
            Managers.battlePanel().skills.setSelectSkill(cur_bsb, shop_item_id);
            setGlow(animate: true);
        } else {
            Managers.battlePanel().skills.skipSelectedSkill();
            UIEventManager.battleSkillSkiped();
        }
        Managers.audioManager().playUI(SoundUIId.CLICK_01);
    }

    private void createDescr() {
        if (shop_item_id == ShopItemId.NO_SHOPITEM_ID) {
            info_s = SkillStrings.getBattleSkillInfo(cur_bsb.skill_item_id, cur_bsb.value, cur_bsb.getDuration);
        } else {
            info_s = SkillStrings.getBattleSkillInfo(shop_item_id, cur_bsb.value, cur_bsb.getDuration);
        }
        // The name is wrapped in one of two markup codes, chosen by canBeUsedOnEnemy.
        names = string.Format(cur_bsb.canBeUsedOnEnemy ? "^4{0}^0" : "^1{0}^0",
                              info_s.name);
        descr = string.Format("{0}\n{1}", names, info_s.descr);

        string descr_mana = string.Format(DialogsS.PANEL_BATTLE_MESSAGE_TYPE2, cur_bsb.getSIManaToUse);
        string descr_cd = null;
        if (cur_bsb.noCooldown) {
            descr_cd = string.Format(DialogsS.PANEL_BATTLE_MESSAGE_TYPE0);
        } else {
            descr_cd = string.Format(DialogsS.PANEL_BATTLE_MESSAGE_TYPE1, cur_bsb.cur_cooldown, cur_bsb.getMaxCooldown());
        }
        // Final layout, in order: name line, description, cooldown line (current and maximum, or
        // the no-cooldown text), mana cost line.
        descr = string.Format("{0}\n{1}\n{2}", descr, descr_cd, descr_mana);
    }

    private void tuneCooldown(GameObject tune_go) {
        // The error sound plays on every failed tap, even when the pulse below is skipped.
        Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
        if (cooldown_tune_corutine != null) return; 
        if (!tune_go.activeSelf) return;
        // Two tweens start: this untracked one, and the stored one below. The stored one is handed
        // cooldownToNoramlSize, which resets the scales and clears the field so the next pulse can
        // start.
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(
            tune_go, cooldown_scale_normal, cooldown_scale_big, cooldown_time_to_new, cooldown_time_to_back
        ));
        cooldown_tune_corutine = TweenUI.scaleOriginalToNewAndBack(
            tune_go, tune_go.transform.localScale.x, cooldown_scale_big, cooldown_time_to_new, cooldown_time_to_back,
            0.3f, 0f, cooldownToNoramlSize
        );
        StartCoroutine(cooldown_tune_corutine);
    }

    private void cooldownToNoramlSize() {
        // All three badges are reset because the pulsed one is not recorded.
        go_cooldown.transform.localScale = new Vector3(1f, 1f, 1f);
        go_mana.transform.localScale = new Vector3(1f, 1f, 1f);
        go_curse.transform.localScale = new Vector3(1f, 1f, 1f);
        if (cooldown_tune_corutine != null) {
            StopCoroutine(cooldown_tune_corutine);
        }
        cooldown_tune_corutine = null;
    }
}
