/*
 * Shows the viewer's daily quests and the prize they lead to. Each enable and each daily-quest
 * event rebuilds both grids from GlobalCache: one progress row per entry in
 * DailyQuestInfo.daily_quest_info, plus the prize tiles until the prize is taken. The take button
 * opens the shared award dialog with the prize list. Its callback claims the prize and closes this
 * dialog only if the claim reports success.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgDailyQuestInfo : DlgBase
{
    tk2dUIScrollableArea scroll;
    GridLayout gl_award;
    GridLayout gl_quest_progress;

    tk2dTextMesh tm_awards_title;
    tk2dTextMesh tm_awards_got;
    tk2dTextMesh tm_points_title;
    tk2dTextMesh tm_points_value;
    tk2dTextMesh tm_head_tittle;
    tk2dTextMesh tm_head_points;
    tk2dTextMesh tm_head_progress;

    List<TaskAwardBase> awards;

    protected override void Awake()
    {
        scroll = transform.Find("ContentDlg/QuestsScrollContent").GetComponent<tk2dUIScrollableArea>();
        gl_quest_progress = scroll.contentContainer.GetComponent<GridLayout>();
        tm_head_tittle = scroll.transform.Find("Background/Head/Name").GetComponent<tk2dTextMesh>();
        tm_head_points = scroll.transform.Find("Background/Head/MaxValue").GetComponent<tk2dTextMesh>();
        tm_head_progress = scroll.transform.Find("Background/Head/Progress").GetComponent<tk2dTextMesh>();

        tm_points_title = transform.Find("ContentDlg/PointsProgressInfoCont/Title").GetComponent<tk2dTextMesh>();
        tm_points_value = transform.Find("ContentDlg/PointsProgressInfoCont/Value").GetComponent<tk2dTextMesh>();
        
        tm_awards_title = transform.Find("ContentDlg/AwardsInfoCont/Title").GetComponent<tk2dTextMesh>();
        tm_awards_got = transform.Find("ContentDlg/AwardsInfoCont/AwardsGot").GetComponent<tk2dTextMesh>();
        gl_award = transform.Find("ContentDlg/AwardsInfoCont").GetComponentInChildren<GridLayout>();
        btn_ok.action_click += onGetPrizes;

        base.Awake();
    }

    void OnEnable()
    {
        ClientEventManagerDailyQuest.onDailyQuestAllInfo      += onDailyQuestAllInfo;
        ClientEventManagerDailyQuest.onDailyQuestOneInfo         += onDailyQuestOneInfo;
        // Draws the current progress on every enable, then keeps it current through the subscribed
        // events until disable.
        drawDailyQuestProgeress();
    }

    void OnDisable()
    {
        ClientEventManagerDailyQuest.onDailyQuestAllInfo      -= onDailyQuestAllInfo;
        ClientEventManagerDailyQuest.onDailyQuestOneInfo         -= onDailyQuestOneInfo;
    }

    void onDailyQuestOneInfo(DailyQuestInfo.DailyQuestId daily_quest_id, short cnt)
    {
        drawDailyQuestProgeress();
    }

    void onDailyQuestAllInfo()
    {
        drawDailyQuestProgeress();
    }

    void drawDailyQuestProgeress()
    {
        // Both grids are cleared before respawning, so repeated redraws do not stack rows or
        // tiles.
        despawnItems(gl_quest_progress);
        despawnItems(gl_award);

        // The take button is shown only while DailyQuestModel reports that the prize can be taken.
        btn_ok.gameObject.SetActive(DailyQuestModel.canGetDailyQuestPrize());

        DailyQuest dq = GlobalCache.p_viewer.daily_quest;
        tk2dTextMeshExpands.textWith2Colors(txt_title, DialogsS.DLG_DAILY_QUEST_TITLE,
            TextGradient.GREEN, dq.need_progress_points_for_prize);

        DailyQuestPrizeInfo dq_prize = GlobalCache.getDailyQuestPrizeInfo(dq.prize_type);
        // Kept so that onGetPrizes passes the same prize list to the award dialog.
        awards = dq_prize.awards;
        tm_points_value.text = string.Format("{0}/{1}", dq.all_progress_points, dq.need_progress_points_for_prize);

        foreach (DailyQuestInfo.DailyQuestInfoStruct str in DailyQuestInfo.daily_quest_info)
        {
            short v = 0;
            // When a quest has no entry in pass_progress, TryGetValue leaves v at 0, so that row
            // shows zero progress.
            dq.pass_progress.TryGetValue(str.daily_quest_id, out v);

            spawnItem(ItemsUIIds.DAILY_QUEST_PROGRESS, gl_quest_progress.transform).GetComponent<DailyQuestProgeressUI>().init(str, v);
        }

        gl_quest_progress.updatePosAndContentLength(scroll);

        // Once the prize is taken, the "no awards" text replaces the prize tiles and no tiles are
        // spawned.
        tm_awards_got.gameObject.SetActive(dq.is_prize_got);
        // awards
        if (!dq.is_prize_got)
        {
            foreach (TaskAwardBase award in awards)
            {
                Transform award_trans = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform).transform;
                AwardBaseUI award_ui = award_trans.GetComponent<AwardBaseUI>();
                award_ui.initAward(award, 0);
            }
            gl_award.updatePos();
        }
    }

    void onGetPrizes()
    {
      // callbackTakeAwards is handed to the award dialog manager together with the prize list and
      // description.
      Managers.dlgManager().addDlgAward(awards, DialogsS.DLG_AWARD_COMMON_DESC_DAILY_QUEST, callbackTakeAwards);
    }
    void callbackTakeAwards()
    {
      // The button is hidden and the dialog closed only when the prize claim returns true; on
      // false, both stay as they are.
      if (DailyQuestModel.getDailyQuestPrize())
      {
        btn_ok.gameObject.SetActive(false);
        closeDlg();
      }
    }

    /// <summary>
    /// Despawns both grids before the base close, so pooled rows and tiles are returned every time
    /// the dialog closes.
    /// </summary>
    public override void closeDlg()
    {
    	despawnItems(gl_quest_progress);
			despawnItems(gl_award);
			base.closeDlg();
    }

    /// <summary>
    /// Reapplies every static label and the button name, so a language switch updates the texts
    /// that are not redrawn from quest data.
    /// </summary>
    protected override void onChangeLanguage()
    {
        tm_points_title.text = DialogsS.DLG_DAILY_QUEST_MADEUP;
        tm_awards_title.text = DialogsS.DLG_DAILY_QUEST_AWARD;
        tm_awards_got.text = DialogsS.DLG_NEW_AWARDS_NO_AWARDS;
        tk2dTextMeshExpands.scaledOneLineText(tm_head_tittle, DialogsS.DLG_DAILY_QUEST_HEAD_TITLE);
        tk2dTextMeshExpands.scaledOneLineText(tm_head_points, DialogsS.DLG_DAILY_QUEST_HEAD_POINTS);
        tk2dTextMeshExpands.scaledOneLineText(tm_head_progress, DialogsS.DLG_DAILY_QUEST_HEAD_PROGRESS);
        btn_ok.setName(BaseS.TAKE);
    }
}
