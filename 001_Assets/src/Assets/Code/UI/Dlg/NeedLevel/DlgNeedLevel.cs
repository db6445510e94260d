/// <summary>
/// Level-gate error dialog that plays the error sound on opening, closes on OK, and fills its
/// subtitle with the current and required level, using the viewer's level when cur_level is
/// negative and the hero-level text when is_hero_level is set.
/// </summary>
public class DlgNeedLevel : DlgBase
{
    protected override void Awake()
    {
        sound_dlg_open = SoundUIId.CLICK_ERROR;
        btn_ok.action_click += closeDlg;        
        base.Awake();
    }

    public void initDlgNeedLevel(int need_level, int cur_level = -1, bool is_hero_level = false)
    {
        if (cur_level < 0)
        {
            cur_level = GlobalCache.p_viewer.level.getLevel();
        }
        setSubtitle(string.Format((is_hero_level) 
            ? DialogsS.DLG_NEED_HERO_LEVEL_SUB_TITLE : 
            DialogsS.DLG_NEED_VIEWER_LEVEL_SUB_TITLE, cur_level, need_level));
    }

    protected override void onChangeLanguage()
    {       
        setTitle(BaseS.OOOOPS);
        btn_ok.setName(BaseS.OK);
    }
}
