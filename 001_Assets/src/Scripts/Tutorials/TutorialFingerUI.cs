/*
 * Draws the tutorial pointer. Each LateUpdate it follows either a 2D transform or a 3D transform
 * converted to screen space. It also sizes a circle or square wave to the target and can play a
 * blackout that shrinks onto the target and then fades out. It can loop the finger along a bent
 * path between two points, show a hold hint for long taps, and show a typewriter description that
 * stays inside the screen. initHelperFinger stores the target, and initLastFinger replays it with
 * a blackout. skipFollowing parks the pointer far off screen and stops the text repeat and the
 * hold check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialFingerUI : MonoBehaviour
{
    private GameObject go_finger;
    private GameObject go_wave_circle;
    private GameObject go_wave_square;
    private GameObject go_circle;
    private GameObject go_square;

    private Animator anim_finger;
    private Animator anim_circle;
    private Animator anim_square;
    private TweenUIColorGroup blackouts_circle;
    private TweenUIColorGroup blackouts_square;
    private tk2dSlicedSprite spr_blackouts_square;
    private InsideAnchor ia_blackouts_square;

    /// <summary>
    /// Filled lazily by setColliderState on its first call and reused after that.
    /// </summary>
    private List<BoxCollider> b_colliders = new List<BoxCollider>();

    private Transform following_2d;
    private Transform following_3d;

    private bool is_square;
    private bool is_long_tap;

    private Coroutine blackout_coroutine;
    private Coroutine finger_coroutine;
    private Coroutine hold_coroutine;

    /// <summary>
    /// Counts replays from initLastFinger. On the sixth replay it logs a diagnostic and resets to
    /// 0.
    /// </summary>
    private byte wrong_tap_count = 0;

    private Vector2 size = Vector2.zero;
 
    /// <summary>
    /// Base size of the wave art. Target sizes are divided by it to get a scale.
    /// </summary>
    private const int SIZE_WAVE = 100;
    /// <summary>
    /// Starting scale of the blackout before it shrinks onto the target.
    /// </summary>
    private readonly Vector3 SCL_BLACKOUT_SIZE_FROM = Vector3.one * 9.6f;

    private const float CLR_BLACKOUT_ALPHA = 0.4f;
    private const float CLR_BLACKOUT_TWEEN_TO = 0.15f;
    private const float CLR_BLACKOUT_DELAY_TO = 0.05f;
    private const float CLR_BLACKOUT_TWEEN_BACK = 0.30f;
    private const float CLR_BLACKOUT_DELAY_BACK = 0.15f;
    private const float SCL_BLACKOUT_TWEEN_TO = 0.45f;

    private void Awake()
    {
        go_finger = transform.Find("HelperFinger").gameObject;
        go_wave_circle = transform.Find("HelperWaveCircle").gameObject;
        go_wave_square = transform.Find("HelperWaveSquare").gameObject;
        go_circle = transform.Find("HelperWaveCircle/IconWave").gameObject;
        go_square = transform.Find("HelperWaveSquare/IconWave").gameObject;

        anim_finger = go_finger.GetComponent<Animator>();
        anim_circle = go_wave_circle.GetComponent<Animator>();
        anim_square = go_wave_square.GetComponent<Animator>();

        if (anim_finger.isInitialized == false)
        {
            anim_finger.Rebind();
        }
        if (anim_circle.isInitialized == false)
        {
            anim_circle.Rebind();
        }
        if (anim_square.isInitialized == false)
        {
            anim_square.Rebind();
        }

        blackouts_circle = go_wave_circle.GetComponentInChildren<TweenUIColorGroup>();
        blackouts_square = go_wave_square.GetComponentInChildren<TweenUIColorGroup>();
        spr_blackouts_square = blackouts_square.GetComponent<tk2dSlicedSprite>();
        ia_blackouts_square = blackouts_square.GetComponent<InsideAnchor>();
    }

    /// <summary>
    /// The wave scale is size / SIZE_WAVE. For example, a 200x100 target gives a scale of (2, 1,
    /// 1). The square blackout is resized through its sprite dimensions, with a 24-unit margin
    /// (224x124 in that case), so it tweens to scale one. The circle blackout is scaled directly,
    /// so it tweens to ss.
    /// </summary>
    public void initHelperFinger(Transform following_2d, Transform following_3d, Vector2 size, bool is_square = false, bool is_blackouts = false)
    {
        this.following_2d = following_2d;
        this.following_3d = following_3d;
        this.size = size;
        this.is_square = is_square;

        go_wave_circle.SetActive(!is_square);
        go_wave_square.SetActive(is_square);

        Vector3 ss = new Vector3(size.x / SIZE_WAVE, size.y / SIZE_WAVE, 1f);
        GameObject go = is_square ? go_square : go_circle;
        go.transform.localScale = ss;

        if (is_square) {
            spr_blackouts_square.dimensions = new Vector2(size.x + 24f, size.y + 24f);
            ia_blackouts_square.forceUpdateChildAnchors();
            // Blackout alpha is reset to 0 each time, so a blackout appears only when is_blackouts
            // is requested.
            blackouts_square.setGroupAlpha(0f, 0f, 0f);
        } else {
            blackouts_circle.transform.localScale = ss;
            blackouts_circle.setGroupAlpha(0f, 0f, 0f);
        }

        if (is_blackouts) {
            if (is_square) {
                blackouts_square.setGroupAlpha(CLR_BLACKOUT_ALPHA, CLR_BLACKOUT_TWEEN_TO, CLR_BLACKOUT_DELAY_TO);
                tweenBlackoutSquare();
            } else {
                blackouts_circle.setGroupAlpha(CLR_BLACKOUT_ALPHA, CLR_BLACKOUT_TWEEN_TO, CLR_BLACKOUT_DELAY_TO);
                tweenBlackoutCircle(ss);
            }
        }

        go_finger.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// False while tweenBlackout runs. initLastFinger ignores calls until it is true again.
    /// </summary>
    private bool tween_blackout_done = true;

    /// <summary>
    /// Replays the stored target with a blackout. Calls made while a blackout is still shrinking
    /// are dropped.
    /// </summary>
    public void initLastFinger()
    {
        if (tween_blackout_done)
        {
            initHelperFinger(following_2d, following_3d, size, is_square, true);
         
            wrong_tap_count++;
            if (wrong_tap_count > 5) {
                wrong_tap_count = 0;
                Dbg.logFormat(">>>>ATTENTION TutorialFingerUI msg {0} 2d {1} 3d {2}<<<<", str_desc, following_2d, following_3d);
            }
        }
    }

    private void tweenBlackoutSquare()
    {
        stopCoroutineBlackout();
        blackout_coroutine = StartCoroutine(tweenBlackout(blackouts_square.transform, Vector3.one));
    }

    private void tweenBlackoutCircle(Vector3 finish_scale)
    {
        stopCoroutineBlackout();
        blackout_coroutine = StartCoroutine(tweenBlackout(blackouts_circle.transform, finish_scale));
    }

    private Vector3 pos_0 = Vector3.zero;
    private Vector3 pos_1 = Vector3.zero;
    private float time_tween = 1f;
    private float time_delay = 0.5f;
    private float tween_bending = 0.3f;
    private float tween_divider = 2f;
    private TweenUI.BendingParams bending_params = new TweenUI.BendingParams();

    public void showAnimationPanelTap(Vector2 pos_0, Vector2 pos_1)
    {
        // The last argument repeats time_delay. The start and end points get z = -250, the same
        // depth as the pointer.
        bending_params = new TweenUI.BendingParams(time_delay, time_tween, tween_bending, tween_divider, -1f, 0f, time_delay);

        this.pos_0 = new Vector3(pos_0.x, pos_0.y, -250f);
        this.pos_1 = new Vector3(pos_1.x, pos_1.y, -250f);

        animationFunc();
    }

    public void stopAnimationFunc()
    {
        if (finger_coroutine != null)
        {
            StopCoroutine(finger_coroutine);
            finger_coroutine = null;
        }
    }

    /// <summary>
    /// Passes itself as the completion callback, so the finger keeps looping between pos_0 and
    /// pos_1 until stopAnimationFunc is called.
    /// </summary>
    private void animationFunc()
    {
        stopAnimationFunc();
        finger_coroutine = StartCoroutine(TweenUI.bendingMoveGlobal(go_finger, pos_0, pos_1, animationFunc, bending_params));
    }

    public void showFinger(bool show)
    {
        if (go_finger == null)
        {
            return;
        }

        if (go_finger.activeSelf != show)
        {
            go_finger.SetActive(show);
        }
    }

    /// <summary>
    /// Colliders are gathered once, including inactive ones. Children added after the first call
    /// are not picked up.
    /// </summary>
    public void setColliderState(bool enable)
    {
        if (b_colliders.Count < 1)
        {
            GetComponentsInChildren(true, b_colliders);
        }

        foreach (BoxCollider iter in b_colliders)
        {
            iter.enabled = enable;
        }
    }

    /// <summary>
    /// Lerps from scale 9.6 to finish_scale over SCL_BLACKOUT_TWEEN_TO seconds using tk2dUITime.
    /// The first frame shows the full starting scale, because time is added after the yield. The
    /// exact final scale is set afterwards, and then both blackout groups fade out, whichever one
    /// is shown.
    /// </summary>
    private IEnumerator tweenBlackout(Transform tween_go, Vector3 finish_scale)
    {
        tween_blackout_done = false;
        float tween_duration = SCL_BLACKOUT_TWEEN_TO;
        float tween_time = 0;

        while(tween_time < tween_duration)
        {
            tween_go.localScale = Vector3.Lerp(SCL_BLACKOUT_SIZE_FROM, finish_scale, tween_time / tween_duration);
            yield return null;
            tween_time += tk2dUITime.deltaTime;
        }

        tween_go.localScale = finish_scale;

        blackouts_square.setGroupAlpha(0f, CLR_BLACKOUT_TWEEN_BACK, CLR_BLACKOUT_DELAY_BACK);
        blackouts_circle.setGroupAlpha(0f, CLR_BLACKOUT_TWEEN_BACK, CLR_BLACKOUT_DELAY_BACK);

        tween_blackout_done = true;
    }

    private void stopCoroutineBlackout()
    {
        if (blackout_coroutine != null)
        {
            StopCoroutine(blackout_coroutine);
            blackout_coroutine = null;
        }
    }

    public void setAnimationType(bool long_tap)
    {
        is_long_tap = long_tap;

        // Long taps start a hold check that shows a hint tooltip each time the mouse is released.
        // Normal taps stop the check and close the tip.
        if( is_long_tap )
        {
            hold_coroutine = StartCoroutine(checkHold());
        }     
        else
        {
            stopCheckHold();
        }

        if (anim_finger == null)
        {
            return;
        }

        anim_finger.SetBool("long_tap", is_long_tap);
        anim_circle.SetBool("long_tap", is_long_tap);
        anim_square.SetBool("long_tap", is_long_tap);
    }

    /// <summary>
    /// The loop runs until is_long_tap turns false.
    /// </summary>
    private IEnumerator checkHold()
    {
        while (is_long_tap)
        {
            if (Input.GetMouseButtonUp(0))
            {
                Managers.tipManager().closeStaticTip();
                Managers.tipManager().AddTooltipInfoStatic(TutorialS.TUTORIAL_HOLD_MESSAGE, transform.position, 0f);
            }
            
            yield return null;
        }
    }

    private void stopCheckHold()
    {
        if (hold_coroutine != null)
        {
            StopCoroutine(hold_coroutine);
        }

        Managers.tipManager().closeStaticTip();
    }

    /// <summary>
    /// Moves the pointer to x = -1e18. Clearing both targets makes LateUpdate return early, so the
    /// pointer stays there until it is given a new target.
    /// </summary>
    public void skipFollowing()
    {
        transform.position = new Vector3(-1e+18f, 0f, 0f);
        following_2d = null;
        following_3d = null;

        // Stops the repeating typewriter Invoke started by setTextDesc.
        CancelInvoke();
        setColliderState(false);
        // Lets initLastFinger accept calls again.
        tween_blackout_done = true;
        stopCheckHold();

        wrong_tap_count = 0;
    }

    private string str_desc = string.Empty;
    private tk2dTextMesh txt_desc;
    private tk2dSlicedSprite spr_desc;

    private Vector2 txt_size = Vector2.zero;
    private float spr_pos_y = 0;
    private float bound_size_y = 0;

    private Vector2 txt_pos = Vector2.zero;
    private const int OFFSET_TAP_TEXT = 10;

    /// <summary>
    /// txt_size is the text half-width plus 10 by the target half-height plus 10. For example, a
    /// string with x extent 40 and a half_size.y of 30 gives (50, 40). The background is hidden for
    /// an empty string and otherwise sized to five times the text extents.
    /// </summary>
    public void setTextDesc(string desc, Vector2 half_size)
    {
        str_desc = desc;

        // Child objects are looked up on first use and cached.
        if (txt_desc == null)
        {
            txt_desc = transform.Find("TooltipTap/TextDesc").GetComponent<tk2dTextMesh>();
        }

        if (spr_desc == null)
        {
            spr_desc = txt_desc.transform.Find("Background").GetComponent<tk2dSlicedSprite>();
        }

        Bounds bounds = txt_desc.GetEstimatedMeshBoundsForString(str_desc);
        txt_size = new Vector2(bounds.extents.x + OFFSET_TAP_TEXT, half_size.y + OFFSET_TAP_TEXT);
        bound_size_y = bounds.size.y;

        var active = !string.IsNullOrEmpty(str_desc);
        spr_desc.gameObject.SetActive(active);

        if (spr_desc.gameObject.activeSelf)
        {
            spr_desc.dimensions = new Vector2(bounds.extents.x * 5, bounds.extents.y * 5);
        }

        typewriter();
    }

    /// <summary>
    /// Restarts the typewriter effect and schedules itself again after 4 seconds, so the text
    /// replays until CancelInvoke.
    /// </summary>
    private void typewriter()
    {
        StartCoroutine(TweenUI.tweenTypewriter(txt_desc, str_desc));
        Invoke("typewriter", 4f);
    }

    private void LateUpdate()
    {
        if (following_2d == null && following_3d == null)
        {
            return;
        }

        Vector3 finger_pos = Vector3.zero;

        // The 2D target wins when both targets are set.
        if (following_2d != null)
        {
            finger_pos = following_2d.position;
        }
        else if (following_3d != null)
        {
            finger_pos = CommonFuncsView.screenPosFrom3DInvert(following_3d);
        }

        transform.position = new Vector3(finger_pos.x, finger_pos.y, -250f);
        setTextPos(finger_pos);
    }

    /// <summary>
    /// The text is flipped below the target when placing it above would cross the top of the
    /// half-screen, and the background offset changes sign with it (integer 10/2 = 5). Horizontally
    /// the text is clamped. For example, with a half width of 540, pos.x 520 and txt_size.x 50, 570
    /// exceeds 540, so x becomes 490.
    /// </summary>
    private void setTextPos(Vector3 pos) {
        if (txt_desc != null) {
            if (pos.y + txt_size.y + bound_size_y > CommonFuncsView.halfScreenSize.y) {
                txt_desc.anchor = TextAnchor.LowerCenter;
                txt_pos.y = pos.y - txt_size.y;

                spr_desc.FlipY = true;
                spr_pos_y = OFFSET_TAP_TEXT / 2;
            }
            else
            {
                txt_desc.anchor = TextAnchor.UpperCenter;
                txt_pos.y = pos.y + txt_size.y;

                spr_desc.FlipY = false;
                spr_pos_y = -OFFSET_TAP_TEXT / 2;
            }

            if (pos.x + txt_size.x > CommonFuncsView.halfScreenSize.x) {
                txt_pos.x = CommonFuncsView.halfScreenSize.x - txt_size.x;
            }
            else if (pos.x - txt_size.x < -CommonFuncsView.halfScreenSize.x)
            {
                txt_pos.x = -CommonFuncsView.halfScreenSize.x + txt_size.x;
            }
            else {
                txt_pos.x = pos.x;
            }

            txt_desc.transform.position = new Vector3(txt_pos.x, txt_pos.y, -250f);

            if (spr_desc.gameObject.activeSelf)
            {
                spr_desc.transform.localPosition = new Vector3(0, spr_pos_y, -250f);
            }
        }
    }
}
