/*
 * Shows one daily quest: its name with the required count, the points it awards, and a progress
 * bar.
 */
using UnityEngine;

public class DailyQuestProgeressUI : MonoBehaviour {

    tk2dTextMesh tm_name;
    tk2dTextMesh tm_points;
    PointsBarUI pb_ui;

    void Awake() {

        tm_name = transform.Find("Name").GetComponent<tk2dTextMesh>();
        tm_points = transform.Find("MaxValue").GetComponent<tk2dTextMesh>();

        pb_ui = GetComponentInChildren<PointsBarUI>();
        pb_ui.init();
    }

    public void init(DailyQuestInfo.DailyQuestInfoStruct dqis, short progress_value) {

        tk2dTextMeshExpands.scaledTextWith2Colors(tm_name, TaskAwardsStrings.getDailyQuestName(dqis.daily_quest_id), TextGradient.YELLOW, dqis.need_progress, CommonUIFuncs.timesTxt(dqis.need_progress));
        tm_points.text = dqis.points_for_quest.ToString();
        
        // Progress is capped at the target, so 7 of 5 draws as 5 of 5. The bar switches to its
        // second color once progress reaches the target.
        pb_ui.setPointsBar(Mathf.Min(progress_value, dqis.need_progress), dqis.need_progress, 0, 1.0f, 0.0f);
        pb_ui.setProgressBar(progress_value >= dqis.need_progress ? CommonFuncsView.hexToColor("009115FF") : CommonFuncsView.hexToColor("454C7EFF"));
    }
}
