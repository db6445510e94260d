/*
 * Raid result dialog with one award block per raid battle, followed by a controller for the boss
 * entrance. The controller starts a boss battle, or explains in a tooltip why it cannot start,
 * with a live countdown while the prize delay runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgVictoryRaidMission : DlgBase
{
    GridLayout gl_results;
    tk2dUIScrollableArea scroll;

    /// <summary>
    /// Holds the spawned blocks so closeDlg can release each block's inner items; it is cleared at
    /// the next fill.
    /// </summary>
    List<RaidBattleAwardsBlockUI> entry_list = new List<RaidBattleAwardsBlockUI>();
    protected override void Awake()
    {
        scroll = transform.Find("ContentDlg/ContentResult/ScrollRect").GetComponent<tk2dUIScrollableArea>();
        gl_results = scroll.contentContainer.GetComponent<GridLayout>();

        base.Awake();
    }

    public void setBattleResults(List<BattleResult> battle_results, List<List<TaskAwardBase>> raid_awards)
    {
        RaidBattleAwardsBlockUI raid_award_block = null;
        entry_list.Clear();
        // Results and award lists are paired by index, and the loop stops at the shorter list. For
        // example, 3 results and 2 award lists give 2 blocks numbered 1 and 2.
        for (int i = 0; i < battle_results.Count && (i < raid_awards.Count); i++)
        {
            raid_award_block = spawnItem(ItemsUIIds.RAID_BATTLE_AWARDS, gl_results.transform).GetComponent<RaidBattleAwardsBlockUI>();
            raid_award_block.setBattleResult(i + 1, battle_results[i], raid_awards[i]);
            entry_list.Add(raid_award_block);
        }
        gl_results.updatePosAndContentLength(scroll, true);
    }

    public override void closeDlg()
    {
        // The grid's block items are despawned first, then each block releases its own items
        // through entry_list.
        despawnItems(gl_results);
        for (int i = 0; i < entry_list.Count; i++)
        {
            entry_list[i].despawnItems();
        }
        base.closeDlg();
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_VICTORY_RAID_TITLE);

        btn_close.setName(BaseS.CLOSE);
    }
}

#region ControllerS
public class BossBattleMissionEntrance : MonoBehaviour
{
    public void startBossBattle()
    {
        Dbg.log("BossMissionEntrance.startBossBattle()");
        // On success, all dialogs close and battle loading is shown; on failure, nothing changes.
        if (BossesModel.startBossBattle())
        {
            Managers.dlgManager().CloseAllDlg();
            Managers.blockedGUI().blockLoading(LoadingTipS.TITLE_BATTLE);
        }
    }

    public void showWhyCantStartBattle(tk2dUIItem uiitem)
    {
        Dbg.log("BossMissionEntrance.showWhyCantStartBattle()");

        // Reasons are checked in order and only the first match is shown; if none matches, no
        // tooltip appears.
        if (MissionModel.brigadeNoUnits())
        {
            Managers.tipManager().AddTooltipInfo(string.Format(BaseS.NOT_ENOUGH_HEROES_IN_SQUAD_BTN, DialogsS.DLG_PREPARE_BATTLE_BTN_BRIGADE), uiitem);
        }
        else
        if (GlobalCache.p_viewer.bosses.gotMaxBossesPrizeToday())
        {
            Managers.tipManager().AddTooltipInfo(DialogsS.PANEL_BOSS_CANT_FIGHT_BY_PRIZES, uiitem);
        }
        else
        if (GlobalCache.p_viewer.bosses.isPrizeGotDelay())
        {
            StartCoroutine(showBtnOkTip(uiitem));
        }
    }

    System.Collections.IEnumerator showBtnOkTip(tk2dUIItem uiitem)
    {
        // One WaitForSeconds is reused for every tick of the countdown.
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();

        Bosses bosses = GlobalCache.p_viewer.bosses;

        System.TimeSpan ts = bosses.timeSpanToNextBossFight();
        // Only TimeSpan.Minutes and Seconds are shown, so hours are dropped; for example, 1h 5m 3s
        // shows 5 and 3.
        TooltipDynamicInfoUI tip = Managers.tipManager().AddTooltipInfo(string.Format(DialogsS.DLG_PREPARE_BOSS_MESSAGE_TYPE1,
                                                                                  ts.Minutes, ts.Seconds), uiitem);
        yield return wfs;

        // The countdown refreshes each tick while any tooltip is open and the prize delay lasts,
        // and ends as soon as either stops.
        while (Managers.tipManager().AnyTipOpened && GlobalCache.p_viewer.bosses.isPrizeGotDelay())
        {
            ts = bosses.timeSpanToNextBossFight();
            tip.setMessage(string.Format(DialogsS.DLG_PREPARE_BOSS_MESSAGE_TYPE1,
                                        ts.Minutes, ts.Seconds));
            yield return wfs;
        }
    }
}
#endregion ControllerS
