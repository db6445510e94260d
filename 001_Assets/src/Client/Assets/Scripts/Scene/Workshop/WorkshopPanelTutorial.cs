/*
 * Runs two workshop tutorial hints with a helper finger: one guides the player to order and
 * collect a given stone, the other to buy a locked slot. Each hint is switched on through a
 * private property. Its setter subscribes to the UI events that move the hint forward, and
 * switching it off unsubscribes them and completes the task. Event handlers and dialog closes call
 * the show methods again, so the finger is placed again on the next relevant control.
 */
using UnityEngine;

public class WorkshopPanelTutorial : TutorialBase
{
    private bool        is_show_helper_buy_stone = false;
    private bool        is_show_helper_buy_slot = false;
    private StoneType   need_buy_stone_type;

    public void helperClickBtnClose(FingerId finger_id)
    {
        // If initialization is not ready this returns, passing a lambda that repeats this same
        // call.
        if (!initialize(() => helperClickBtnClose(finger_id))) {
            return;
        }

        ButtonScript bs = Managers.workshopPanel().GetComponent<SceneBase>().getButtonScript;
        addHelperFinger(string.Empty, bs, finger_id, "SceneLayer", false); 
    }

    public void showHelperStone(StoneType stone_type)
    {
        if (!initializeDelay(() => showHelperStone(stone_type))) {
            return;
        }

        need_buy_stone_type = stone_type;

        // The guard keeps the event handlers from being added twice when this method runs again
        // from an event or a dialog close.
        if (!showHelperBuyStone) {
            showHelperBuyStone = true;
        }

        // Order of checks: if the stone already has a slot that is working or done, the finger
        // goes to its speed-up button. Otherwise a free slot gets the finger on the stone. With
        // neither, the hint ends.
        if (!checkHasWorkingOrDoneStone(true)) {
            if (checkHasFreeSlots()) {
                helperWorkshopStone();
            } else {
                showHelperBuyStone = false;
            }
        }        
    }
    private bool showHelperBuyStone
    {
        get { return is_show_helper_buy_stone; }
        set {
            is_show_helper_buy_stone = value;
            if (is_show_helper_buy_stone) {
                UIEventManager.workshopAddWork       += workshopAddWork;
                UIEventManager.workshopWorkDone      += workshopWorkDone;
                UIEventManager.workshopSelectStone   += workshopSelectStone;
                finger_id = FingerId.HELP_WORKSHOP;
            } else {
                UIEventManager.workshopAddWork       -= workshopAddWork;
                UIEventManager.workshopWorkDone      -= workshopWorkDone;
                UIEventManager.workshopSelectStone   -= workshopSelectStone;
                completeTask();
            }
        }
    }

    private bool checkHasFreeSlots() 
    {
        return Managers.workshopPanel().firstFreeSlot() != null;
    }

    private void helperWorkshopStone()
    {        
        WorkShopStoneUI stone=  Managers.workshopPanel().workShopStoneUI(need_buy_stone_type);
        addHelperFinger(string.Empty, stone.transform, (Transform)null, TutorialPanel.SIZE_SQUARE_100, true, "SceneLayer", false);
    }

    private void workshopSelectStone()
    {
        addHelperFinger(string.Empty, Managers.workshopPanel().btnAddWork, "SceneLayer", false);
    }

    private bool checkHasWorkingOrDoneStone(bool add_helper)
    {
        StoneSlotUI slot = Managers.workshopPanel().stoneSlotByType(need_buy_stone_type);
        if (slot != null && slot.isWork) {
            if (add_helper) {
                addHelperFinger(string.Empty, slot.btnSpeedUp, "SceneLayer", false);
            }          
            return true;
        }
        return false;
    }

    public void showHelperSlote()
    {
        if (!initializeDelay(() => showHelperSlote())) {
            return;
        }

        if (!showHelperBuySlot) {
            showHelperBuySlot = true;
        }

        // The slot hint ends at once when no slot can be opened or no locked slot exists.
        if (!checkHasCloseSlots()) {
            showHelperBuySlot = false;
        }
    }
    private bool showHelperBuySlot
    {
        get { return is_show_helper_buy_slot; }
        set {
            is_show_helper_buy_slot = value;
            if (is_show_helper_buy_slot) {
                UIEventManager.workshopOpenSlot += workshopOpenSlot;
                finger_id = FingerId.HELP_WORKSHOP;
            } else {
                UIEventManager.workshopOpenSlot -= workshopOpenSlot;
                completeTask();
            }
        }
    }

    private bool checkHasCloseSlots()
    {
        // Checks the model rule first, then points the finger at the first locked slot.
        if (!WorkshopModel.canOpenWorkshopSlot()) {
            return false;
        }       
           
        StoneSlotUI close_slot = Managers.workshopPanel().firstClosedSlot();
        if (close_slot != null) {
            addHelperFinger(string.Empty, close_slot.transform, (Transform)null, TutorialPanel.SIZE_WORKSHOP_SLOT, true, "SceneLayer", false);
            return true;
        } else {
            return false;
        }
    }

    //======================

    private void workshopAddWork()
    {
        showHelperStone(need_buy_stone_type);
    }

    private void workshopWorkDone(StoneType stone_type)
    {
        // Collecting the wanted stone ends the hint; any other finished stone places the finger
        // again.
        if (stone_type == need_buy_stone_type) {
            showHelperBuyStone = false;
        } else {
            showHelperStone(need_buy_stone_type);
        }
    }

    private void workshopOpenSlot()
    {
        showHelperBuySlot = false;
    }
        
    protected override void dlgOpen(DlgBase dlg_base)
    {
        base.dlgOpen(dlg_base);
        // The speed-up dialog gets the normal dialog helper only while the stone hint runs; every
        // other dialog gets a close helper.
        if (dlg_base is DlgSpeedUpWork) {
            dlgSpeedUpWorkOpen(dlg_base);
        } else {
            addHelperCloseDlg(dlg_base);
        }
    }

    protected override void dlgClose(DlgBase dlg_base)
    {
        base.dlgClose(dlg_base);
        // After any dialog closes, whichever hint is still on resumes from its current step.
        if (showHelperBuyStone) {
            showHelperStone(need_buy_stone_type);
        } else if (showHelperBuySlot) {
            showHelperSlote();
        }
    }

    private void dlgSpeedUpWorkOpen(DlgBase dlg_base)
    {
        if (showHelperBuyStone) {
            dlgBaseOpen(dlg_base);
        }
    }
}
