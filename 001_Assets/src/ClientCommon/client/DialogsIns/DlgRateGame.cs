/// <summary>
/// Asks the player to rate the game on Google Play: OK marks it rated and opens the store, NO
/// records the current time, and closing marks it rated.
/// </summary>
public class DlgRateGame : DlgBase
{
    protected override void Awake()
    {
        btn_cancel.action_click += onBtnCancel;
        btn_ok.action_click     += onBtnOk;
        base.Awake();
    }

    void onBtnOk()
    {
        setGameIsRated();
        Starter.openStore();
    }

    void onBtnCancel()
    {
        // Calls base.closeDlg directly, so this path skips setGameIsRated and only stores the
        // time.
        base.closeDlg();
        LocalSave.socialNetworkRatingTime = MyTime.curTime;
    }


    public override void closeDlg()
    {
        base.closeDlg();
        setGameIsRated();
    }

    void setGameIsRated()
    {
        SocialNetworkType social_id = SocialNetworkType.SNT_UNDEFINED;

        social_id = SocialNetworkType.SNT_GOOGLE_PLAY_GAMES;

        // The local save is updated only when MainModel.setSocialNetworkRated returns true.
        if (MainModel.setSocialNetworkRated (social_id))
        {
            LocalSave.socialNetworkRating = social_id;
        }
    }

    protected override void onChangeLanguage()
    {
        string name = null;

        name = "Google Play";

        setTitle(DialogsS.DLG_EVALUATE_GAME_TITLE);

        tk2dTextMeshExpands.textWith2Colors(txt_subtitle, DialogsS.DLG_EVALUATE_GAME_SUBTITLE, TextGradient.LIME, name);

        btn_ok.setName(BaseS.YES);
        btn_cancel.setName(BaseS.NO);
        btn_close.setName(BaseS.NO_LONGER_OFFER);
    }
}
