/*
 * Shows a 3D hero on a platform inside a dialog, lets the player spin it with a horizontal drag,
 * and plays animations on short taps. set3DChar resets the platform angle and asks loaderManager
 * for the hero. processing3DChar then parents the model under the platform, sets its render layer
 * and adds a BrigadeAnimController with its colliders off. reset3DChar hands the model back to the
 * loader and stops coroutines; it runs on disable and when a dialog with the same name as this_dlg
 * closes. Update turns drag distance into Y rotation. A release that moved less than 5 units
 * counts as a tap, and switchAnimation handles it.
 */
using UnityEngine;
using System;

public class Rotate3DChar : MonoBehaviour
{
    private const string UI_LAYER_ID = "Default";

    private const float STANDART_Y_ROTATION_HERO_3D = 10.0f;
    /// <summary>
    /// Evaluates to -190 degrees, the default angle when reverting is set.
    /// </summary>
    private const float STANDART_Y_ROTATION_HERO_REVERT = -(180.0f + 10.0f);

    public GameObject this_dlg;

    public GameObject hero_platform;
    public bool use_2d_camera = false;
    public bool reverting = false;
    private float base_rotation = 0.0f;
    private float base_x = 0.0f;
    private float delta = 0.0f;
    private bool rotation_processing = false;
    private bool was_down = false;
    private float time_on_down = 0.0f;
    private float prev_time_animation_switched = 0.0f;
    private int damage_touch_count = 0;

    public float STANDART_Y_ROTATION_HERO
    {
        get
        {
            return reverting ? STANDART_Y_ROTATION_HERO_REVERT: STANDART_Y_ROTATION_HERO_3D;
        }
    }

    private GameObject char3D;
    private BarrackItemId barrack_item_id;
    private BrigadeAnimController bac;

    void Awake()
    {
        if(this_dlg == null)
        {
            Dbg.logErr("this_dlg is null!!!!");
        }
    }

    private Coroutine rotation_coroutine;
    private void stopRotationCoroutine()
    {
        if(rotation_coroutine != null)
        {
            StopCoroutine(rotation_coroutine);
        }
        
        rotation_coroutine = null;
    }

    private void setHeroYAnglesToDefault()
    {
        Vector3 local_angl = hero_platform.transform.localEulerAngles;
        hero_platform.transform.localEulerAngles = new Vector3(local_angl.x, STANDART_Y_ROTATION_HERO, local_angl.z);
    }

    public void tweenLeftToCenter()
    {
        // The turn starts at the default angle plus a delta and tweens to the platform's current
        // angles. tweenRightToCenter starts at the default minus the delta.
        tweenHeroToCenter(STANDART_Y_ROTATION_HERO + CharEditAnimateConst.instance.delta_Y_rotation_hero_at_change_hero);
    }

    public void tweenHeroToCenter(float start_y)
    {
        // No tween is started while the platform is inactive in the hierarchy. Any running tween
        // is stopped first, so only one runs at a time.
        if(hero_platform.activeInHierarchy)
        {
            stopRotationCoroutine();

            rotation_coroutine = StartCoroutine(TweenUI.tweenGameObjInLocalAngl(hero_platform, new Vector3(hero_platform.transform.localEulerAngles.x, start_y, hero_platform.transform.localEulerAngles.z),
            hero_platform.transform.localEulerAngles, CharEditAnimateConst.instance.animate_time_rotation_hero_at_change_hero, 0));
        }
    }

    public void tweenRightToCenter()
    {
        tweenHeroToCenter(STANDART_Y_ROTATION_HERO - CharEditAnimateConst.instance.delta_Y_rotation_hero_at_change_hero);
    }

    public void onDlgClosed(DlgBase dlg_base)
    {
        // Dialogs are matched by name, not by reference.
        if(dlg_base.name == this_dlg.name)
        {
            reset3DChar();

            // Removes the subscription added in set3DChar, once the matching dialog has closed.
            SkyViewEventManager.closeDlg -= onDlgClosed;
        }
    }

    private void OnDisable()
    {
        reset3DChar();
    }

    public void reset3DChar()
    {
        if(char3D != null)
        {
            UnityEngine.Object.Destroy(bac);
            bac = null;

            Managers.loaderManager().resetHero(char3D);
            char3D = null;
        }

        // Also stops a running rotation tween.
        StopAllCoroutines();
    }

