/*
 * Shows the player's skill point count and, until the cap is reached, a countdown to the next
 * point. On enable it subscribes to three events and starts two coroutines: one redraws the count
 * when each point is due, the other ticks the timer. At the cap it just draws the count and clears
 * the timer. Any of the events restarts both coroutines, and disabling unsubscribes and stops
 * them.
 */
using UnityEngine;
using System.Collections;

public class SkillsCounterUI : MonoBehaviour {
    private Coroutine update_skills_points_coroutine, update_timer_coroutine;
    private tk2dTextMesh tm_skills_points, tm_timer;
    private SkillPointsInfo points_info;
    /// <summary>
    /// Original text scale, captured in Awake. It is the base for the pulse and is restored on
    /// enable.
    /// </summary>
    private Vector3 skills_points_scale = Vector3.zero;

    private void Awake() {
        tm_skills_points = transform.Find("TextTitle").GetComponent<tk2dTextMesh>();
        tm_timer = transform.Find("TextTimer").GetComponent<tk2dTextMesh>();
        skills_points_scale = tm_skills_points.transform.localScale;
    }

    public void animateSkillsPointsToDestination(Vector3 dest, float time) {
        TweenUIResources tur = TweenUIResourcesManagerUI.getFreeTweenResources();
        tur.setSetting(tm_skills_points.gameObject, time, 0f, 0.3f, -2f, 1f, 1f);
        tur.tweenTextMesh(1, "1", dest);
    }

    public void animateSkillsPoints() {
        // The pulse targets 10% above the stored scale, so 0.8 becomes 0.88. Starting from the
        // stored value rather than the live one keeps repeated pulses from growing.
        float dest_scale = skills_points_scale.x * 1.1f;
        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(
            tm_skills_points.gameObject, skills_points_scale.x, dest_scale, 0.2f, 0.4f, 0f, 0.2f
        ));
    }

    private void OnEnable() {
        SkyViewEventManager.onChangeStoneDoneCountFromZero += onChangeStoneDoneCountFromZero;
        ClientEventManagerMain.onVip += onVip;
        ClientEventManagerUnits.onSkillPointsChanged += onSkillPointsChanged;
        points_info = GlobalCache.p_viewer.skillPointsInfo();
        if (!points_info.hasMaxSkillPoints()) {
            update_skills_points_coroutine = StartCoroutine(updateSkillsPointsCoroutine());
            update_timer_coroutine = StartCoroutine(updateTimerCoroutine());
        } else {
            setSkillPoints();
            setNoTimer();
        }
        // Restores the scale in case disabling cut a pulse short.
        tm_skills_points.transform.localScale = skills_points_scale;
    }

    private void OnDisable() {
        SkyViewEventManager.onChangeStoneDoneCountFromZero -= onChangeStoneDoneCountFromZero;
        ClientEventManagerMain.onVip -= onVip;
        ClientEventManagerUnits.onSkillPointsChanged -= onSkillPointsChanged;
        MonoBehaviourExpands.myStopCoroutine(this, ref update_skills_points_coroutine);
        MonoBehaviourExpands.myStopCoroutine(this, ref update_timer_coroutine);
    }

    private IEnumerator updateTimerCoroutine() {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        // Loops only while below the cap; once the cap is reached the loop ends and the timer text
        // is cleared.
        while (!points_info.hasMaxSkillPoints()) {
            // The format pads the second value to two digits.
            tm_timer.text = TimeStringFormatFactory.getMinutesTimer(points_info.secondsToNextPoint(), "({0}:{1:00})");
            yield return wfs;
        }
        setNoTimer();
    }

    private IEnumerator updateSkillsPointsCoroutine() {
        while (!points_info.hasMaxSkillPoints()) {
            setSkillPoints();
            // Sleeps until the next point is due, then the loop redraws the count.
            yield return new WaitForSeconds(points_info.secondsToNextPoint());
        }
        // One last draw after the cap is reached shows the final total.
        setSkillPoints();
    }

    private void onChangeStoneDoneCountFromZero() {
        resetCoroutines();
    }

    private void onSkillPointsChanged() {
        resetCoroutines();
    }

    private void onVip() {
        resetCoroutines();
    }

    /// <summary>
    /// Both coroutines restart after any event. If the cap already holds, each skips its loop and
    /// just draws the count or clears the timer once.
    /// </summary>
    private void resetCoroutines() {
        MonoBehaviourExpands.myStopCoroutine(this, ref update_skills_points_coroutine);
        MonoBehaviourExpands.myStopCoroutine(this, ref update_timer_coroutine);
        update_skills_points_coroutine = StartCoroutine(updateSkillsPointsCoroutine());
        update_timer_coroutine = StartCoroutine(updateTimerCoroutine());
    }

    private void setNoTimer() {
        tm_timer.text = string.Empty;
    }

    private void setSkillPoints() {
        // Gold gradient when points_info reports points available, the plain one otherwise.
        TextGradient grad = (points_info.hasSkillPoints() ? TextGradient.SKILL_POINTS_COUNTER_GOLD : TextGradient.SKILL_POINTS_COUNTER);
        byte skill_points = points_info.getAllSkillPoints();
        tk2dTextMeshExpands.textWith2Colors(tm_skills_points, CharEditS.TITLE_SKILL_COUNTER, grad, skill_points);
    }
}
