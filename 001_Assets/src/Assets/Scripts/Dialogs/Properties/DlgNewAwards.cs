/*
 * Shows newly earned awards as task items in a grid and lets the player claim them; both the OK
 * and cancel buttons claim every award that can still be taken, then close the dialog after one
 * second. While enabled it also listens for single awards being granted elsewhere, drops those
 * from its list and closes once the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgNewAwards : DlgBase
{

    List<AwardIdAndLevel> new_awards;
    GridLayout gl_award;

    protected override void Awake()
    {
        btn_ok.action_click += onGetAllAwards;
        btn_cancel.action_click += onGetAllAwards;

        gl_award = GetComponentInChildren<GridLayout>();

        base.Awake();
    }

    /// <summary>
    /// Spawns one task item per award into the grid, with the level narrowed to a byte, and then
    /// lays the grid out once.
    /// </summary>
    public void init( List<AwardIdAndLevel> new_awards )
    {
        Dbg.logFormat("DlgNewAwards.init()   new_awards.Length {0}", new_awards.Count);
        this.new_awards = new_awards;

        for (int i = 0; i < new_awards.Count; i++)
        {
            spawnItem(ItemsUIIds.TASK_ITEM, gl_award.transform).GetComponent<TaskItemUI>().init(new_awards[i].award_id, (byte)new_awards[i].level);
        }

        gl_award.updatePos();
    }

    void onGetAllAwards()
    {
        // Keeps only awards that can still be claimed; when the claim succeeds a click sound plays
        // and the list is emptied. The delayed close runs whether or not the claim succeeded.
        new_awards = AwardsModel.filterAwardsByCanGet(new_awards);
        if (AwardsModel.getAwards(new_awards.ToArray()))
        {
            Managers.audioManager().playUI(SoundUIId.CLICK_02);
            new_awards.Clear();
        }

        StartCoroutine(TweenUI.waitAndDo(1.0f, closeDlg));
    }

    /// <summary>
    /// Removes the entry whose id and level match the granted award; an empty list schedules the
    /// close after one second.
    /// </summary>
    void onAwardsGot(AwardId award_id, byte award_level, int unit_user_id)
    {
        new_awards.Remove(new_awards.Find((AwardIdAndLevel award) => { return award.award_id == award_id && award.level == award_level; }));
        if (new_awards.Count <= 0) {
            StartCoroutine(TweenUI.waitAndDo (1.0f, closeDlg));
        }
    }

    void OnEnable()
    {
        ClientEventManagerAwards.onAwardsGot += onAwardsGot;
    }

    void OnDisable()
    {
        ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_NEW_AWARDS_TITLE);
        btn_ok.setName(DialogsS.DLG_NEW_AWARDS_BTN_OK);
    }

    /// <summary>
    /// Despawns the items init put into the grid before the base close, so the next init starts
    /// with an empty grid.
    /// </summary>
    public override void closeDlg()
    {
        MonoBehaviourExpands.myDespawnItems(this, gl_award);
        base.closeDlg();
    }
}