    public void set3DChar(BarrackItemId barrack_item_id, bool forse_clear_hero = false)
    {
        if(forse_clear_hero)
        {
            reset3DChar();
        }

        // When a hero is already shown, the call does nothing and the new barrack_item_id is
        // ignored, unless forse_clear_hero is set.
        if (char3D != null)
            return;

        this.barrack_item_id = barrack_item_id;

        

        SkyViewEventManager.closeDlg += onDlgClosed;

        // The angle is reset here and again in processing3DChar when the model arrives.
        setHeroYAnglesToDefault();

        Managers.loaderManager().setHero(barrack_item_id, null, processing3DChar, null, null);
    }

    private void processing3DChar(GameObject char3D)
    {
        setHeroYAnglesToDefault();

        this.char3D = char3D;
        if (hero_platform != null)
        {
            char3D.transform.SetParent(hero_platform.transform, false);
        }

        set3DHeroRenderCamera(use_2d_camera);
        bac = AnimControllerFactory.addBrigadeBehaviour(char3D, barrack_item_id);

        bac.setColliderState(false);
    }

    private void set3DCharLayer(GameObject char3D, string layer_id = UI_LAYER_ID)
    {
        if (char3D != null)
        {
            LayersManager.changeLayer(char3D, layer_id);
        }
    }

    public void set3DHeroRenderCamera(bool is_2d_camera)
    {
        // The 2D camera renders the "UI" layer; otherwise "Default" is used.
        set3DCharLayer(char3D, is_2d_camera ? "UI" : UI_LAYER_ID);
    }

    void OnMouseDown()
    {
        // Touches are ignored while a death animation plays.
        if(bac != null && bac.isDeathInProcess())
        {
            Dbg.log("Rotate3DChar.OnMouseDown()  death anim", true);
            return;
        }

        Dbg.log("Rotate3DChar.OnMouseDown()  not death anim", true);

        was_down = true;
        time_on_down = Time.time;

        MyInput.setLastTouchAsTouchOnDown();
        base_x = MyInput.getPosition().x;
        // Drag starting point: the touch x and the platform's current Y angle.
        base_rotation = hero_platform.transform.localEulerAngles.y;
        rotation_processing = true;
    }

    private void onMouseUp()
    {
        MyInput.resetTouch();
        was_down = false;
        rotation_processing = false;
    }

    private void switchAnimation()
    {
        was_down = false;

        if (bac == null)
            return;

        // A press held more than 1 second after touch-down is not a tap. was_down has already been
        // cleared, so Update stops calling this.
        if (Time.time - time_on_down > 1.0f)
            return;

        // Taps less than 1 second apart count toward damage. Example: the first quick tap makes
        // the count 1 and plays nothing, and the second makes it 2 and plays receive-damage. The
        // integer Random.Range(10, 15) draws a new threshold from 10 to 14 on each tap, and
        // reaching it plays death and resets the count.
        if ((Time.time-prev_time_animation_switched) <= 1.0f)       
        {
            stopRotationCoroutine();

            if ((++damage_touch_count) >= UnityEngine.Random.Range(10, 15)) 
            {
                damage_touch_count = 0;
                bac.playDeathAnimation();
            }
            else if (damage_touch_count >1)
            {
                Dbg.log("Rotate3DChar.switchAnimation() playreceivedamage", true);
                bac.playReceiveDamageAnimation();
            }            
        }
        else
        {
            // A slow tap resets the count and starts a random animation only when none is playing.
            damage_touch_count = 0;
            if (!bac.animationInProcess())
            {
                bac.playRandomAnimation();
            }   
        }

        prev_time_animation_switched = Time.time;
    }

    void Update()
    {
        if(was_down)
        {
            if(rotation_processing)
            {
                if (MyInput.isDown())
                {
                    // Example: the touch began at x 300 with the angle at 10, and the touch is now
                    // at x 340, so delta is 40 and the Y angle is set to 10 - 40 = -30.
                    delta = MyInput.getPosition().x - base_x;
                    
                    Vector3 local_angl = hero_platform.transform.localEulerAngles;

                    hero_platform.transform.localEulerAngles = new Vector3(local_angl.x, base_rotation - delta, local_angl.z);
                }
                else
                {
                    onMouseUp();
                    // delta keeps its last drag value, so a release after little movement counts
                    // as a tap.
                    if(Mathf.Abs(delta) < 5.0f)
                    {
                        switchAnimation();
                    }
                    
                }
            }
            else
            {
                switchAnimation();
            }
        }
    }

    public void setColliderPositionZ(float pos_z)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        // Only the collider's Z centre changes; X and Y keep their values.
        box.center = new Vector3(box.center.x, box.center.y, pos_z);
    }
}
