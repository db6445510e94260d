/*
 * Shows an indicator object only while its hero unit lacks energy for a mission battle, and can
 * pulse its scale and freeze or resume a child Animator. initEnergyInfo is the entry point: no
 * unit, or a unit without an owner, hides the object; otherwise checkForEnergy shows or hides it
 * and, while shown and active in the hierarchy, starts a coroutine that polls once a second and
 * re-runs checkForEnergy once energy is back, which hides it. tuneEnergy and energyToNoramlSize
 * share energy_tune_corutine, which blocks overlapping pulses until the scale is reset.
 */
using UnityEngine;
using System.Collections;

public class EnergyInfoUI : MonoBehaviour
{
    UnitHero unit;
    Coroutine energy_coroutine;

    Animator animator;
    const float ENERGY_SCALE_NORMAL = 1;
    const float ENERGY_SCALE_BIG = 1.5f;
    const float ENERGY_TIME_TO_NEW = 0.1f;
    const float ENERGY_TIME_TO_BACK = 0.05f;
    IEnumerator energy_tune_corutine;

    void Awake()
    {
        // Awake only logs when no Animator is found, so stopAnimation and startAnimation need one
        // to be present before they are called.
        animator = GetComponentInChildren<Animator>();
        if (animator == null)
            Dbg.logWarning("EnergyInfoUI.Awake  animator component is null!");
    }

    public void stopAnimation()
    {
        // Jumps the clip to normalized time 0 on the default layer, then StartPlayback puts the
        // Animator in playback mode so it holds that first frame until startAnimation calls
        // StopPlayback.
        animator.Play("HotspotAnimation",-1,0);
        animator.StartPlayback();
    }

    public void startAnimation()
    {
        animator.StopPlayback();
    }

    public void initEnergyInfo(UnitHero uh)
    {
        unit = uh;
        if (unit == null || !unit.hasOwner)
            noEnergy(false);
        else
            checkForEnergy();
    }

    public void noEnergy(bool b)
    {
        gameObject.SetActive(b);
    }

    void checkForEnergy()
    {
        // Stopping first keeps repeated calls from leaving more than one polling coroutine
        // running.
        stopEnergyCoroutine();
        // e is true when the unit lacks energy, and it drives both visibility and whether polling
        // starts.
        var e = !unit.hasEnergyForMissionBattle;
        noEnergy(e);
        // StartCoroutine needs an active object, so polling starts only when e made the object
        // active and its parents are active too.
        if (e && gameObject.activeInHierarchy)
            energy_coroutine = StartCoroutine(waitForCheckEnergy());
    }

    void stopEnergyCoroutine()
    {
        if (energy_coroutine == null)
            return;

        StopCoroutine(energy_coroutine);
    }

    IEnumerator waitForCheckEnergy()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            // Polling ends as soon as energy returns; the final checkForEnergy then hides the
            // indicator.
            if (unit == null || unit.hasEnergyForMissionBattle)
                break;
        }
        checkForEnergy();
    }

    void OnDisable()
    {
        energyToNoramlSize();
    }

    public void tuneEnergy()
    {
        // A stored tween means a pulse is still running, and an inactive object cannot start
        // coroutines, so both cases return early.
        if (energy_tune_corutine != null || !gameObject.activeSelf)
            return;

        StartCoroutine(TweenUI.scaleOriginalToNewAndBack(gameObject, ENERGY_SCALE_NORMAL, ENERGY_SCALE_BIG, ENERGY_TIME_TO_NEW, ENERGY_TIME_TO_BACK, 0f, 0f, null));
        // Only this second tween is stored; it starts from the current x scale and is passed
        // energyToNoramlSize, which resets the scale and clears the field so the next tuneEnergy
        // can run.
        energy_tune_corutine = TweenUI.scaleOriginalToNewAndBack(gameObject, transform.localScale.x, ENERGY_SCALE_BIG, ENERGY_TIME_TO_NEW, ENERGY_TIME_TO_BACK, 0.3f, 0f, energyToNoramlSize);
        StartCoroutine(energy_tune_corutine);
    }

    void energyToNoramlSize()
    {
        // Runs from OnDisable as well, so an object hidden mid-pulse comes back at scale 1.
        transform.localScale = new Vector3(ENERGY_SCALE_NORMAL, ENERGY_SCALE_NORMAL, ENERGY_SCALE_NORMAL);
        if (energy_tune_corutine != null)
            StopCoroutine(energy_tune_corutine);

        energy_tune_corutine = null;
    }
}
