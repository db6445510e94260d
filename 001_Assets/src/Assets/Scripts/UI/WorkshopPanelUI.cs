/*
 * Drives the workshop panel: a row of stone buttons, a set of work slots, and an add-work view
 * that replaces the slots while a stone is selected. Awake finds the children, gives each stone
 * button its type and index, and subscribes events kept for the object's lifetime. Start and each
 * later OnEnable return to the slot view and redraw the slots from the viewer's works. Picking a
 * stone, directly or with the arrows, opens or retargets the add-work view. Adding a work closes
 * the view and fills the first free slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorkshopPanelUI : MonoBehaviour {
    tk2dTextMesh tm_title = null;
    GameObject go_close = null;
    GameObject go_revert = null;
    GameObject go_arrows_cont = null;
    GameObject shadows_cont = null;
    GameObject go_slots_cont = null;
    AddWorkUI add_work_ui = null;
    WorkShopStoneUI[] stone_items = null;
    StoneSlotUI[] stone_slots = null;
    /// <summary>
    /// Set in OnEnable from the cached viewer. The slot methods read it, so they need OnEnable to
    /// have run first.
    /// </summary>
    WorksHolder works = null;
    /// <summary>
    /// Index into stone_items of the stone selected now or last. The arrows wrap it around.
    /// </summary>
    int selected_number = 0;
    bool show_add_work = false;
    bool is_started = false;

    void Awake() {
        tm_title = transform.Find("Title01/TextTitle").GetComponent<tk2dTextMesh>();
        go_close = transform.Find("ButtonClose").gameObject;
        go_revert = transform.Find("ButtonRevert").gameObject;
        go_arrows_cont = transform.Find("Arrows").gameObject;
        shadows_cont = transform.Find("ContentStoneShadows").gameObject;
        go_slots_cont = transform.Find("ContentSlots").gameObject;
        add_work_ui = GetComponentInChildren<AddWorkUI>();
        go_arrows_cont.transform.Find("NextItem").GetComponent<tk2dUIItem>().OnDown += onDownkNext;
        go_arrows_cont.transform.Find("PrevItem").GetComponent<tk2dUIItem>().OnDown += onDownPrev;
        stone_items = GetComponentsInChildren<WorkShopStoneUI>(true);
        // Expects at least eight stone buttons in hierarchy order. Button i gets STONE_TYPE_i and
        // index i, so stone_items[number] finds the same button again.
        stone_items[0].init(StoneType.STONE_TYPE_0, 0);
        stone_items[1].init(StoneType.STONE_TYPE_1, 1);
        stone_items[2].init(StoneType.STONE_TYPE_2, 2);
        stone_items[3].init(StoneType.STONE_TYPE_3, 3);
        stone_items[4].init(StoneType.STONE_TYPE_4, 4);
        stone_items[5].init(StoneType.STONE_TYPE_5, 5);
        stone_items[6].init(StoneType.STONE_TYPE_6, 6);
        stone_items[7].init(StoneType.STONE_TYPE_7, 7);
        stone_slots = GetComponentsInChildren<StoneSlotUI>(true);
        // Subscribed once for the object's lifetime, unlike the work events in OnEnable, so these
        // handlers also run while the panel is disabled.
        ClientEventManagerWorks.onWorkshopSlotOpened += onWorkshopSlotOpened;
        go_revert.GetComponent<ButtonScript>().action_click += onClickRevert;
        SkyViewEventManager.onAddDlg += onAddDlg;
        SkyViewEventManager.closeDlg += closeDlg;
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    void OnEnable() {
        works = GlobalCache.p_viewer.works;
        ClientEventManagerWorks.onWorkAdded += onWorkAdded;
        ClientEventManagerWorks.onWorkResultGot += onWorkResultGot;
        // The first enable comes before Start, which does the same drawing, so only later enables
        // redraw here. Reopening always shows the slot view.
        if (is_started) {
            setActiveConts(false);
            drawSlots();
        }
    }

    void OnDisable() {
        ClientEventManagerWorks.onWorkAdded -= onWorkAdded;
        ClientEventManagerWorks.onWorkResultGot -= onWorkResultGot;
    }

    void Start() {
        setActiveConts(false);
        drawSlots();
        is_started = true;
    }

    void drawSlots() {
        // Slots fill in order: done works, then pending works by time, then free slots up to the
        // opened count, then closed slots. Example: 2 done, 1 pending and 5 opened of 8 give slots
        // 0-1 done, 2 pending, 3-4 free and 5-7 closed.
        List<Work> todo_works = works.todoWorksSortedByTime();
        List<Work> done_works = works.getWorksIsDone();
        int done_works_count = done_works.Count;
        int todo_works_count = todo_works.Count;
        for (int i = 0; i < done_works_count; ++i) {
            stone_slots[i].setDoneWork(done_works[i]);
        }
        for (int i = 0; i < todo_works_count; ++i) {
            stone_slots[i + done_works_count].setTodoWork(todo_works[i]);
        }
        int ws = works.workshop_slots;
        for (int i = todo_works_count + done_works_count; i < ws; ++i) {
            stone_slots[i].freeSlot();
        }
        // Each closed slot is told its own index.
        for (int i = ws; i < stone_slots.Length; ++i) {
            stone_slots[i].closeSlot((byte) i);
        }
        showHasFreeSlots();
    }

    public void setSelectedStone(int number, StoneType stone_type) {
        // The first pick opens the add-work view for this stone. While the view is open, a pick
        // moves the previous stone back and switches the view to the new type.
        if(!show_add_work) {
            setActiveConts(true);
            add_work_ui.open(stone_type);
        } else {
            stone_items[selected_number].tweenToOriginal();
            add_work_ui.other(stone_type);
        }
        selected_number = number;
        stone_items[selected_number].tweenToSelected();
        UIEventManager.workshopSelectStone();
    }

    /// <summary>
    /// Returns the first free slot in hierarchy order, or null when none is free. firstClosedSlot
    /// and stoneSlotByType below search the same way.
    /// </summary>
    public StoneSlotUI firstFreeSlot() {
        foreach (StoneSlotUI ss in stone_slots) {
            if (ss.isFree) {
                return ss;
            }
        }
        return null;
    }

    public StoneSlotUI firstClosedSlot() {
        foreach (StoneSlotUI ss in stone_slots) {
            if (ss.isClose) {
                return ss;
            }
        }
        return null;
    }

    public StoneSlotUI stoneSlotByType(StoneType stone_type) {
        foreach (StoneSlotUI ss in stone_slots) {
            if (ss.checkStoneType(stone_type)) {
                return ss;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the stone button for a type, or null if none matches.
    /// </summary>
    public WorkShopStoneUI workShopStoneUI(StoneType stone_type) {
        foreach (WorkShopStoneUI ws in stone_items) {
            if (ws.checkStoneType(stone_type)) {
                return ws;
            }
        }
        return null;
    }

    public ButtonScript btnAddWork {
        get {
            return add_work_ui.btnAddWork;
        }
    } 

    //////////////////////////////////////////////////////////////////////////////////////////////
    #region event handlers

    void onDownPrev() {
        // The arrows wrap around. Prev from index 0 goes to the last stone (7 with eight buttons),
        // and next from the last goes to 0.
        stone_items[selected_number].tweenToOriginal();
        if (selected_number > 0) {
            selected_number--;
        } else {
            selected_number = stone_items.Length - 1;
        }
        changeSelectedStone();
    }

    void onDownkNext() {
        stone_items[selected_number].tweenToOriginal();
        if (selected_number < stone_items.Length - 1) {
            selected_number++;
        } else {
            selected_number = 0;
        }
        changeSelectedStone();
    }

    void changeSelectedStone() {
        // The arrows are visible only while the add-work view is open, so this only switches its
        // stone type and never opens it.
        WorkShopStoneUI ws = stone_items[selected_number];
        ws.tweenToSelected();
        add_work_ui.other(ws.stoneType);
    }

    void onClickRevert() {
        closeAddWork();
    }

    void closeAddWork() {
        setActiveConts(false);
        // Each slot redraws its pending work as the slot view returns.
        Array.ForEach(stone_slots, delegate(StoneSlotUI stone_slot) {
            stone_slot.updateTodoWork();
        });
        stone_items[selected_number].tweenToOriginal();
    }

    void setActiveConts(bool show_add_work) {
        // The one switch between the two views. The add-work view, the arrows and the revert
        // button show together, while the slots and the close button show only when that view is
        // hidden.
        this.show_add_work = show_add_work;
        add_work_ui.gameObject.SetActive(show_add_work);
        go_arrows_cont.SetActive(show_add_work);
        go_slots_cont.SetActive(!show_add_work);
        go_close.SetActive(!show_add_work);
        go_revert.SetActive(show_add_work);
    }

    void onWorkshopSlotOpened() {
        // Expects workshop_slots to already count the new slot. Going from 4 to 5 opens
        // stone_slots[4].
        stone_slots[works.workshop_slots - 1].openSlot();
        showHasFreeSlots();
    }

    void onWorkAdded(int work_id) {
        Dbg.logFormat("WorkshopPanelUI.onWorkAdded()");
        // The add-work view closes first, so the slot view is showing when the new work lands in
        // the first free slot.
        closeAddWork();
        StoneSlotUI ss = firstFreeSlot();
        if(ss != null) {
            ss.setTodoWork(works.getWork(work_id));
            showHasFreeSlots();
        } else {
            Dbg.logErr("WorkshopPanelUI.onWorkAdded no free slots, work_id {0}, works.workshop_slots  {1}", 
                work_id,
                works.workshop_slots);
            // With no free slot, the whole slot layout is rebuilt from works instead.
            drawSlots();
        }
    }

    void onWorkResultGot(int work_id) {
        showHasFreeSlots();
    }

    void showHasFreeSlots() {
        // The shadows and every stone's plus icon follow whether any workshop slot is free.
        bool has_free_slots = works.hasFreeWorkshopSlots();
        shadows_cont.SetActive(has_free_slots);
        Array.ForEach(stone_items, delegate(WorkShopStoneUI stone) {
            stone.showPlusIcon(has_free_slots);
        });
    }

    void closeDlg(DlgBase dlg_base) {
        // The close button comes back only when no dialog remains open and the slot view is
        // showing, because the revert button takes its place in the add-work view.
        if(!Managers.dlgManager().AnyDlgOpened && !show_add_work) {
            go_close.SetActive(true);
        }
    }

    void onAddDlg() {
        // Any opened dialog hides the close button until closeDlg brings it back.
        go_close.SetActive(false);
    }
    
    void onChangeLanguage() {
        tm_title.text = WorkshopS.WORKSHOP_PASS;
    }

    #endregion

    private WorkshopPanelTutorial workshop_panel_tutorial = null;
    /// <summary>
    /// Adds the tutorial component on first use and returns that same one afterwards.
    /// </summary>
    public WorkshopPanelTutorial tutorial() {
        if (workshop_panel_tutorial == null) {
            workshop_panel_tutorial = gameObject.AddComponent<WorkshopPanelTutorial>();
        }
        return workshop_panel_tutorial;
    }
}
