/*
 * Shows the end-of-crusade dialog with a live countdown to the next day. OnEnable subscribes to
 * the crusades-started event and starts a countdown coroutine that rewrites the timer text on each
 * tick. When that event fires, the countdown is stopped, a "new crusade" message is shown for one
 * second and the dialog closes. OnDisable removes the subscription and stops both coroutines, so
 * no coroutine outlives the enabled dialog.
 */
using UnityEngine;
using System.Collections;
using System;

public class DlgCrusadeEnd : DlgBase {
tk2dTextMesh tm_timer_to_next_crusade;

Coroutine timer_coroutine;
Coroutine dlg_close_coroutine;

#region MONO BEHAVIOUR
    protected override void Awake() {
        tm_timer_to_next_crusade = transform.Find("ContentDlg/TextTimer").GetComponent<tk2dTextMesh>();
        setClosePosition(Vector3.zero);
        base.Awake();
    }

    void OnEnable() {
        ClientEventManagerCrusade.onCrusadesStartedToday += onCrusadesStartedToday;
        timer_coroutine = StartCoroutine(timerToNextCrusadeCoroutine());
    }

    void OnDisable() {
        ClientEventManagerCrusade.onCrusadesStartedToday -= onCrusadesStartedToday;
        this.myStopCoroutine(ref timer_coroutine);
        this.myStopCoroutine(ref dlg_close_coroutine);
    }
#endregion

    /// <summary>
    /// The count argument is ignored: any notification ends the countdown and schedules the close.
    /// </summary>
    void onCrusadesStartedToday(byte crusades_started_today) {
        this.myStopCoroutine(ref timer_coroutine);
        dlg_close_coroutine =StartCoroutine(timeToCloseDlgCoroutine());
    }

    IEnumerator timeToCloseDlgCoroutine() {
        tm_timer_to_next_crusade.text = DialogsS.DLG_CRUSADE_END_NEW;
        yield return new WaitForSeconds(1);
        closeDlg();
    }

    IEnumerator timerToNextCrusadeCoroutine() {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();

        bool is_old_day = true;
    while (is_old_day) {

        TimeSpan ts = MyTime.timeToNextDay();
                                      // The loop keeps running only while strictly between 1 and
                                      // 86399 seconds remain. For example, 30 seconds keeps it
                                      // going, and 0.5 seconds clamps the display to zero, draws
                                      // it once more and then exits after the yield.
                                      is_old_day = ts.TotalSeconds > 1 && ts.TotalSeconds < 86399; // не более 23:59:59
        if (!is_old_day) ts = TimeSpan.Zero;
        string str_timer = TimeStringFormatFactory.getHoursTimer(ts);
        tk2dTextMeshExpands.textWith2Colors(tm_timer_to_next_crusade, DialogsS.DLG_CRUSADE_END_TIME_TO_NEXT, TextGradient.YELLOW, str_timer);

        yield return wfs;
    }
    }

    /// <summary>
    /// Picks the subtitle text by outcome: defeated or completed.
    /// </summary>
    public void initCrusadeCompleted(bool is_defeated) {

        if (is_defeated) {
                 setSubtitle(DialogsS.DLG_CRUSADE_END_DEFE_DESCR);
        }
        else setSubtitle(DialogsS.DLG_CRUSADE_END_СOMP_DESCR);
    }

    #region ON_CHANGE_LANGUAGE
    protected override void onChangeLanguage() {
        setTitle(DialogsS.DLG_CRUSADE_END_TITLE);
        btn_ok.setName(BaseS.OK);
    }
    #endregion
}
