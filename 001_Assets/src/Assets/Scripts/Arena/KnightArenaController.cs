/*
 * Plays an occasional long idle animation: each idle entry starts at most one coroutine, which
 * waits 10 to 15 seconds, sets the animator's long-idle integer to 1 or 2, then clears its own
 * handle so a later idle entry can start another.
 */
using System.Collections;
using UnityEngine;

public class KnightArenaController : MonoBehaviour
{
    Animator animator;

    protected IEnumerator rand_idle_coroutine;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void OnStateEnterIdle()
    {
        startRandomIdleAnim();
    }

    void startRandomIdleAnim()
    {
        if (rand_idle_coroutine != null)
            return;

        rand_idle_coroutine = randomIdleAnim();
        StartCoroutine(rand_idle_coroutine);
    }

    void stopRandomIdleAnim()
    {
        if (rand_idle_coroutine != null)
        {
            StopCoroutine(rand_idle_coroutine);
            rand_idle_coroutine = null;
        }
    }

    private const float DELAY_RANDOM_IDLE_MIN = 10f;
    private const float DELAY_RANDOM_IDLE_MAX = 15f;

    IEnumerator randomIdleAnim()
    {
        yield return new WaitForSeconds(Random.Range(DELAY_RANDOM_IDLE_MIN, DELAY_RANDOM_IDLE_MAX));
        // The integer overload of Random.Range excludes its maximum, so the value is 1 or 2.
        int random_idle = Random.Range(1, 3);
        animator.SetInteger(AnimationConts.is_long_idle, random_idle);
        stopRandomIdleAnim();
    }
}
