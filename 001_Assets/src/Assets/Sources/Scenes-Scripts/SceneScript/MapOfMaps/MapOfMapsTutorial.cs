/*
 * Points the tutorial finger at parts of the map selector: either one map item, found through the
 * controller by its id, or the controller's back button.
 */
using UnityEngine;

public class MapOfMapsTutorial : TutorialBase 
{ 
    public void helperClickMapItem(byte map_id, FingerId finger_id)
    {
        // initialize receives a delegate that repeats this same call with the same arguments; when
        // initialize returns false, nothing is shown here.
        if (! initialize(delegate()
                         {
                             helperClickMapItem(map_id, finger_id);
                         }))
        {
            return;
        }

        Transform transform = Managers.mapOfMapsController().getMapItemTransform(map_id);
        addHelperFinger("TUTORIAL_ENTER_MISSIONS",
                        null,
                        transform,
                        TutorialPanel.SIZE_BTN_CASTLE,
                        false,
                        finger_id,
                        "SceneLayer",
                        false);
    }

    public void helperClickBtnRevert(FingerId finger_id)
    {
        if (! initialize(delegate()
                         {
                             helperClickBtnRevert(finger_id);
                         }))
        {
            return;
        }

        ButtonScript buttonScript = Managers.mapOfMapsController().btnBack;
        addHelperFinger(string.Empty, buttonScript, finger_id, "SceneLayer", false);
    }
}
