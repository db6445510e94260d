/*
 * Drives tutorial hint fingers on the brigade screen. It can point at a button, a unit in a
 * brigade slot or a reserve avatar, and it runs two guided flows: calling a new hero from the
 * reserve, and dragging a hero into a brigade slot. Each flow is turned on by a property setter
 * that blocks scrolling and subscribes to UI events. The handlers advance the hint step by step,
 * and turning the property off unsubscribes and completes the task. When the wanted avatar is not
 * in the current scroll list, the finger points at the scroll-mode button, and brigadeChangedTab
 * resumes the pending flow after the tab changes. OnDisable restores input.
 */
using UnityEngine;

public class BrigadePanelTutorial : TutorialBase {

bool is_show_helper_call_unit = false;
bool is_show_helper_move_unit = false;

/// <summary>
/// Target slot of the drag flow, read again by the drag/drop handlers and when the flow resumes
/// after a tab change.
/// </summary>
UnitPos move_unit_pos   = UnitPos.POS_RESERVE;

#region MONO BEHAVIOUR
protected override void OnDisable() {
    base.OnDisable();
    unblockedAll();
}
#endregion

    /// <summary>
    /// Включаем управление обратно.
    /// </summary>
    void unblockedAll() {
        Managers.brigadePanel().setAllowScrolling(true);
        Managers.brigadeController().setBlockDragClickAll(false, false);
        Managers.brigadeController().getHeroBrigadeZapas().setBlockDragClick(false, false);
        Managers.brigadePanel().getAvaTransform(0).GetComponentInChildren<CharAvaUI>().setAvaTapBlock(true);
    }

    /// <summary>
    /// Turning off the flags goes through the setters, so each flow unsubscribes and completes its
    /// task; the move flow also unblocks input.
    /// </summary>
    public void onReconnect() {
        showHelperCallUnit = false;
        showHelperMoveUnit = false;
    }

    public void helperClickBtnClose(FingerId finger_id) {
        // Passes a lambda that repeats this exact call, and returns when initialize reports false.
        // The same pattern is used by the other public helpers.
        if (!initialize(() => helperClickBtnClose(finger_id))) return;

        ButtonScript button_close = Managers.brigadePanel().GetComponent<SceneBase>().getButtonScript;
        addHelperFinger(string.Empty, button_close, finger_id, "SceneLayer");
    }

    public void helperClickBtnMission(FingerId finger_id) {
        if (!initialize(() => helperClickBtnMission(finger_id))) return;

        addHelperFinger(string.Empty, Managers.brigadePanel().getBtnFastManu(), finger_id, "SceneLayer", true);
    }

    public void helperClickBtnChangeScrollMode(FingerId finger_id) {
        if (!initialize(() => helperClickBtnChangeScrollMode(finger_id))) return;

        // Each call adds a subscription; brigadeChangedTab removes one when it fires.
        UIEventManager.brigadeChangedTab += brigadeChangedTab;

        ButtonScript btn = Managers.brigadePanel().getButtonFromScrollMode();
        addHelperFinger("TUTORIAL_CHANGE_TO_FAR", btn, finger_id, "SceneLayer", true);
    }

    public void helperClickForUnit(BarrackItemId barrack_item_id, FingerId finger_id) {
        if (!initialize(() => helperClickForUnit(barrack_item_id, finger_id) )) return;

        // The existing finger with this id is removed first, and the id is stored for later steps
        // such as the scroll-mode hint.
        Managers.tutorialPanel().deleteHelperFinger(finger_id, true);
        this.finger_id = finger_id;
        // With no specific unit given, it points at the first brigade unit, or, if the brigade is
        // empty, at the first reserved unit, which must then exist.
        if (barrack_item_id == BarrackItemId.NONE) {
            if (GlobalCache.p_viewer.brigadeUnitsCount > 0) {
                helperClickUnitInBrigade(GlobalCache.p_viewer.allBrigadeUnits()[0].basic_data.posInBrigade);
            } else {
                helperClickUnitInReserve(GlobalCache.p_viewer.allReservedUnits()[0].barrackItemId);
            }
        } else {
            UnitHero unit = GlobalCache.p_viewer.findUnitByBarrackId(barrack_item_id);
            // With no unit found for the id, the avatar index overload is called directly, without
            // the scroll-list check.
            if (unit == null) helperClickUnitInReserve(Managers.brigadePanel().getAvaIdxByBarrackItemId(barrack_item_id));
            else {
                if (unit.inBrigade) {
                    helperClickUnitInBrigade(unit.basic_data.posInBrigade);
                }
                else {
                    helperClickUnitInReserve(barrack_item_id);
                }
            }
        }
    }

