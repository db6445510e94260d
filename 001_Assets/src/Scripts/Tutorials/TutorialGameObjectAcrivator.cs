/*
 * Shows its GameObject only while the viewer's tutorial_info.isTaskNoTask is true. It rechecks at
 * Start and on every tutorial-task or full-viewer-info event. It subscribes in Awake and
 * unsubscribes in OnDestroy, so it keeps listening while inactive.
 */
using UnityEngine;

public class TutorialGameObjectAcrivator : MonoBehaviour
{
    void Awake()
    {
        ClientEventManagerMain.onTutorialTask += onTutorialTask;
        ClientEventManagerMain.onFullViewerInfo += onFullViewerInfo;
    }

    void OnDestroy()
    {
        ClientEventManagerMain.onTutorialTask -= onTutorialTask;
        ClientEventManagerMain.onFullViewerInfo -= onFullViewerInfo;
    }

    void Start()
    {
        activate();
    }

    private void activate()
    {
        base.gameObject.SetActive(GlobalCache.p_viewer.tutorial_info.isTaskNoTask);
    }

    private void onTutorialTask(TutorialTask tutorial_task)
    {
        activate();
    }

    private void onFullViewerInfo(HumanPerson p)
    {
        activate();
    }
}
