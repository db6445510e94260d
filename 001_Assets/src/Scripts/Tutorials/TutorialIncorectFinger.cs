/*
 * A mouse press on this object's collider asks the tutorial panel to replay the last finger.
 */
using UnityEngine;

public class TutorialIncorectFinger : MonoBehaviour
{
    private void OnMouseDown() {
        Managers.tutorialPanel().initLastFinger();
    }
}
