/*
 * Runs the prize chest that floats in on a balloon over the main menu and is opened by a click.
 * checkFreeChests decides whether a chest is shown, then after 0.1 seconds initPrizeChest drops
 * the object from Vector3.up past the origin, and callback settles it at the origin, where
 * toShowState enables clicking. A click flies the chest toward the camera, hides the balloon,
 * blocks camera input and later opens the chest-prize dialog. Animation events reach it through
 * MainMenuPrizeChest.
 */
using System.Collections;
using UnityEngine;

public class MainMenuPrize : Clicked3DItemBase
{
    GameObject go_chest;
    GameObject go_baloon;
    GameObject go_particle_glow_0;
    GameObject go_particle_glow_1;
    GameObject go_particle_pick;
    Animator animator_chest;
    Animator animator_baloon;

    /// <summary>
    /// True only after the chest has settled and may be clicked; false while it flies in or after
    /// it has been hidden.
    /// </summary>
    bool is_show_prize;

    /// <summary>
    /// Handles for running tweens, kept so stopAllChestCoroutines can cancel them as a group.
    /// </summary>
    private Coroutine init_prize_coroutine;
    private Coroutine show_coroutine;
    private Coroutine move_coroutine;

    /// <summary>
    /// Undershoot point: the object tweens from Vector3.up to 0.05 below the origin in tween_time_0
    /// seconds, then back to the origin in tween_time_1 seconds.
    /// </summary>
    Vector3 tmp_pos = new Vector3(0f, -0.05f, 0f);
    float tween_time_0 = 0.5f;
    float tween_time_1 = 0.1f;

    protected override void Awake()
    {
        go_chest = transform.Find("Chest").gameObject;
        go_baloon = transform.Find("Baloon").gameObject;
        // The balloon gets its collider before base.Awake runs, so it already exists during the
        // base setup.
        go_baloon.AddComponent<BoxCollider>();

        base.Awake();

        need_scale = false;

        go_particle_glow_0 = go_chest.transform.Find("Chest_root/Chest/Prize_light_static").gameObject;
        go_particle_glow_1 = go_chest.transform.Find("Chest_root/Chest/Prize_light").gameObject;
        go_particle_pick = go_chest.transform.Find("Chest_root/Chest/Chest_Pick_Particle").gameObject;
        animator_chest = go_chest.GetComponent<Animator>();
        animator_baloon = go_baloon.GetComponentInChildren<Animator>();
        animator_chest.speed = 2f;
        animator_baloon.speed = 2f;

        // This helper on the chest forwards the chest's animation events back to this component.
        go_chest.AddComponent<MainMenuPrizeChest>();
        go_chest.transform.localPosition = new Vector3(-0.18f, 0.02f, 0f);

        SkyViewEventManager.onStartLoadingComplete += onStartLoadingComplete;
        SkyViewEventManager.onMainMenuCaptionsEnable += onCaptionsEnable;
    }

    public override void onColliderDown()
    {
        base.onColliderDown();
    }

    public override void onColliderUp()
    {
        base.onColliderUp();
    }

