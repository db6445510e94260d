/*
 * Shows floating battle text such as HP and MP changes, crits, immunity, poison, misses and
 * effects, each with its own colour and gradient. Every display call goes through displayNewLabel,
 * which starts a coroutine only while the object is active in the hierarchy. labels_in_progress
 * spreads labels that arrive together DELAY_BETWEEN_LABELS apart. Label objects are reused from a
 * list that grows by instantiating the prefab whenever none is free. Disabling stops every label
 * and resets the counter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class BattleLabelsUI : MonoBehaviour
{
    [Tooltip("Assets -> 3DContent -> Fight ->  BattleLabel")]
    public GameObject number_particle_prefab;

    /// <summary>
    /// Grows only. Instances are never destroyed here, only stopped and reused.
    /// </summary>
    private List<BattleLabelUI> particles = new List<BattleLabelUI>();

    const float DELAY_BETWEEN_LABELS = 0.3f;
    /// <summary>
    /// Counts labels that are waiting or still inside their delay slot. It sets how long the next
    /// label waits.
    /// </summary>
    int labels_in_progress = 0;

    public void displayHPNumder(int num)
    {
        String label_text = String.Empty;
        TextGradient text_gradient = TextGradient.RED;

        // Positive values get a "+" and green, so 5 shows as "+5". Zero and negative values stay
        // red, so -12 shows as "-12".
        if (num > 0)
        {
            label_text += "+";
            text_gradient = TextGradient.GREEN;
        }
        label_text += num.ToString();

        displayNewLabel(label_text, "FFFFFFFF", text_gradient);
    }

    public void displayMPNumder(int num)
    {
        String label_text = String.Empty;

        // MP always uses gray; only the sign depends on the value.
        if (num > 0)
        {
            label_text += "+";
        }
        label_text += num.ToString();

        displayNewLabel(label_text, "8B94CEFF", TextGradient.GRAY);
    }

    public void displayCrit(float crit_size)
    {
        String label_text = String.Format(BattleS.CRIT, crit_size);

        displayNewLabel(label_text, "FFFFFFFF", TextGradient.RED);
    }

    public void displayImmune(int immune_multiplier)
    {
        String label_text = String.Format(BattleS.DURABILITY, immune_multiplier);

        displayNewLabel(label_text, "FFFFFFFF", TextGradient.WAX);
    }

    public void displayPoison(int poison_val, int time_remains)
    {
        String label_text = String.Format(BattleS.POISON, time_remains, CommonUIFuncs.movesCountTxt(time_remains));

        displayNewLabel(label_text, "D642DFFF", TextGradient.WHITE);
    }

    public void displayOrbEffect(String orb_text)
    {
        displayNewLabel(orb_text, "FFFFFFFF", TextGradient.YELLOW);
    }

    public void displayMoveEffect(String move_effect_text)
    {
        displayNewLabel(move_effect_text, "FFFFFFFF", TextGradient.LIME);
    }

    public void displayMiss()
    {
        displayNewLabel(BattleS.MISS, "FFFFFFFF", TextGradient.RED);
    }

    public void stopAllParticles()
    {
        foreach (BattleLabelUI particle in particles)
            particle.Stop();
        // Also stops the pending counter decrements, so the counter must be reset by hand below.
        StopAllCoroutines();

        labels_in_progress = 0;
    }

    private BattleLabelUI getFreeParcicle()
    {
        BattleLabelUI particle = null;

        // The loop has no break, so the last idle label in the list is the one reused.
        for (int i = 0; i < particles.Count; i++)
        {
            BattleLabelUI p = particles[i];
            if ( !p.isPlaying )
            {
                particle = particles[i];
                particle.transform.SetParent(gameObject.transform, false);
            }
        }

        if (particle == null)
        {
            // New labels are stopped right away so they start idle until Play is called.
            particle = GameObject.Instantiate(number_particle_prefab).GetComponent<BattleLabelUI>();
            particle.transform.SetParent(gameObject.transform, false);
            particle.Stop();
            particles.Add(particle);
        }

        return particle;
    }

    private Coroutine StartCoroutineSafety(IEnumerator routine)
    {
        // When the object is inactive the routine is not started and the label is dropped. The
        // counter is not touched, because onStartNewLabel runs only inside the routine.
        if (gameObject.activeInHierarchy)
            return StartCoroutine(routine);
        return null;
    }

    private void onStartNewLabel()
    {
        labels_in_progress++;
        // Frees this label's slot after the same wait the label itself uses, so later labels queue
        // behind it.
        StartCoroutineSafety(TweenUI.waitAndDo(getWaitTime(), onFinishShowLabel, 1));
    }

    private void onFinishShowLabel()
    {
        labels_in_progress--;
    }

    private float getWaitTime()
    {
        // Read right after the increment: the first pending label waits 0, the second 0.3 s and
        // the third 0.6 s.
        return DELAY_BETWEEN_LABELS * (labels_in_progress - 1);
    }

    private void displayNewLabel(string label_text, string text_color, TextGradient text_gradient)
    {
        StartCoroutineSafety(waitAnddisplayNewLabel(label_text, CommonFuncsView.hexToColor(text_color), text_gradient));
    }

    private void displayNewLabel(string label_text, Color text_color, TextGradient text_gradient)
    {
        StartCoroutineSafety(waitAnddisplayNewLabel(label_text, text_color, text_gradient));
    }

    private IEnumerator waitAnddisplayNewLabel(string label_text, Color text_color, TextGradient text_gradient)
    {
        onStartNewLabel();
        // getWaitTime gives the same value here as in onStartNewLabel, because nothing changes the
        // counter in between.
        yield return new WaitForSeconds(getWaitTime());

        BattleLabelUI free_particle = getFreeParcicle();

        tk2dTextMesh text = free_particle.text;
        text.text = label_text;
        text.color = text_color;
        // The gradient enum value is used directly as the text mesh's gradient index.
        text.textureGradient = (int)text_gradient;
        free_particle.setScaleForNumber();

        free_particle.Play();
    }

    void OnDisable()
    {
        // Labels and their timers are stopped whenever the object is disabled, so nothing keeps
        // playing or counting while it is hidden.
        stopAllParticles();
    }
}
