/*
 * Awards tab of the person dialog. It lists up to 15 tasks, done ones first and then ones still to
 * do, in task items spawned from the pool and reused between calls. The HumanPerson overload
 * orders the person's tasks before listing them. The list overload fills items in order, hides the
 * leftovers and shows a no-tasks text when nothing was filled.
 */
using UnityEngine;
using ClientDataStructures;
using Controls;
using System.Collections.Generic;
using ClientDataStructures.StaticDataConfig;
using ClientDataStructures.PossibleTask;

public class ViewAnotherPersonAwardPart : MonoBehaviour
{
    DlgBase dlg_base;
    tk2dUIScrollableArea scroll;
    GridLayout gl_content;
    tk2dTextMesh txt_no_task;

    HumanPerson another_person;

    List<TaskItemSimpleUI> task_items = new List<TaskItemSimpleUI>();
    /// <summary>
    /// Limit on items filled per call, shared by the done and to-do lists together.
    /// </summary>
    byte TASKS_IN_LIST = 15;

    void Awake()
    {
        dlg_base = GetComponentInParent<DlgBase>();
        scroll = GetComponentInChildren<tk2dUIScrollableArea>();
        gl_content = scroll.contentContainer.GetComponent<GridLayout>();

        // Subscribed once in Awake rather than per enable; the immediate call sets the no-tasks
        // text.
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

	void OnEnable()
    {
		// Each time the tab is shown the list starts scrolled to the top.
		scroll.Value = 0.0f;
	}

    public void initTextNoTask(string no_task_name)
    {
        // Looked up lazily because onChangeLanguage calls this from Awake.
        if (txt_no_task == null)
            txt_no_task = transform.Find("ContentNoTasks/TextNoTasks").GetComponent<tk2dTextMesh>();
        txt_no_task.text = no_task_name;
    }

    public void init(HumanPerson person)
    {
        another_person = person;
        // срочным делом инициализируем порядок, иначе будет сбиваться=)
        another_person.awards_info.initTasksOrder();
        init(another_person.awards_info.doneSimpleTasks(), another_person.awards_info.todoSimpleTasks());
    }

    /// <summary>
    /// Example: 10 done and 8 to-do tasks fill items 0..9 from the done list and 10..14 from the
    /// to-do list, dropping 3 to-do tasks. If 18 items were spawned earlier, items 15..17 are
    /// hidden.
    /// </summary>
    public void init(List<AwardInfoForOrder> done_list, List<AwardInfoForOrder> todo_list)
    {
        int task_i = 0;
        
        int i = 0;
        for (; i < done_list.Count && task_i < TASKS_IN_LIST; ++i, ++task_i)
        {
            updateTaskItem(task_i, done_list[i]);
        }

        i = 0;
        for (; i < todo_list.Count && task_i < TASKS_IN_LIST; ++i, ++task_i)
        {
            updateTaskItem(task_i, todo_list[i]);
        }

        // отключить лишние задачи
        for (; task_i < task_items.Count; ++task_i)
        {
            TaskItemSimpleUI item = task_items[task_i];
            item.gameObject.SetActive(false);
        }

        // task_i now counts the filled items. The no-tasks text shows only when it is 0, and the
        // grid is relaid out only when there is content.
        bool new_txt_no_task_active = task_i <= 0;
        if (txt_no_task.gameObject.activeSelf != new_txt_no_task_active)
            txt_no_task.gameObject.SetActive(new_txt_no_task_active);

        if (!new_txt_no_task_active)
            gl_content.updatePosAndContentLength(scroll);
    }

    /// <summary>
    /// Grows the item list by one when the index reaches its end; init passes consecutive indices,
    /// so one spawn per call is enough.
    /// </summary>
    void updateTaskItem(int task_i, AwardInfoForOrder aifo)
    {
        if (task_i >= task_items.Count)
            addTaskItem();
        TaskItemSimpleUI task_item = task_items[task_i];
        task_item.gameObject.SetActive(true);
        // The level shown is one above award_level_got.
        byte job_level = (byte)(aifo.award_level_got + 1);
        task_item.init(aifo.award_id, job_level, another_person.awards_info);
    }

    void addTaskItem()
    {
        GameObject item = PoolManager.itemsPool.Spawn(ItemsUIIds.TASK_ITEM, Vector3.zero, Quaternion.identity, scroll.contentContainer.transform);
        // Spawned items take the dialog's sorting layer so they draw with it.
        LayersManager.changeSortingLayer(item, dlg_base.sorting_layer_name);
        task_items.Add(item.GetComponent<TaskItemSimpleUI>());
    }

    void onChangeLanguage()
    {
        initTextNoTask(DialogsS.DLG_TASKS_NO_TASKS);
    }
}
