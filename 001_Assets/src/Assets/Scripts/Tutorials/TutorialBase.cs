/*
 * Base component for tutorial steps. While enabled it listens for dialog open, reopen and close
 * events, and on each one it drops the current finger and any pending delayed callback. Finger
 * requests go to the tutorial panel in one of two ways: as a named tutorial finger when a tutorial
 * is playing outside help mode, or otherwise as a helper finger tagged with a FingerId. initialize
 * and initializeDelay gate a subclass's setup callback. The first call schedules the callback and
 * returns false. In help mode the callback waits HelpManager.DELAY_BEFORE_HELPER seconds before it
 * runs.
 */
using System;
using System.Collections;
using UnityEngine;

public class TutorialBase : MonoBehaviour
{
    /// <summary>
    /// Id used for helper fingers when no explicit FingerId is passed; deleteHelperFinger with no
    /// argument removes this one.
    /// </summary>
    protected FingerId finger_id;

    protected bool is_initialize;
    /// <summary>
    /// Handle of the running delayBeforeHelper coroutine, so a restart or stop can cancel it.
    /// </summary>
    private Coroutine delay_coroutine;
    private Action callback_action;
    /// <summary>
    /// Starts true and is reset to true by stopCoroutineHelper. It is false only while the delayed
    /// callback runs, so initializeDelay called from inside that callback returns true instead of
    /// scheduling again.
    /// </summary>
    private bool is_delay = true;

    /// <summary>
    /// Returns false on the first call, after starting the action as a coroutine with zero delay.
    /// Every later call returns true, so a subclass can tell setup that is still pending from setup
    /// that has already been scheduled.
    /// </summary>
    protected bool initialize(Action action)
    {
        if (is_initialize == false)
        {
            is_initialize = true;
            StartCoroutine(TweenUI.waitAndDo(0f, action));
            return false;
        }
        return true;
    }

    protected virtual void dlgOpen(DlgBase dlg_base)
    {
        stopCoroutineHelper();
        deleteHelperFinger();
    }

    protected virtual void dlgClose(DlgBase dlg_base)
    {
        stopCoroutineHelper();
        deleteHelperFinger();

        // Closing the new-level dialog while one of these dialogs is still open only unblocks the
        // tutorial panel, and skips setting the last road.
        if (dlg_base is DlgNewLevel)
        {
            if (Managers.dlgManager().isDlgOpen(typeof(DlgTasks)) ||
                Managers.dlgManager().isDlgOpen(typeof(DlgTasksQuest)) ||
                Managers.dlgManager().isDlgOpen(typeof(DlgNewAwards)) ||
                Managers.dlgManager().isDlgOpen(typeof(DlgChestPrize)) ||
                Managers.dlgManager().isDlgOpen(typeof(DlgChestPrizeOrder)) || 
                Managers.dlgManager().isDlgOpen(typeof(DlgTaskMission)) ||
                Managers.dlgManager().isDlgOpen(typeof(DlgAlchemy)))
            {
                Managers.tutorialManager().unblockTutorialPanel();
                return;
            }
        }

        // Closing an error dialog leaves the help road untouched.
        if( dlg_base is DlgError )
        {
            return;
        }

        Managers.helpManager().setLastRoadToLocation();
    }

    /// <summary>
    /// stateBtnSetting runs on every call, whatever dialog is passed. The result is true only for
    /// the settings dialog during the first tutorial stage.
    /// </summary>
    protected bool isDlgSettingInFirstStageTutorial(DlgBase dlg_base)
    {
        Managers.tutorialManager().stateBtnSetting();

        if ((dlg_base is DlgSetting) && Managers.tutorialManager().isFirstStageTutorial())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ButtonScript overloads target the button transform as the 2D anchor, with no 3D anchor, the
    /// button's dimensions and a square shape. Overloads without a FingerId use the finger_id
    /// field.
    /// </summary>
    protected void addHelperFinger(string name_field, ButtonScript button_script, string sorting_layer = "SceneLayer", bool is_blackouts = false)
    {
        addHelperFinger(name_field, button_script.btnTransform, null, button_script.btnDimensions, true, finger_id, sorting_layer, is_blackouts);
    }
    
    protected void addHelperFinger(string name_field, ButtonScript button_script, FingerId finger_id, string sorting_layer = "SceneLayer", bool is_blackouts = false)
    {
        addHelperFinger(name_field, button_script.btnTransform, null, button_script.btnDimensions, true, finger_id, sorting_layer, is_blackouts);
    }
    
    protected void addHelperFinger(string name_field, Transform following_2d, Transform following_3d, Vector2 size, bool is_square, string sorting_layer = "SceneLayer", bool is_blackouts = false)
    {
        addHelperFinger(name_field, following_2d, following_3d, size, is_square, finger_id, sorting_layer, is_blackouts);
    }

    /// <summary>
    /// In tutorial mode name_field and is_blackouts are used and finger_id and sorting_layer are
    /// ignored. In help mode the reverse holds.
    /// </summary>
    protected void addHelperFinger(string name_field, Transform following_2d, Transform following_3d, Vector2 size, bool is_square, FingerId finger_id, string sorting_layer = "SceneLayer", bool is_blackouts = false)
    {
        if ((HelpManager.isHelpMode == false) && Managers.tutorialManager().playTutorial)
        {
            Managers.tutorialPanel().addTutorialFinger(name_field, following_2d, following_3d, size, is_square, is_blackouts);
        }
        else
        {
            Managers.tutorialPanel().addHelperFinger(following_2d, following_3d, size, is_square, finger_id, sorting_layer);
        }
    }
    
    protected void dlgBaseOpen(DlgBase dlg_base)
    {
        addHelperFinger(string.Empty, dlg_base.btn_ok, dlg_base.sorting_layer_name);
    }
    
    /// <summary>
    /// Does nothing when the help manager marks this dialog as one that should stay open, or when
    /// the dialog has no close button.
    /// </summary>
    protected void addHelperCloseDlg(DlgBase dlg_base)
    {
        if (Managers.helpManager().unclosedDlg(dlg_base))
        {
            return;
        }

        if (dlg_base.btn_close != null)
        {
            addHelperFinger(string.Empty, dlg_base.btn_close.GetComponent<ButtonScript>(), dlg_base.sorting_layer_name);
        }
    }
    
    protected void addHelperAnimation2dto2d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square)
    {
        Managers.tutorialPanel().addTutorialAnimation2dto2d(name_field, animation_0, animation_1, size, is_square);
    }
    
