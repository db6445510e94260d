using UnityEngine;

// Class that abstracts Input security free system.
public class MyInput
{
    /// <summary>
    /// 9999 is the sentinel for "no finger recorded"; real finger ids are compared against it.
    /// </summary>
    static int DEFAULT_FINGER_ID = 9999;
    static int finger_id_on_down = DEFAULT_FINGER_ID;
    /// <summary>
    /// While this is true, setLastTouchAsTouchOnDown records nothing new until resetTouch clears
    /// it.
    /// </summary>
    static bool was_down_set = false;

    // Set last touch as last touch phase (last move).
    public static void setLastTouchAsTouchOnDown()
    {
        // Already set.
        if (was_down_set)
        {
            return;
        }

        // With no touch present, the flag is still set while the id stays at the sentinel. No
        // finger is recorded until the next reset.
        if (Input.touchSupported && Input.touchCount > 0)
        {
            // fingerId of last element refer always to last on screen finger touch.
            finger_id_on_down = Input.touches[Input.touchCount - 1].fingerId;
        }

        was_down_set = true;
    }

    // Current touch on-screen position.
    public static Vector3 getPosition()
    {
        if (Input.touchSupported)
        {
            return getTouchByFingerId(finger_id_on_down).position;
        }
        else
        {
            return Input.mousePosition;
        }
    }

    // Getting finger touch by index.
    public static Touch getTouchByFingerId(int finger_id)
    {
        // If no touch has the id, a default Touch is returned, with position zero and phase Began,
        // which isDown counts as still down.
        Touch[] all_touches = Input.touches;

        foreach (Touch one_touch in all_touches)
        {
            if (one_touch.fingerId == finger_id)
            {
                return one_touch;
            }
        }

        // Default touch when no finger with this id is found.
        return new Touch();
    }

    // Reset input data therefore single touch on-screen interaction to undefined need to call setTouch() method to start another interaction cycle.
    public static void resetTouch()
    {
        if (!was_down_set)
        {
            return;
        }
        finger_id_on_down = DEFAULT_FINGER_ID;
        was_down_set = false;
    }

    // Does on-screen finger was down?
    public static bool wasDown()
    {
        // Touch interface supported and touch on down was registered for last finger.
        // Multi-touch isn't handled here.
        if (Input.touchSupported)
        {
            // Zero or one touch ends the cycle. wasDown can be true only with two or more touches
            // whose last is not the recorded finger.
            if (Input.touchCount <= 1)
            {
                resetTouch();
            }

            // After a reset the id is the sentinel, so && stops before indexing touches when
            // touchCount is 0.
            return finger_id_on_down != DEFAULT_FINGER_ID && finger_id_on_down != Input.touches[Input.touchCount - 1].fingerId;
        }
        else
        {
            // Returns false on editor due to clicking back to editor window.
            return false;
        }
    }

    // Is a finger touch on screen.
    public static bool isDown()
    {
        if (Input.touchSupported)
        {
            // No touches means the interaction is over, so the recorded finger is cleared.
            if (Input.touchCount <= 0)
            {
                resetTouch();
                return false;
            }

            if (finger_id_on_down == DEFAULT_FINGER_ID)
            {
                return false;
            }

            TouchPhase phase = getTouchByFingerId(finger_id_on_down).phase;
            // Every phase except Ended and Canceled counts as down.
            return phase != TouchPhase.Ended && phase != TouchPhase.Canceled;
        }
        else
        {
            // Is indifferent to where user clicks (mouse button / keyboard key) even outside of the game window.
            return Input.anyKey;
        }
    }

    // Is last touch on screen is touch on down.
    public static bool isLastTouchIsTouchOnDown()
    {
        if (Input.touchSupported)
        {
            if (finger_id_on_down == DEFAULT_FINGER_ID)
            {
                return false;
            }

            // touchCount is checked first so that index touchCount - 1 is never -1.
            return Input.touchCount >= 1 && finger_id_on_down == Input.touches[Input.touchCount - 1].fingerId;
        }
        else
        {
            // Is indifferent to where user clicks (mouse button / keyboard key) even outside of the game window.
            return Input.anyKey;
        }
    }

    // On-screen mouse tracking - is the mouse cursor can enter on-screen.
    public static bool canMouseEnter()
    {
        // On touch platforms this always returns true.
        if (Input.touchSupported)
        {
            return true;
        }
        else
        {
            // Is indifferent to where user clicks (mouse button / keyboard key) even outside of the game window.
            return Input.anyKey;
        }
    }
}
