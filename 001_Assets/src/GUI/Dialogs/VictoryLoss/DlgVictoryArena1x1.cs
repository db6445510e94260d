/*
 * Shows the result of a 1x1 realtime arena battle. It picks the viewer's own entry from the battle
 * result and hands it to the shared victory dialog. It then fills the versus panel, hero
 * experience, current rating and wager outcome. setBattleResult is the single entry point and
 * needs Awake to have cached the text meshes first.
 */
using UnityEngine;

public class DlgVictoryArena1x1 : DlgVictoryBase {

    private ArenaContentVS arena_content_vs;

    private tk2dTextMesh tm_cur_rate;
    private tk2dTextMesh tm_wager;

    protected override void Awake()
    {
        arena_content_vs = this.transform.Find("ContentDlg/ContentVS").GetComponent<ArenaContentVS>();
        tm_cur_rate =  this.transform.Find("ContentDlg/ContentPrize/TextCurRate").GetComponent<tk2dTextMesh>();
        tm_wager = this.transform.Find("ContentDlg/ContentPrize/TextCurWager").GetComponent<tk2dTextMesh>();

        base.Awake();
    }

    public void setBattleResult(BattleResult b_result)
    {
        PersonResult viewer_person_result = null;
        // The viewer's entry is found by the sign of its rewards. After a win it is the first
        // person with any positive crystals, gold or rating; after a loss, the first with any
        // negative one. For example, received_rate = -12 with zero gold and crystals matches the
        // loss branch.
        if (BattleModel.isInViewerTeam(b_result.team_won))
        {
            viewer_person_result = b_result.persons.Find((p) => p.received_crystals > 0 || p.received_gold > 0 || p.received_rate > 0);
        }
        else
        {
            viewer_person_result = b_result.persons.Find((p) => p.received_crystals < 0 || p.received_gold < 0 || p.received_rate < 0);
        }

        base.setBattleResult(b_result, viewer_person_result);

        arena_content_vs.initHumans();
        showUnitsExp(b_result.units);
        showRate();
        showWagerState(viewer_person_result);
    }

    private void showRate()
    {
        tm_cur_rate.text = string.Format(DialogsS.DLG_VICTORY_YOUR_RATE, GlobalCache.p_viewer.rate_info.rate);
    }

    private void showWagerState(PersonResult person_result)
    {
        int wager_received = 0;
        // Only the field that matches the wager type is read. A type outside these three leaves
        // the wager text unchanged and wager_received at 0.
        switch (person_result.wager_type)
        {
            case BattleArena1x1WagerType.A1X1_RATE:
                wager_received = person_result.received_rate;
                tm_wager.text = string.Format(wager_received > 0 ? DialogsS.DLG_VICTORY_WAGER_RATING : DialogsS.DLG_VICTORY_WAGER_RATING_LOST, wager_received);
                break;
            case BattleArena1x1WagerType.A1X1_GOLD:
                 wager_received = person_result.received_gold;
                 tm_wager.text = string.Format(wager_received > 0 ? DialogsS.DLG_VICTORY_WAGER_GOLD : DialogsS.DLG_VICTORY_WAGER_GOLD_LOST, wager_received );
                break;
            case BattleArena1x1WagerType.A1X1_CRYSTALS:
                 wager_received = person_result.received_crystals;
                 tm_wager.text = string.Format(wager_received > 0 ? DialogsS.DLG_VICTORY_WAGER_CRYSTAL : DialogsS.DLG_VICTORY_WAGER_CRYSTAL_LOST, wager_received );
                break;
        }
        // Gradient 1 marks a gain; 7 marks zero or a loss.
        tm_wager.textureGradient = wager_received > 0 ? 1 : 7;
    }
}