    void helperClickUnitInBrigade(UnitPos unit_pos) {
        HeroBrigade hero_brigade = Managers.brigadeController().getInstanceHeroFromBrigade(unit_pos);

        // Input is blocked only while the scripted tutorial plays, and the highlighted hero gets
        // its own block settings.
        if (Managers.tutorialManager().playTutorial) {
            Managers.brigadeController().setBlockDragClickAll(true, true);
            hero_brigade.setBlockDragClick(true, false);
        }

        var unit_transform = hero_brigade.getUnitTransform();
        addHelperFinger("TUTORIAL_SHOW_HERO_INFO", null, unit_transform, TutorialPanel.SIZE_BATTLE_UNIT, false);
    }

    void helperClickUnitInReserve(BarrackItemId barrack_item_id) {
        bool has_scroll_unit = Managers.brigadePanel().checkScrollHasUnit(barrack_item_id);

        // If the avatar is in the current list, it points at it by index; otherwise it asks the
        // player to switch scroll mode.
        if (has_scroll_unit) helperClickUnitInReserve(Managers.brigadePanel().getAvaIdxByBarrackItemId(barrack_item_id));
        else {
            helperClickBtnChangeScrollMode(finger_id);
        }
    }

    void helperClickUnitInReserve(int ava_idx) {
        var unit_transform = Managers.brigadePanel().getAvaTransform(ava_idx);
        addHelperFinger("TUTORIAL_CALL_HERO", unit_transform, null, TutorialPanel.SIZE_SQUARE_100, true);
        // Re-enables reserve drag/click and sets the tap block on the pointed avatar after placing
        // the finger.
        Managers.brigadeController().getHeroBrigadeZapas().setBlockDragClick(false, false);
        unit_transform.GetComponentInChildren<CharAvaUI>().setAvaTapBlock(true);
    }

    void helperClickMoveHero(BarrackItemId barrack_item_id, UnitPos unit_pos) {
        bool has_scroll_unit = Managers.brigadePanel().checkScrollHasUnit(barrack_item_id);

        // The old finger is removed even when the avatar is missing, so only the scroll-mode hint
        // remains.
        deleteHelperFinger();

        if (has_scroll_unit) {
            Transform unit_transform_ava = Managers.brigadePanel().getAvaTransform(Managers.brigadePanel().getAvaIdxByBarrackItemId(barrack_item_id));
            Transform brigade_pos_transform = Managers.brigadeController().getInstanceHeroFromBrigade(unit_pos).transform;
                // Plays a drag animation from the reserve avatar to the brigade slot, then changes
                // the block settings on that avatar and on the reserve.
                addHelperAnimation2dto3d("TUTORIAL_DRAG_HERO", unit_transform_ava, brigade_pos_transform, TutorialPanel.SIZE_SQUARE_100, true);

                unit_transform_ava.GetComponentInChildren<CharAvaUI>().setAvaTapBlock(false);
                Managers.brigadeController().getHeroBrigadeZapas().setBlockDragClick(false, true);
        }
        else {
            helperClickBtnChangeScrollMode(finger_id);
        }
    }

    void helperClickMoveHeroDrag(UnitPos unit_pos) {
        deleteHelperFinger();
        // Once the drag has started, the animation stops and the finger points at the target slot
        // for the drop.
        Managers.tutorialPanel().stopTutorialAnimation();

        var unit_brigade_transform = Managers.brigadeController().getInstanceHeroFromBrigade(unit_pos).transform;
        addHelperFinger("TUTORIAL_DROP_HERO", null, unit_brigade_transform, TutorialPanel.SIZE_BTN_MISSION, false);
    }

    public void helperNewHero() {
        if (Managers.tutorialManager().playTutorial) {
            Managers.brigadeController().setBlockDragClickAll(true, true);
            Managers.tutorialManager().blockTutorialPanel();
        }

        // These two handlers stay attached until brigadeNewHeroClickBtn removes them.
        UIEventManager.brigadeNewHeroShowBtn += brigadeNewHeroShowBtn;
        UIEventManager.brigadeNewHeroClickBtn += brigadeNewHeroClickBtn;
    }

    public void showHelperCallUnitHero() {
        Managers.brigadePanel().setScrollToBegin();
        // The guard keeps the setter from subscribing twice when this is re-entered by
        // initializeDelay or brigadeChangedTab.
        if (!showHelperCallUnit) showHelperCallUnit = true;

        if (!initializeDelay(showHelperCallUnitHero)) return;

        // The target is the hero from the help-road data, not a parameter.
        helperClickUnitInReserve(Managers.helpManager().helpRoadStruct.barrack_item_id);
    }

