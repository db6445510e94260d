/*
 * Runs a slow-motion camera zoom during battle and the return from it, using the main camera, its
 * ColorCorrectionCurves saturation and Time.timeScale. setCameraInViewer or setCameraInEnemy
 * tweens the camera to an offset from target_pos while lowering time scale and saturation.
 * setCameraToDefault tweens it back to the battle camera's start pose. Partway back, fatalityTween
 * calls outFatality to restore time scale, saturation, blur and battle UI, and at the end it calls
 * skipFatality, which also stops coroutines, clears the static is_fatality flag, unpauses the
 * battle and returns every unit to the Default layer. Camera components are fetched lazily and
 * cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroesBattleFatality : MonoBehaviour
{
    /// <summary>
    /// Stopped together with fatality_coroutine in skipFatality.
    /// </summary>
    private Coroutine impact_corutine;
    private Coroutine fatality_coroutine;
    /// <summary>
    /// Evaluated with elapsed unscaled seconds, so the curve's time axis is in seconds and should
    /// span 0 to FATALITY_TIME_IN; a value of 1 makes each lerp land on its target.
    /// </summary>
    public AnimationCurve fatality_curve_in;
    /// <summary>
    /// Same as fatality_curve_in, but spanning 0 to FATALITY_TIME_OUT; its value passing 0.5 is
    /// what triggers outFatality.
    /// </summary>
    public AnimationCurve fatality_curve_out;

    private UnityStandardAssets.ImageEffects.ColorCorrectionCurves color_correction;
    private Transform cam_transform;
    private GameObject go_fatality_camera;
    /// <summary>
    /// Base point that POS_IN_VIEWER or POS_IN_ENEMY is added to when the camera zooms in.
    /// </summary>
    private Vector3 target_pos = Vector3.zero;

    public float IMPACT_DELAY = 0.8f;
    public float FATALITY_TIME_IN = 0.4f;
    public float FATALITY_TIME_OUT  = 1.5f;
    /// <summary>
    /// Time.timeScale reached during the zoom in; 0.4 makes the game run at 40 percent speed.
    /// </summary>
    public float TIME_MIN_VALUE = 0.4f;
    public float SATURATION_MIN_VALUE = 0.3f;

    /// <summary>
    /// The enemy and viewer poses mirror each other: x position and yaw only change sign.
    /// </summary>
    public Vector3 POS_IN_ENEMY = new Vector3(-3.49f, 3.34f, -4.55f);
    public Vector3 ROT_IN_ENEMY = new Vector3(33f, 29.81f, 0f);
    public Vector3 POS_IN_VIEWER = new Vector3(3.49f, 3.34f, -4.55f);
    public Vector3 ROT_IN_VIEWER = new Vector3(33f, -29.81f, 0f);

    public static bool is_fatality = false;
    
    void OnDisable()
    {
    }

    public void initFatality(AnimationControllerBase attacker_acb, 
                             AnimationControllerBase target_acb, 
                             List<AnimationControllerBase> damaged_acb = null)
    {
    }

    private void skipFatality()
    {
        MonoBehaviourExpands.myStopCoroutine(this, ref impact_corutine);
        MonoBehaviourExpands.myStopCoroutine(this, ref fatality_coroutine);

        is_fatality = false;
        Time.timeScale = 1f;
        BattleModel.setPause(false);

        camFatality.SetActive(false);

        Managers.mainCameraManager().setActiveBlur(false);
        colorCorrection.enabled = false;

        // With no battle processor there are no units to restore, so the layer reset is skipped.
        if(CurState.cur_battle_processor != null)
        {
            BattleUnitsHolder units = CurState.cur_battle_processor.units_order;
            for(byte i = 0; i < units.Count; ++i)
            {
                AnimationControllerBase acb = HeroesBattleController.getCharacterAnimController(units[i]);
                if(acb != null) 
                {
                    // Takes every unit off Upper3D, which the zoom view relies on, and puts it
                    // back on Default.
                    setLayer(acb, false);
                }
            }
        }

        Managers.battlePanel().setActiveAllContent(true);
        ((HeroesBattleController)Managers.heroesBattleController()).tutorial().showAllFightBar(true);
    }

    private void outFatality()
    {
        // Runs midway through the return tween, so the game speed and colours come back while the
        // camera is still moving. The remaining frames keep lerping toward 1, the target set by
        // setCameraToDefault, so they stay consistent.
        Time.timeScale = 1f;
        colorCorrection.saturation = 1f;

        Managers.mainCameraManager().setActiveBlur(false);
        colorCorrection.enabled = false;

        Managers.battlePanel().setActiveAllContent(true);
        ((HeroesBattleController)Managers.heroesBattleController()).tutorial().showAllFightBar(true);
    }

    public void impactFatality()
    {
    }

    private void setLayer(AnimationControllerBase acb, bool is_upper)
    {
        setLayer(acb.gameObject, is_upper);
        // After the object is moved, the hit collider is set to the layer id the controller
        // reports, so it does not stay on the visual layer.
        acb.characterAnimCoef.collider_hit.gameObject.layer = acb.getLayerIdTarget;
    }

    private void setLayer(GameObject go, bool is_upper)
    {
        LayersManager.changeLayer(go, is_upper ? "Upper3D" : "Default");
    }

    private void setCameraToDefault()
    {
        CameraBase camera = Managers.mainCameraManager().getLocationCamera(SceneLocationId.LOC_BATTLE);
        // Passing skipFatality as func both ends the fatality after the move and enables the
        // midway outFatality call in fatalityTween.
        setCameraToPos(camera.start_position, camera.start_rotation, 1f, 1f, fatality_curve_out, FATALITY_TIME_OUT, skipFatality);
    }

    private void setCameraInViewer()
    {
        setCameraIn(POS_IN_VIEWER, ROT_IN_VIEWER);
    }

    private void setCameraInEnemy()
    {
        setCameraIn(POS_IN_ENEMY, ROT_IN_ENEMY);
    }

    private void setCameraIn(Vector3 pos, Vector3 rot)
    {
        colorCorrection.enabled = true;
        // target_pos is world-independent here: the sum is written to localPosition.
        Vector3 target = target_pos + pos;
        setCameraToPos(target, rot, TIME_MIN_VALUE, SATURATION_MIN_VALUE, fatality_curve_in, FATALITY_TIME_IN);
    }

    private void setCameraToPos(Vector3 to_pos, Vector3 to_rot, float to_time, float to_saturation, AnimationCurve anim_curve, float tween_time, Action func = null)
    {
        // Only one camera tween runs at a time; starting a new one cancels the previous mid-move.
        MonoBehaviourExpands.myStopCoroutine(this, ref fatality_coroutine);
        fatality_coroutine = base.StartCoroutine(fatalityTween(to_pos, to_rot, to_time, to_saturation, anim_curve, tween_time, func));
    }

    private IEnumerator fatalityTween(Vector3 to_pos, Vector3 to_rot, float to_time, float to_saturation, AnimationCurve anim_curve, float tween_time, Action func)
    {
        Quaternion to_quaternion = Quaternion.Euler(to_rot);
        float time = 0f;
        float value = 0f;
        bool  deinit = false;

        while(time < tween_time)
        {
            value = anim_curve.Evaluate(time);
            // Each frame lerps from the current value, not from the start, so the camera closes a
            // share of the remaining gap. With value 0.2 and 10 units left, it is 8 units away
            // after one frame and 6.4 after the next.
            camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, to_pos, value);
            camTransform.localRotation = Quaternion.Lerp(camTransform.localRotation, to_quaternion, value);
            Time.timeScale = Mathf.Lerp(Time.timeScale, to_time, value);
            colorCorrection.saturation = Mathf.Lerp(colorCorrection.saturation, to_saturation, value);

            // The deinit flag makes outFatality run once per tween, and only for tweens that have
            // an end callback.
            if(func != null && !deinit && value > 0.5f)
            {
                deinit = true;
                outFatality();
            }

            yield return null;
            // Unscaled time is used because this loop changes Time.timeScale itself; at a scale of
            // 0.4, scaled time would stretch a 0.4 second tween to one second.
            time += Time.unscaledDeltaTime;
        }

        // Only position and rotation are snapped at the end; time scale and saturation keep
        // whatever value the last frame reached.
        camTransform.localPosition = to_pos;
        camTransform.localRotation = to_quaternion;

        if(func != null) { func(); }
    }

    private UnityStandardAssets.ImageEffects.ColorCorrectionCurves colorCorrection
    {
        get { 
            // Unity's == null is also true for a destroyed component, so the cache is refetched
            // after the camera is replaced.
            if(color_correction == null) {
                color_correction = (UnityStandardAssets.ImageEffects.ColorCorrectionCurves)(Managers.mainCamera()).GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>(); 
            } 
            return color_correction; 
        }
    }

    private Transform camTransform
    {
        get { 
            if(cam_transform == null) { 
                cam_transform = (Managers.mainCamera()).transform; 
            } 
            return cam_transform; 
        }
    }

    private GameObject camFatality
    {
        get {
            if(go_fatality_camera == null) { 
                // Requires the main camera to have a direct child named FatalityCamera; otherwise
                // Find returns null and .gameObject throws.
                go_fatality_camera = ((Managers.mainCamera().transform)).Find("FatalityCamera").gameObject;
            } 
            return go_fatality_camera;
        }
    }
}
