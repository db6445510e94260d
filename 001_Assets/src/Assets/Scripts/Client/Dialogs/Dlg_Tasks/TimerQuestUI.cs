/*
 * Shows a countdown to the next daily or weekly task reset, with a tooltip on press. initTimer
 * supplies the daily flag and a delegate that returns the time left. While the object is enabled,
 * a coroutine calls that delegate and redraws the value once per wait interval, and disabling
 * stops it. Language changes refresh the title and tooltip text chosen by the daily flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimerQuestUI : MonoBehaviour {
    tk2dUIItem timer_ui;
    tk2dTextMesh tm_timer_title;
    tk2dTextMesh tm_timer_value;
    /// <summary>
    /// Queried on every tick, so the caller alone decides when the reset happens.
    /// </summary>
    Func<TimeSpan> timeToResetTasks;
    // false тогда когда неделя.
    bool is_daily;
    Coroutine timer_coroutine;

    string desc_tooltip = string.Empty;

    void Awake() {
        tm_timer_value = transform.Find("TextTimerValue").GetComponent<tk2dTextMesh>();
        tm_timer_title = transform.Find("TextTimerTitle").GetComponent<tk2dTextMesh>();
        timer_ui = GetComponent<tk2dUIItem>();

        timer_ui.OnDown += onTimerDown;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    public void initTimer(bool is_daily, Func<TimeSpan> timeToResetTasks) {
        this.is_daily = is_daily;
        this.timeToResetTasks = timeToResetTasks;
    }

    /// <summary>
    /// The first iteration runs inside StartCoroutine from OnEnable, so the delegate must be set
    /// before the object is enabled. One WaitForSeconds instance is reused for all waits.
    /// </summary>
    IEnumerator updaterOfTimer() {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        while ( true ) {
            TimeSpan time_to_next_tasks = timeToResetTasks();
            setTimer(time_to_next_tasks);
            yield return wfs;
        }
    }

    /// <summary>
    /// For example, 2 days 5 hours shows getDays(2), 3 hours 20 minutes shows getHours(3), and 45
    /// minutes falls through to the full hours timer.
    /// </summary>
    void setTimer(TimeSpan ts) {
        if ( ts.TotalDays > 1 ) {
            tm_timer_value.text = TimeStringFormatFactory.getDays(ts.Days);
            return;
        }
        if ( ts.TotalHours > 1 ) {
            tm_timer_value.text = TimeStringFormatFactory.getHours(ts.Hours);
            return;
        }
        tm_timer_value.text = TimeStringFormatFactory.getHoursTimer(ts);
    }

    void OnEnable() {
        timer_coroutine = StartCoroutine( updaterOfTimer() );
    }

    void OnDisable() {
        // The null check and reset keep a second disable from stopping a coroutine that is already
        // gone.
        if ( timer_coroutine != null ) {
            StopCoroutine( timer_coroutine );
            timer_coroutine = null;
        }
    }

    void OnDestroy() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    void onTimerDown() {
        Managers.tipManager().AddTooltipInfo(desc_tooltip, timer_ui, 0.2f);
    }

    void onChangeLanguage() {
        tk2dTextMeshExpands.scaledOneLineText(tm_timer_title, is_daily ? DialogsS.DLG_TASKS_QUEST_TIMER_0_TITLE : DialogsS.DLG_TASKS_QUEST_TIMER_1_TITLE);
        desc_tooltip = is_daily ? DialogsS.DLG_TASKS_QUEST_MESSAGE_TYPE0 : DialogsS.DLG_TASKS_QUEST_MESSAGE_TYPE1;
    }
}