    public override void onColliderClick()
    {
        // Clicks are ignored until the drop-in has finished and set is_show_prize.
        if (wasPressed && is_show_prize)
        {
            base.onColliderClick();

            // A coroutine cannot be started on an inactive object, so the click sequence is
            // skipped then.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(delayBeforeClick());
            }
        }
    }

    void OnEnable()
    {
        // Re-enabling replays the drop-in, since with_flight clears is_show_prize.
        checkFreeChests(true);
    }

    void OnDisable()
    {
        stopAllChestCoroutines();
    }

    private void stopAllChestCoroutines()
    {
        this.myStopCoroutine(ref init_prize_coroutine);
        this.myStopCoroutine(ref show_coroutine);
        this.myStopCoroutine(ref move_coroutine);
    }

    void onStartLoadingComplete()
    {
        checkFreeChests(true);
    }

    /// <summary>
    /// The object is parked at Vector3.up with the static glow off before any check, so below level
    /// 6 or with no free chests it stays parked. Without with_flight a chest already showing is
    /// left alone; with it, the drop-in replays.
    /// </summary>
    public void checkFreeChests(bool with_flight = false)
    {
        go_particle_glow_0.SetActive(false);
        transform.position = Vector3.up;

        if (GlobalCache.p_viewer.level.level < 6) return;

        if (!GlobalCache.p_viewer.chest_prize.hasFreeChests()) return;

        if (with_flight)
        {
            is_show_prize = false;
        }

        if (!is_show_prize && gameObject.activeInHierarchy)
        {
            show_coroutine = StartCoroutine(initShowPrizeChest());
        }
    }

    private void initPrizeChest()
    {
        // Stored tweens are cancelled before restarting, so an earlier drop-in or flight does not
        // keep moving the object.
        stopAllChestCoroutines();

        if (gameObject.activeInHierarchy)
        {
            init_prize_coroutine = StartCoroutine(TweenUI.tweenGameObjInGlobalPos(gameObject, Vector3.up, tmp_pos, tween_time_0, 0f, callback));
        }

        go_chest.SetActive(true);
        go_baloon.SetActive(true);

        go_particle_pick.SetActive(false);
        animator_chest.Play("idle", 0, 0);
        animator_baloon.Play("idle", 0, 0);

        go_chest.transform.localPosition = new Vector3(-0.18f, 0.02f, 0f);
        go_particle_glow_0.SetActive(true);
        go_particle_glow_1.SetActive(false);

        // Camera movement, blocked when a chest is opened, is released here unless a dialog is
        // open.
        if (!Managers.dlgManager().AnyDlgOpened)
            Managers.mainCameraManager().setBlockMove(false, false);
    }

    void callback()
    {
        if (gameObject.activeInHierarchy)
        {
            // Second stage of the drop-in: from the undershoot up to the origin, then toShowState.
            StartCoroutine(TweenUI.tweenGameObjInGlobalPos(gameObject, tmp_pos, new Vector3(0f, 0f, 0f), tween_time_1, 0f, toShowState));
        }
    }

    private void toShowState()
    {
        // Pins the object exactly at the origin after the tweens, then allows clicks.
        stopAllChestCoroutines();

        gameObject.transform.position = Vector3.zero;
        is_show_prize = true;
    }

    IEnumerator delayBeforeClick()
    {
        Managers.tutorialPanel().deleteHelperFinger(FingerId.HELP_NEXT_MISSION, true);

        UIEventManager.prizeChestOpened();

        yield return new WaitForSeconds(0.1f);

        // A non-null move_coroutine means a flight has already started, so a repeated click does
        // not start a second one.
        if (move_coroutine == null)
        {
            SkyViewEventManager.onMainMenuCaptionsEnable(false);

            animator_chest.SetBool("give_prize", true);
            animator_baloon.SetBool("give_prize", true);

            // Taps are released again in delayShowDlg and movement in initPrizeChest.
            Managers.mainCameraManager().setBlockMove(true, false);
            Managers.mainCameraManager().setBlockTap(true);
            Managers.scnManager().setActiveUpContButtonFastMenu(false);

            // Target is 1.2 units left of the camera at fixed y 0.1 and z 0.5; with the camera at
            // x = 3 the chest flies to (1.8, 0.1, 0.5).
            var move_to = Managers.mainCamera().transform.position.x - 1.2f;
            Vector3 global_pos = new Vector3(move_to, 0.1f, 0.5f);

            if (gameObject.activeInHierarchy)
            {
                move_coroutine = StartCoroutine(TweenUI.tweenGameObjInGlobalPos(go_chest, go_chest.transform.position, global_pos, 0.5f, 0.3f, showDlg));
                // The balloon is hidden 1 second later, independent of the chest flight.
                StartCoroutine(givenPrizeBaloonHide());
            }

            Managers.audioManager().playUI(SoundUIId.UI_MAIN_CHEST);
        }
    }

    void showDlg()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(delayShowDlg());
        }
    }

    IEnumerator delayShowDlg()
    {
        // Waits 0.85 seconds after the flight ends before adding the dialog.
        yield return new WaitForSeconds(0.85f);

        Managers.dlgManager().addDlgChestPrize();
        Managers.mainCameraManager().setBlockTap(false);
    }

    /// <summary>
    /// Animation event 0 via MainMenuPrizeChest: swaps the static glow for the second glow.
    /// </summary>
    public void OnAnimEventSplash()
    {
        go_particle_glow_0.SetActive(false);
        go_particle_glow_1.SetActive(true);
    }

    public void OnAnimEventOpenParticleShow()
    {
        go_particle_pick.SetActive(true);
        Managers.audioManager().playUI(SoundUIId.BATTLE_CHEST_OPEN);
    }

    public void OnAnimEventOpenParticleHide()
    {
        go_particle_pick.SetActive(false);
    }

    /// <summary>
    /// Only false acts: after 0.1 seconds the chest is hidden, tweens stop and clicks stay off
    /// until checkFreeChests shows a chest again.
    /// </summary>
    void OnGivenPrizeChestAnim(bool play)
    {
        if (!play && gameObject.activeInHierarchy)
        {
            StartCoroutine(givenPrizeChestHide());
        }
    }

    IEnumerator givenPrizeChestHide()
    {
        yield return new WaitForSeconds(0.1f);
        go_chest.SetActive(false);
        stopAllChestCoroutines();
        is_show_prize = false;
    }

    IEnumerator givenPrizeBaloonHide()
    {
        yield return new WaitForSeconds(1f);
        go_baloon.SetActive(false);
    }

    IEnumerator initShowPrizeChest()
    {
        yield return new WaitForSeconds(0.1f);
        initPrizeChest();
    }
}
