/*
 * Dialog that lets the player order a given stone type until they hold a needed count. init stores
 * the type and count and opens the add-work view. When a work is added, the view swaps to a slot
 * that tracks that work. When a result arrives, the stone counter is redrawn, and the dialog
 * either closes after the stone animation or returns to the add-work view. Work events are
 * listened to only while the dialog is enabled.
 */
using UnityEngine;

public class DlgOrderStone : DlgBase
{
    private StoneType           stone_type = StoneType.STONE_TYPE_UNKNOWN;

    private StoneSlotUI         stone_slot;
    private AddWorkUI           add_work_ui;
    private tk2dTextMesh        tm_stones_count;

    private int                 need_count;

    //================

    protected override void Awake()
    {
        stone_slot = GetComponentInChildren<StoneSlotUI>(true);
        add_work_ui = GetComponentInChildren<AddWorkUI>(true);
        tm_stones_count = transform.Find("ContentDlg/UpperTextMesh").GetComponent<tk2dTextMesh>();

        base.Awake();
    }

    private void OnEnable()
    {
        ClientEventManagerWorks.onWorkAdded += onWorkAdded;
        ClientEventManagerWorks.onWorkResultGot += onWorkResultGot;
    }

    private void OnDisable()
    {
        ClientEventManagerWorks.onWorkAdded -= onWorkAdded;
        ClientEventManagerWorks.onWorkResultGot -= onWorkResultGot;
    }

    //================

    public void init(StoneType stone_type, int need_count)
    {
        this.stone_type = stone_type;
        this.need_count = need_count;
        setTitle(StoneItemUI.getStoneName(stone_type));

        // Starts on the add-work view; the slot is shown only after onWorkAdded supplies a work.
        showAddWork_HideStoneSlot(true);
        add_work_ui.open(stone_type);
        updateText();
    }

    private void showAddWork_HideStoneSlot(bool show_add_work)
    {
        stone_slot.gameObject.SetActive(!show_add_work);
        add_work_ui.gameObject.SetActive(show_add_work);
    }

    private void updateText()
    {
        int now_count = GlobalCache.p_viewer.stones_info.getStoneCount(stone_type);
        bool is_enough = GlobalCache.p_viewer.stones_info.hasStones(stone_type, need_count);
        // Green when the held count already reaches need_count and red otherwise, so 2 held of 5
        // needed is red.
        TextGradient tg = is_enough ? TextGradient.GREEN_LIGHT: TextGradient.RED_LIGHT;
        tk2dTextMeshExpands.textWith2Colors(tm_stones_count, DialogsS.DLG_NEED_STONES_UPPER_TEXT, tg, now_count, need_count);
    }

    private void onWorkResultGot(int work_id)
    {
        updateText();
        if (GlobalCache.p_viewer.stones_info.hasStones(stone_type, need_count)) {
            // The close waits for the returned animation delay, so the stone tween finishes before
            // the dialog goes away.
            float close_delay = stone_slot.animateGettingStoneOutsideWorkShop();
            StartCoroutine(TweenUI.waitAndDo(close_delay, () => closeDlg(), 0));
        } else {
            showAddWork_HideStoneSlot(true);
            add_work_ui.reDrawAfterGot();
        }
    }

    private void onWorkAdded(int work_id)
    {
        showAddWork_HideStoneSlot(false);
        stone_slot.setTodoWork(GlobalCache.p_viewer.works.getWork(work_id));
    }
}
