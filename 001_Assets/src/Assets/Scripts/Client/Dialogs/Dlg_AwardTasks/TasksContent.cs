/*
 * Fills a scrollable grid with TaskItemUI rows, putting done tasks first and then tasks still to
 * do. Each init despawns the previous rows, spawns one row per entry on the dialog's sorting
 * layer, and only then recomputes the grid positions and scroll length. Rows are also despawned
 * when the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class TasksContent : MonoBehaviour {
    private DlgBase dlg_base;
    tk2dUIScrollableArea scroll;
    GridLayout gl_content;

	void Awake () {
        dlg_base = GetComponentInParent<DlgBase>();
        scroll = GetComponent<tk2dUIScrollableArea>();
        gl_content = scroll.contentContainer.GetComponent<GridLayout>();
	}

    void OnDisable() {
        MonoBehaviourExpands.myDespawnItems(this, gl_content);
    }

    public void init(List<AwardInfoForOrder> done_list, List<AwardInfoForOrder> todo_list) {
        MonoBehaviourExpands.myDespawnItems(this, gl_content);
        addTaskItems(done_list);
        addTaskItems(todo_list);
        gl_content.updatePosAndContentLength(scroll);
    }

    void addTaskItems(List<AwardInfoForOrder> aifo_list) {
        TaskItemUI task_item = null;
        foreach ( AwardInfoForOrder aifo in aifo_list ) {
            task_item = MonoBehaviourExpands.mySpawnItem(this, ItemsUIIds.TASK_ITEM, gl_content.transform, dlg_base.sorting_layer_name).
                GetComponent<TaskItemUI>();
            // Each row shows the next level after the one already obtained. For example,
            // award_level_got 2 gives a row for level 3.
            byte level = (byte)(aifo.award_level_got + 1);
            task_item.init(aifo.award_id, level, aifo.isAwardDone);
            task_item.GetComponent<tk2dUIItem>().UpdateParent();
        }
    }
}
