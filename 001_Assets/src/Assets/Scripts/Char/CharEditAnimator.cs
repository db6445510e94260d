/*
 * Drives the hero-editing screen's UI motion: switching tabs, opening and closing the shop chest
 * panel beside the inventory, and sliding between shop chest tabs. Opening and closing the shop
 * each start a batch of coroutine tweens together: stats, tab buttons, next/prev hero buttons, the
 * avatar block and the hero status card. A shared in-progress flag ignores new open/close requests
 * until the full animation time has passed. Colliders on the shop items, inventory and hero-switch
 * buttons are switched off during these tweens and switched back on by delayed callbacks. Other UI
 * parts read the current tab and shop state through its properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharEditAnimator : MonoBehaviour 
{
    
    public CharEditBase main_script;

    public InsideAnchor buttons_cont;
    public GameObject stats_cont;
    public InsideAnchor shop_chest;
    public InventoryAnimatorUI inventory_animator;
    public SkillsAnimatorUI   skills_animator;

    public GameObject button_close_inventory;
    public GameObject LeftRightMask;
    public AnimatorSlideShopChestUI slide_shop_chest;

    public InsideAnchor next_hero;
    public InsideAnchor prev_hero;
    public InsideAnchor ava_content;

    public Rotate3DChar rotate_3d_char;

    // карточка героя отображается только тут. Что бы отобразить ее на другом объекте нужно перенести hero_status
    // Не проивзодить никаких дестроев в коде этого файла
    public tk2dTextMesh hero_status;

    public GameObject hero_lvl;
    [Tooltip("Body -> CommonFon -> AvaPos -> AvaContentInfo -> ExpPointsBar")]
    public GameObject hero_exp;
    GameObject hero_ccui;

    public List<FluentlyVisibleUI> fluently_list = new List<FluentlyVisibleUI>();
    public List<tk2dUIToggleButton> buttons = new List<tk2dUIToggleButton>();

    bool is_first_time_in = true;
    /// <summary>
    /// Target x offsets of the shop chest anchor; Awake replaces the normal value with the wide one
    /// on wide screens, so every later shop tween uses 668 there.
    /// </summary>
    Vector3 SHOP_CHEST_POS_VISIBLE_NORM = new Vector3(640f, 0f, 0f);
    Vector3 SHOP_CHEST_POS_VISIBLE_WIDE = new Vector3(668f, 0f, 0f);
    Vector3 SHOP_CHEST_POS_UNVISIBLE = new Vector3(0f, 0f, 0f);

    CharEditTabs tab_indx = CharEditTabs.INVENTORY;

    bool is_use_next_button_in_shop;
    /// <summary>
    /// Offsets that push the next hero button 50 units right and the previous button 50 units left
    /// when they are hidden; zero is their shown position.
    /// </summary>
    Vector3 un_visible_next_pos = new Vector3(50f, 0f, 0f);
    Vector3 un_visible_prev_pos = new Vector3(-50f, 0f, 0f);

    /// <summary>
    /// Tab buttons' anchor offset, captured on the first hide; zero means it has not been captured
    /// yet.
    /// </summary>
    Vector3 default_pos = Vector3.zero;
    Vector3 pos_for_shop_chest = new Vector3(180f, 281f, 15f);
    Vector3 pos_hero_status_default = new Vector3(180f, 240f, 15f);
    float scale_for_shop_chest = 1f;
    /// <summary>
    /// Hero status card scale while the shop is open; scale_for_shop_chest (1) is its scale on the
    /// normal view.
    /// </summary>
    float scale_hero_status_default = 0.75f; // Перед запуском игры
    Vector3 scale_exp_default = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Exp bar and class name collapse to this scale in shop mode, flattening x and y while keeping
    /// z.
    /// </summary>
    Vector3 scale_exp_min = new Vector3(0f, 0f, 1f);

    public bool isUseNextButtonInShop {
        get {
            return is_use_next_button_in_shop;
        }
    }

    void Awake() {
        if(!hero_lvl)
            Dbg.logErr("CharEditAnimator hero_exp is null! Use Body -> CommonFon -> AvaPos -> AvaContentInfo -> ExpPointsBar");
        // Wide screens keep the next/prev hero buttons visible in shop mode and use the wide chest
        // and avatar positions.
        is_use_next_button_in_shop = CommonFuncsView.isScreenWide;
        if(is_use_next_button_in_shop)
            SHOP_CHEST_POS_VISIBLE_NORM = SHOP_CHEST_POS_VISIBLE_WIDE;
        // Throws if ava_content has no CharacterClassNameUI child, because .gameObject is read
        // from the null result.
        hero_ccui = ava_content.GetComponentInChildren<CharacterClassNameUI>().gameObject;
    }

    /// <summary>
    /// On the first call it only disables the shop item colliders; each later call snaps the screen
    /// back to the non-shop layout with zero-length tweens.
    /// </summary>
    public void refreshToDefault() {
        if(is_first_time_in) { // Это же не точно что перв. раз. При новом кеше например не первый раз
            is_first_time_in = false;
            Managers.charEditPanel().chest_chop.setActiveShopItemCollider(false);

            return;
        }

        slide_shop_chest.refresh();
        skills_animator.refresh();
        setVisibleTabsButtons(true, 0f);
        setVisibleButtonNextPrevHero(true, 0f);
        setTabButtonsClickEnable(true);

        if(is_active_shop_chest) {
            main_script.chest_chop.refreshShopChest(false);
            // The zero full time also skips updateParams in the close method.
            onAnimateDeActiveShopChest(0f, 0f);
        } else { // Скилы не в проверку. Возможно это вреой молоткиов бежит. Посел того как не получилось через их есть апгрейды. Тут если скилы то этот инвентарь должен закрыться
            if(tab_indx == CharEditTabs.INVENTORY) // Может была загрузка новой инфы при которой остался заряд для этого инвентаря, потому выключаем 
                onAnimateDeActiveShopChest(0f, 0f);
        }
    }

    /// <summary>
    /// Locks tab buttons, the skill image revert button and the hero switch buttons together while
    /// a skill-up animation plays, and unlocks them together.
    /// </summary>
    public void setBlockForSkillUpAnimation(bool is_block) {
        setTabButtonsClickEnable(!is_block);
        skills_animator.is_can_use_button_revert_to_skills_img = !is_block;
        setCanClickButtonNextPrevHero(!is_block);
    }

    public void setTabButtonsClickEnable(bool is_enable) {
        foreach(tk2dUIToggleButton b in buttons) {
            b.isBlockClickEvent = !is_enable;
        }
    }

    /// <summary>
    /// Needs at least four buttons; the first tab has no level gate. The tooltip flag is true while
    /// the player is below the level, e.g. at level 6 tabs 1 is open but tabs 2 and 3 show their
    /// tooltip.
    /// </summary>
    void checkTabButtonsNeedLevel() {
        buttons[1].initTolltip(string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, (short)5), !GlobalCache.p_viewer.hasNeededLevel(5));
        buttons[2].initTolltip(string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, (short)7), !GlobalCache.p_viewer.hasNeededLevel(7));
        buttons[3].initTolltip(string.Format(BaseS.AVAILABLE_FROM_LVL_SQUAD, (short)8), !GlobalCache.p_viewer.hasNeededLevel(8));
    }

    public CharEditTabs getOpenTab {
        get {
            return tab_indx;
        }
    }

    void changeTab(int tab_indx, float interval) {
        Dbg.log("onChangeTab to " + tab_indx);
        this.tab_indx = (CharEditTabs)tab_indx;
        if(this.tab_indx == CharEditTabs.INVENTORY) {
            inventory_animator.setInventoryToDefaultPosition();
        }

        // Only tabs 0 to 2 have a fade entry, so fluently_list needs at least three items and tab
        // 3 starts no fade.
        if((int)this.tab_indx < 3) // Сделано так, что бы стирать лишнюю инфу перед анимацией (Например уровень героя на 2 табе)
            fluently_list[tab_indx].OnStartAnimate(interval);
        UIEventManager.heroInfoChangedTab.Invoke(tab_indx);
    }

    public void onChange(int tab_indx) {
        changeTab(tab_indx, CharEditAnimateConst.instance.interval_appearance_of_objects_at_change_tabs);
    }

    bool is_active_shop_chest = false;
    public bool isActiveShopChest {
        get {
            return is_active_shop_chest;
        }
    }

    /// <summary>
    /// Coroutines stop when the GameObject is deactivated, so a pending reset of the in-progress
    /// flag could be lost; clearing the flags here stops the lock from staying on after
    /// re-enabling.
    /// </summary>
    void OnEnable() {
        is_change_inventory_progress = false;
        is_active_shop_chest = false;
        checkTabButtonsNeedLevel();
    }

    /// <summary>
    /// Class-level durations; the open/close methods take parameters of the same names that hide
    /// these, so only tweenScaleAvatar reads animate_full_time.
    /// </summary>
    const float animate_full_time = 0.8f;
    const float animate_move_time = 0.5f;
    /// <summary>
    /// Set from outside to stop the shop from being closed; opening ignores it.
    /// </summary>
    public bool is_block_click_close_inventory = false;
    bool is_change_inventory_progress = false;

    public void onAnimateActiveShopChest() {
        onAnimateActiveShopChest(CharEditAnimateConst.instance.full_animate_time_active_deactive_shop, CharEditAnimateConst.instance.move_animate_time_active_deactive_shop);
        // Listeners get false now and true after the full animation time.
        UIEventManager.heroInfoOpenShop.Invoke(false);
        Managers.audioManager().playUI(SoundUIId.DLG_SHOP_OPEN);
    }

    void onAnimateActiveShopChest(float animate_full_time, float animate_move_time) {
        // A second request during an open or close tween is dropped until the delayed callback
        // clears the flag.
        if(is_change_inventory_progress)
            return;
        is_change_inventory_progress = true;
        onShowStatsCont(false, animate_move_time);

        setVisibleShopChest(true, animate_move_time);

        setVisibleTabsButtons(false, animate_move_time);
        // On narrow screens the hero switch buttons slide away to make room; on wide ones they
        // stay.
        if(!is_use_next_button_in_shop)
            setVisibleButtonNextPrevHero(false, animate_move_time);
        inventory_animator.onAnimateToLine(animate_full_time, animate_move_time, 0.04f);
        StartCoroutine(TweenUI.waitAndDo(0f, delegate {
            button_close_inventory.SetActive(true);
        }));

        StartCoroutine(TweenUI.waitAndDo(animate_full_time, delegate {
            is_change_inventory_progress = false;
        }));

        setTabButtonsClickEnable(false);
        // Avatar tweens run for two thirds of the move time, e.g. 0.5 gives about 0.333.
        tweenScaleAvatar(false, animate_move_time - animate_move_time / 3f);
        tweenHeroStatusMode(true, animate_move_time);

        main_script.updateShopCanBuy();

        // Set before the delayed callbacks, so isActiveShopChest already reads true while the
        // tween runs.
        is_active_shop_chest = true;
        // Запрещаем возможность покупки во время анимации, после нее разрешаем
        Managers.charEditPanel().chest_chop.setActiveShopChestCollider(false);
        // Запрещаем возможность свапа во время анимации, после нее разрешаем в проверках
        StartCoroutine(TweenUI.waitAndDo(animate_full_time, delegate {
            Managers.charEditPanel().chest_chop.setActiveShopChestCollider(true);
        }, 1)); // Паказываем следующие объекты даже если не закончат анимировать

        StartCoroutine(TweenUI.waitAndDo(animate_full_time, delegate {
            UIEventManager.heroInfoOpenShop.Invoke(true);
        }, 1)); // Отобразить через время анимации
    }

    public void onAnimateDeActiveShopChest() {
        onAnimateDeActiveShopChest(CharEditAnimateConst.instance.full_animate_time_active_deactive_shop, CharEditAnimateConst.instance.move_animate_time_active_deactive_shop);
    }

    void onAnimateDeActiveShopChest(float animate_full_time, float animate_move_time) {
        if(is_change_inventory_progress || is_block_click_close_inventory)
            return;
        is_change_inventory_progress = true;
        // Stats come back at once, unlike opening, where they hide over the move time.
        onShowStatsCont(true, 0f);

        setVisibleShopChest(false, animate_move_time);
        setVisibleTabsButtons(true, animate_move_time);
        setVisibleButtonNextPrevHero(true, animate_move_time);

        inventory_animator.onAnimateToDefault(animate_full_time, animate_move_time);
        button_close_inventory.SetActive(false);
        StartCoroutine(TweenUI.waitAndDo(animate_full_time, delegate {
            is_change_inventory_progress = false;
        }));

        setTabButtonsClickEnable(true);
        tweenScaleAvatar(true, animate_move_time - animate_move_time / 3f);
        tweenHeroStatusMode(false, animate_move_time);
        is_active_shop_chest = false;

        // The instant reset from refreshToDefault passes zero, so it does not refresh the panel
        // parameters.
        if(animate_full_time != 0f)
            Managers.charEditPanel().updateParams();

        // Запрещаем возможность покупки во время анимации, после нее разрешаем
        Managers.charEditPanel().chest_chop.setActiveShopItemCollider(false);
        // Запрещаем возможность свапа во время анимации
        Managers.charEditPanel().animator.inventory_animator.setActiveInventoryCollider(false);
        // Clicks on the hero switch buttons stay off until the full animation time has passed.
        setCanClickButtonNextPrevHero(false);
        StartCoroutine(TweenUI.waitAndDo(animate_full_time, delegate {
            setCanClickButtonNextPrevHero(true);
        }));
    }

    public void setVisibleButtonNextPrevHero(bool is_visible, float time = 0.6f) {
        if(is_visible) {
            // The buttons slide in from their hidden offsets to zero; each tween's end callback
            // and the timed callback below turn the colliders back on.
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(next_hero, un_visible_next_pos, Vector3.zero, time, 0f, delegate {
                next_hero.GetComponent<BoxCollider>().enabled = true;
            }));
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(prev_hero, un_visible_prev_pos, Vector3.zero, time, 0f, delegate {
                prev_hero.GetComponent<BoxCollider>().enabled = true;
            }));
            StartCoroutine(TweenUI.waitAndDo(time, delegate {
                setCanClickButtonNextPrevHero(true);
            })); // Ждем время твина и включаем возможность это делать
        } else {
            // Colliders go off before the slide out, so a moving button cannot be clicked.
            setCanClickButtonNextPrevHero(false);
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(next_hero, Vector3.zero, un_visible_next_pos, time));
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(prev_hero, Vector3.zero, un_visible_prev_pos, time));
        }
    }

    public void setCanClickButtonNextPrevHero(bool is_can_click) {
        next_hero.GetComponent<BoxCollider>().enabled = is_can_click;
        prev_hero.GetComponent<BoxCollider>().enabled = is_can_click;
    }

    void setVisibleTabsButtons(bool is_visible, float time = 0.6f) {
        if(is_visible) {
            // Showing before any hide has captured the offset does nothing.
            if(default_pos == Vector3.zero) {
                return;
            }
            Vector3 from = buttons_cont.xyz_offset;
            Vector3 to = default_pos;
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(buttons_cont, from, to, time, 0f, delegate {
                buttons_cont.forceUpdateAnchors();
            }));
        } else {
            // The anchor component is switched off while hiding; the show path only forces an
            // anchor update at the end of its tween.
            buttons_cont.enabled = false;
            if(default_pos == Vector3.zero) {
                default_pos = buttons_cont.xyz_offset;
            }
            Vector3 to = default_pos;
            // Only y changes, e.g. offset (10, -20, 0) moves to (10, 50, 0).
            to.y = 50f;
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(buttons_cont, default_pos, to, time));
        }
    }

    public void onShowStatsCont(bool is_activ, float time = 0.5f) {
        StartCoroutine(TweenUI.setActiveObj(stats_cont, is_activ, time));
    }

    void setVisibleShopChest(bool is_visible, float time = 0.6f) {
        if(is_visible) {
            // Slides along x between 0 and 640, or 668 on wide screens.
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(shop_chest, SHOP_CHEST_POS_UNVISIBLE, SHOP_CHEST_POS_VISIBLE_NORM, time));
        } else {
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(shop_chest, SHOP_CHEST_POS_VISIBLE_NORM, SHOP_CHEST_POS_UNVISIBLE, time));
        }
    }

    void tweenHeroStatusMode(bool for_shop_chest, float time) {
        if(for_shop_chest) {
            // Both moves start from the card's current local position, so a tween cut short still
            // ends at the target.
            StartCoroutine(TweenUI.tweenGameObjInLocalPos(hero_status.gameObject, hero_status.transform.localPosition, pos_for_shop_chest, time));
        } else {
            StartCoroutine(TweenUI.tweenGameObjInLocalPos(hero_status.gameObject, hero_status.transform.localPosition, pos_hero_status_default, time));
        }

        if(for_shop_chest) {
            // Entering the shop shrinks the card from 1 to 0.75; leaving grows it back from 0.75
            // to 1.
            StartCoroutine(TweenUI.tweenScaleGameObj(hero_status.gameObject, scale_for_shop_chest, scale_hero_status_default, time));
        } else {
            StartCoroutine(TweenUI.tweenScaleGameObj(hero_status.gameObject, scale_hero_status_default, scale_for_shop_chest, time));
        }
    }

    /// <summary>
    /// False shrinks the avatar for shop mode and true restores it. The default avatar scale takes
    /// 0.8 from the class constant animate_full_time.
    /// </summary>
    public void tweenScaleAvatar(bool is_increase, float time = 0.4f) {
        const float scale_in_shop = 0.45f;
        const float def_scale = animate_full_time;
        const float def_scale_lvl = 1f;
        const float def_scale_lvl_inv = 2f;
        Vector3 start_coord = new Vector3(11f, -1f);
        Vector3 coord_for_shop = new Vector3(40, -1);

        Vector3 in_space = new Vector3(7f, 11f);
        if(is_increase) {
            // Restoring grows the avatar 0.45 to 0.8, moves it to (7, 11), shrinks the level 2 to
            // 1 and unfolds exp and class name.
            StartCoroutine(TweenUI.tweenScaleGameObj(ava_content.gameObject, scale_in_shop, def_scale, time));
            StartCoroutine(TweenUI.tweenInsideAnchorOptimized(ava_content, ava_content.xyz_offset, in_space, time));

            StartCoroutine(TweenUI.tweenScaleGameObj(hero_lvl, def_scale_lvl_inv, def_scale_lvl, time));
            StartCoroutine(TweenUI.tweenScaleGameObj(hero_exp, scale_exp_min, scale_exp_default, time));
            StartCoroutine(TweenUI.tweenScaleGameObj(hero_ccui, scale_exp_min, scale_exp_default, time));
        } else {
            StartCoroutine(TweenUI.tweenScaleGameObj(ava_content.gameObject, def_scale, scale_in_shop, time));
            // In shop mode the avatar goes to x 40 on wide screens, where the next/prev buttons
            // stay, and to x 11 otherwise.
            if(is_use_next_button_in_shop) {
                StartCoroutine(TweenUI.tweenInsideAnchorOptimized(ava_content, ava_content.xyz_offset, coord_for_shop, time));
            } else {
                StartCoroutine(TweenUI.tweenInsideAnchorOptimized(ava_content, ava_content.xyz_offset, start_coord, time));
            }

            // The level label doubles in size while exp bar and class name collapse to zero width
            // and height.
            StartCoroutine(TweenUI.tweenScaleGameObj(hero_lvl, def_scale_lvl, def_scale_lvl_inv, time));
            StartCoroutine(TweenUI.tweenScaleGameObj(hero_exp, scale_exp_default, scale_exp_min, time));
            StartCoroutine(TweenUI.tweenScaleGameObj(hero_ccui, scale_exp_default, scale_exp_min, time));
        }
    }

    #region Для таба сдвигаемого инвентаря

    public int curActiveShopChestTab {
        get {
            return slide_shop_chest.curActiveTab;
        }
    }

    public ShopIdx curActiveShopIdx {
        get {
            return chestTabToShopIdx(slide_shop_chest.curActiveTab);
        }
    }

    /// <summary>
    /// Shop tab 0 is the all-items tab; any other tab n maps to ShopIdx value n - 1, e.g. tab 3
    /// gives value 2.
    /// </summary>
    public static ShopIdx chestTabToShopIdx(int cur_tab) {
        ShopIdx itm = (ShopIdx)cur_tab;
        if(cur_tab == 0)
            itm = ShopIdx.SHOP_ALL;
        else
            itm -= 1;
        return itm;
    }

    bool is_block_slide_shop_chest = false;
    /// <summary>
    /// While set, slideShopChestTo and the next/previous tab tweens do nothing;
    /// slideShopChestToWithotBlock still works.
    /// </summary>
    public void setBlockSlideShopChest(bool is_block) {
        is_block_slide_shop_chest = is_block;
    }

    public void slideShopChestTo(int tab_idx) {
        if(is_block_slide_shop_chest)
            return;
        // The third argument is true here and false in slideShopChestToWithotBlock, the only
        // difference between the two methods.
        slide_shop_chest.tweenToTab(tab_idx, CharEditAnimateConst.instance.animate_time_slide_shop_tab, true);
    }

    public void slideShopChestToWithotBlock(int tab_idx) {
        slide_shop_chest.tweenToTab(tab_idx, CharEditAnimateConst.instance.animate_time_slide_shop_tab, false);
    }

    public void tweenToPlusPlusTab() {
        if(is_block_slide_shop_chest)
            return;
        slide_shop_chest.tweenToPlusPlusTab(CharEditAnimateConst.instance.animate_time_slide_shop_tab);
    }

    public void tweenToMinusMinusTab() {
        if(is_block_slide_shop_chest)
            return;
        slide_shop_chest.tweenToMinusMinusTab(CharEditAnimateConst.instance.animate_time_slide_shop_tab);
    }
    #endregion

}
