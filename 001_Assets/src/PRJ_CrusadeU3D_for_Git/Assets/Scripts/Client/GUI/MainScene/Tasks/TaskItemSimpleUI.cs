/*
 * Shows one task award as an icon, a title and a two-line description, all looked up from the
 * award id and level.
 */
using UnityEngine;
using System;

public class TaskItemSimpleUI : MonoBehaviour {

    private tk2dSlicedSprite ss_main_icon;
    private tk2dTextMesh tm_title;
    private tk2dTextMesh tm_descr;

    private void Awake() {
        ss_main_icon = transform.Find("ContentLeft/AwardIcon").GetComponent<tk2dSlicedSprite>();
        tm_title = transform.Find("ContentRight/ContentTitle/TextTaskName").GetComponent<tk2dTextMesh>();
        tm_descr = transform.Find("ContentRight/ContentTitle/TextTaskDesc").GetComponent<tk2dTextMesh>();
    }

    public void init(AwardId award_id, byte award_level, AwardsInfo awards_info) {
        Managers.spriteHelper().setSpriteAward(ss_main_icon, award_id);
        setDesc(award_id, award_level, awards_info);
    }

    private void setDesc(AwardId award_id, byte award_level, AwardsInfo awards_info) {
        // AI_MISSIONS_DONE shows the plain task name; every other award passes the name and level
        // through TasksS.AWARDS_NAME.
        if (award_id == AwardId.AI_MISSIONS_DONE) {
            tm_title.text = String.Format("{0}", TaskAwardsStrings.getTaskName(award_id, award_level));
        } else {
            tm_title.text = String.Format(TasksS.AWARDS_NAME, TaskAwardsStrings.getTaskName(award_id, award_level), award_level);
        }
        // The first line is the to-do text and the second the done text, which also takes
        // awards_info.
        tm_descr.text = String.Format("{0}\n{1}", TaskAwardsStrings.getTaskDescrTodo(award_id, award_level),
            TaskAwardsStrings.getTaskDescrDone(award_id, award_level, awards_info));
    }
}