    protected void addHelperAnimation2dto3d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square)
    {
        Managers.tutorialPanel().addTutorialAnimation2dto3d(name_field, animation_0, animation_1, size, is_square);
    }
    
    protected void addHelperAnimation3dto2d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square)
    {
        Managers.tutorialPanel().addTutorialAnimation3dto2d(name_field, animation_0, animation_1, size, is_square);
    }
    
    protected void addHelperAnimation3dto3d(string name_field, Transform animation_0, Transform animation_1, Vector2 size, bool is_square)
    {
        Managers.tutorialPanel().addTutorialAnimation3dto3d(name_field, animation_0, animation_1, size, is_square);
    }
    
    /// <summary>
    /// NO_FINGER_ID, the default, means the finger_id field is removed.
    /// </summary>
    protected void deleteHelperFinger(FingerId custom_finger_id = FingerId.NO_FINGER_ID)
    {
        if (custom_finger_id == FingerId.NO_FINGER_ID)
        {
            Managers.tutorialPanel().deleteHelperFinger(finger_id);
        }
        else
        {
            Managers.tutorialPanel().deleteHelperFinger(custom_finger_id);
        }
    }

    protected void completeTask()
    {
        Managers.helpManager().skipRoad();
        deleteHelperFinger();
        stopCoroutineHelper();
    }
    
    /// <summary>
    /// Clears any finger first. In tutorial mode it behaves like initialize. Otherwise it stores
    /// the action, restarts the delay and returns false. It returns true only when is_delay is
    /// false, which happens only inside the running callback.
    /// </summary>
    protected bool initializeDelay(Action action)
    {
        deleteHelperFinger();

        if ((HelpManager.isHelpMode == false) && Managers.tutorialManager().playTutorial)
        {
            return initialize(action);
        }

        if( is_delay )
        {
            callback_action = action;
            startCoroutineHelper();
            return false;
        }

        return true;
    }

    private void startCoroutineHelper()
    {
        // Stopping first means each new request restarts the full delay and never leaves two
        // timers running.
        stopCoroutineHelper();
        delay_coroutine = StartCoroutine(delayBeforeHelper());
    }

    public void stopCoroutineHelper()
    {
        is_delay = true;
        MonoBehaviourExpands.myStopCoroutine(this, ref delay_coroutine);
    }
    
    /// <summary>
    /// Sets is_delay to false before the callback and clears callback_action after it. The final
    /// stopCoroutineHelper resets is_delay to true and clears the stored coroutine handle.
    /// </summary>
    private IEnumerator delayBeforeHelper() 
	{ 
        yield return new WaitForSeconds(HelpManager.DELAY_BEFORE_HELPER);
        if (callback_action != null)
        {
            is_delay = false;
            callback_action();
            callback_action = null;
        }
        stopCoroutineHelper();
	}

    protected void skipCallback()
    {
        if (callback_action != null)
        {
            callback_action = null;
        }
    }

    protected virtual void OnEnable()
    {
        UIEventManager.dlgOpen += dlgOpen;
        UIEventManager.dlgClose += dlgClose;
        // A reopened dialog is handled the same as a freshly opened one.
        UIEventManager.dlgReOpened += dlgOpen;
    }

    protected virtual void OnDisable()
    {
        UIEventManager.dlgOpen -= dlgOpen;
        UIEventManager.dlgClose -= dlgClose;
        UIEventManager.dlgReOpened -= dlgOpen;
        // Cancels the pending delay and removes the finger, so no callback or finger outlives the
        // disabled component.
        stopCoroutineHelper();
        deleteHelperFinger();
    }
}
