using System;

// The dialog after a won boss battle: how many bosses were won in a row and, when that count brings a prize
// (Bosses.BOSSES_FIGHTS_COUNTS) and no prize was got during the delay, the button to get it (the counter is
// reset then); btn_cancel goes on fighting the bosses.
public class DlgBossPrize : DlgBase
{
    const ulong PRIZE_DELAY_DECISECONDS = 36000ul;

    tk2dTextMesh tm_prize_descr;

    protected override void Awake()
    {
        tm_prize_descr = transform.Find("ContentDlg/ContentWinsCount/TextGetPrizeDescr").GetComponent<tk2dTextMesh>();

        btn_ok.action_click += onClickBtnGetPrize;
        btn_cancel.action_click += closeDlg;

        base.Awake();
    }

    public void initBossPrize(byte bosses_won_count)
    {
        Dbg.logFormat("DlgBossPrize.initBossPrize( bosses_won_count {0} )", bosses_won_count);

        setSubtitle(string.Format(DialogsS.DLG_BOSS_PRIZE_YOU_HAVE_NUM_WINS, bosses_won_count, BossCrusadeStrings.getAwardString(bosses_won_count)));

        int prize_idx = Array.IndexOf(Bosses.BOSSES_FIGHTS_COUNTS, (int)bosses_won_count);
        bool prize_got_delay = GlobalCache.p_viewer.bosses.isPrizeGotDelay();
        string delay = TimeStringFormatFactory.timeFromDeciseconds(PRIZE_DELAY_DECISECONDS);

        bool can_get_prize = prize_idx >= 0 && !prize_got_delay;
        btn_ok.gameObject.SetActive(can_get_prize);

        if (can_get_prize)
        {
            btn_ok.setName(string.Format(DialogsS.DLG_BOSS_PRIZE_GET_AWARD, bosses_won_count, BossCrusadeStrings.getAwardString(bosses_won_count)));
            btn_cancel.setName(DialogsS.DLG_BOSS_PRIZE_NO_FIGHT_WITH_BOSS_AGAIN);

            string prize = string.Format((prize_idx == 0) ? DialogsS.DLG_BOSS_PRIZE_DESCR1 : DialogsS.DLG_BOSS_PRIZE_DESCR2,
                                         Bosses.BOSSES_FIGHTS_COUNTS[prize_idx],
                                         Bosses.BOSSES_CRYSTAL_PRIZES[prize_idx],
                                         Bosses.BOSSES_GOLD_PRIZES[prize_idx]);
            tm_prize_descr.text = string.Format("{0}\n{1}", prize, string.Format(DialogsS.DLG_BOSS_PRIZE_COUNTER_WILL_BE_RESETED, delay));
        }
        else
        {
            btn_cancel.setName(DialogsS.DLG_BOSS_PRIZE_FIGHT_WITH_BOSS_AGAIN);

            tm_prize_descr.text = prize_got_delay ? string.Format(DialogsS.DLG_BOSS_PRIZE_YOU_HAVE_GOT_AWARD, delay)
                                                  : DialogsS.DLG_BOSS_PRIZE_TO_GET_PRIZE;
        }
    }

    // the dialog ends the boss battle, as the victory dialogs do
    public override void closeDlg()
    {
        base.closeDlg();
        Managers.battleController().onSubmitBattleFinished();
    }

    void onClickBtnGetPrize()
    {
        if (BossesModel.bossesPrizeRequest())
        {
            closeDlg();
        }
    }

    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_BOSS_PRIZE_TITLE);
    }
}