    bool showHelperCallUnit {
        get {
            return is_show_helper_call_unit;
        }

        set {
            is_show_helper_call_unit = value;
            if (is_show_helper_call_unit) {
                Managers.brigadePanel().setAllowScrolling(false);
                UIEventManager.brigadeCallHeroClickBtn += brigadeCallHeroClickBtn;
                // Both flows switch the finger id to HELP_HERO_INFO when turned on.
                finger_id = FingerId.HELP_HERO_INFO;
            }
            else {
                UIEventManager.brigadeCallHeroClickBtn -= brigadeCallHeroClickBtn;
                completeTask();
            }
        }
    }

    public void showHelperMoveUnitHero(UnitPos unit_pos) {
        Managers.brigadePanel().setScrollToBegin();
        if (!showHelperMoveUnit) showHelperMoveUnit = true;

        if (!initializeDelay(() => showHelperMoveUnitHero(unit_pos))) return;

        // Stored before the drag hint, so the drag/drop handlers and a later tab change use the
        // same slot.
        move_unit_pos = unit_pos;

        helperClickMoveHero(Managers.helpManager().helpRoadStruct.barrack_item_id, move_unit_pos);
    }



    bool showHelperMoveUnit {
        get {
            return is_show_helper_move_unit;
        }

        set {
            is_show_helper_move_unit = value;
            if (is_show_helper_move_unit) {
                Managers.brigadePanel().setAllowScrolling(false);
                UIEventManager.brigadeWasDragHero += brigadeWasDragHero;
                UIEventManager.brigadeWasDropHero += brigadeWasDropHero;
                finger_id = FingerId.HELP_HERO_INFO;
            }
            else {
                UIEventManager.brigadeWasDragHero -= brigadeWasDragHero;
                UIEventManager.brigadeWasDropHero -= brigadeWasDropHero;
                completeTask();

                // Ending the move flow blocks the tutorial panel during the scripted tutorial and
                // then restores all brigade input.
                if (Managers.tutorialManager().playTutorial) Managers.tutorialManager().blockTutorialPanel();
                unblockedAll();
            }
        }
    }
    #region EVENTS
    void brigadeChangedTab() {
        // One-shot: it detaches on the first tab change, then resumes in priority order: the call
        // flow, then the move flow, then the help-road unit if one is set.
        UIEventManager.brigadeChangedTab -= brigadeChangedTab;
        deleteHelperFinger();
        
        if (showHelperCallUnit) showHelperCallUnitHero();
        else if (showHelperMoveUnit) showHelperMoveUnitHero(move_unit_pos);
        else if (Managers.helpManager().helpRoadStruct.barrack_item_id != BarrackItemId.NONE) helperClickForUnit(Managers.helpManager().helpRoadStruct.barrack_item_id, FingerId.HELP_ROAD);
    }
    #region SHOW HELP CALL UNIT
    void brigadeCallHeroClickBtn() {
        helperNewHero();
    }

    void brigadeNewHeroShowBtn() {
        ButtonScript button_ok = Managers.brigadePanel().new_hero_ui.getButtonOk;
        addHelperFinger(string.Empty, button_ok, finger_id, "SceneLayer");
    }

    void brigadeNewHeroClickBtn() {
        UIEventManager.brigadeNewHeroShowBtn -= brigadeNewHeroShowBtn;
        UIEventManager.brigadeNewHeroClickBtn -= brigadeNewHeroClickBtn;
        // The click ends the call flow and moves the scripted tutorial to its next task; outside
        // the tutorial it only ends the flow.
        if (showHelperCallUnit) showHelperCallUnit = false;
        if (!Managers.tutorialManager().playTutorial) return;
        Managers.tutorialManager().changeTutorialTaskToNext();
    }
#endregion

    void brigadeWasDragHero() {
        helperClickMoveHeroDrag(move_unit_pos);
        Managers.brigadeController().highLightPos(move_unit_pos, true);
    }

    void brigadeWasDropHero() {
        // If the help-road hero did not land in the target slot, the drag hint restarts and the
        // slot highlight is removed; otherwise the move flow ends.
        if (!Managers.brigadeController().hasUnitHeroInPos(move_unit_pos, Managers.helpManager().helpRoadStruct.barrack_item_id)) {
            helperClickMoveHero(Managers.helpManager().helpRoadStruct.barrack_item_id, move_unit_pos);
            Managers.brigadeController().highLightPos(move_unit_pos, false);
        }
        else {
            showHelperMoveUnit = false;
        }
    }

#endregion
}
