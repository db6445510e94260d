/// <summary>
/// Builds the boss-prize rules text and shows it in a rules dialog. getPriceDescr formats six prize
/// tiers from the Bosses arrays and joins them under a heading. DlgBossRules puts that text into
/// the subtitle each time it is enabled. On a language change it sets the title, the red delay rule
/// and the close button label.
/// </summary>
public static class BossDescrFactory
{
    public static string getPriceDescr()
    {
        string[] prize_descrs = new string[6];
        for (byte i = 0; i < 6; ++i)
        {
            // Tier 0 uses the first format and tiers 1 to 5 use the second; each Bosses array must
            // hold at least six entries.
            prize_descrs[i] =
                string.Format((i == 0) ? DialogsS.DLG_BOSS_PRIZE_DESCR1 : DialogsS.DLG_BOSS_PRIZE_DESCR2,
                              Bosses.BOSSES_FIGHTS_COUNTS[i],
                              Bosses.BOSSES_CRYSTAL_PRIZES[i],
                              Bosses.BOSSES_GOLD_PRIZES[i]);
        }

        // Lines after the heading end in a comma, and the last one ends in "!".
        string descr = string.Format("{0}\n{1},\n{2},\n{3},\n{4},\n{5},\n{6}!", DialogsS.DLG_BOSS_PRIZE_DESCR,
                                     prize_descrs[0], prize_descrs[1], prize_descrs[2],
                                     prize_descrs[3], prize_descrs[4], prize_descrs[5]
                                    );

        return descr;
    }
}

public class DlgBossRules : DlgBase
{
    tk2dTextMesh tm_delay_rule;

    protected override void Awake()
    {
        tm_delay_rule = transform.Find("ContentDlg/ContentWinsCount/TextGetPrizeDescr").GetComponent<tk2dTextMesh>();

        base.Awake();
    }

    void OnEnable()
    {
        show();
    }

    void show()
    {
        txt_subtitle.text = BossDescrFactory.getPriceDescr();
    }
    
    protected override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_BOSS_RULES_TITLE);
        // 36000 deciseconds is 3600 seconds, so the delay is formatted as one hour and drawn in
        // the red second colour.
        tk2dTextMeshExpands.textWith2Colors(tm_delay_rule, DialogsS.DLG_BOSS_RULES_DELAY,
                                            TextGradient.RED, TimeStringFormatFactory.timeFromDeciseconds(
                                                                                36000ul));
        
        btn_close.setName(BaseS.CLOSE);
    }
}
