/// <summary>
/// A dialog for editing the offline-arena defence brigade, built on DlgChangeBrigadeBase. draw
/// fills the reserve with the viewer's offline-arena heroes and sets the current defence brigade.
/// It runs again whenever onArenaOfflineMyBrigade fires while the dialog is enabled. OK copies the
/// chosen heroes into the stored defence brigade and sends it through ArenaModel. The dialog closes
/// only if that call returns true.
/// </summary>
public class DlgChangeArenaDefBrigade : DlgChangeBrigadeBase
{
    protected sealed override void OnEnable()
    {
        ClientEventManagerArena.onArenaOfflineMyBrigade += onArenaOfflineMyBrigade;
        base.OnEnable();
    }

    protected sealed override void OnDisable()
    {
        base.OnDisable();
        ClientEventManagerArena.onArenaOfflineMyBrigade -= onArenaOfflineMyBrigade;
    }

    protected sealed override void draw()
    {
        reserve_uhs = GlobalCache.p_viewer.getOfflineArenaUnitHeroes();
        setBrigade(GlobalCache.p_viewer.arena_offline_info.defence_brigade);
        setReserve();
    }

    protected sealed override void drawAvaContentBase(AvaContentBase ava_content_base, UnitHero uh)
    {
        base.drawAvaContentBase(ava_content_base, uh);

        ava_content_base.updateStarsLevelAva(uh.barrackItemId, uh.getLevel, uh.colorLevel);
        // The sign icon marks a hero that can be improved by runes, souls or skills.
        ava_content_base.initSignIcon(UnitsModel.canUnitBeImprovedByRunesOrSoulsOrSkills(uh));
    }

    protected sealed override void onBtnClickOk()
    {
        brigade_set.setBrigade(brigade_uhs);

        // The stored defence brigade is updated before ArenaModel is called. It stays changed even
        // when that call returns false and the dialog remains open.
        GlobalCache.p_viewer.arena_offline_info.defence_brigade.setBrigade(brigade_set);

        if (ArenaModel.setArenaOfflineBrigade(brigade_set))
        {
            closeDlg();
        }
    }

    void onArenaOfflineMyBrigade()
    {
        draw();
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle(DialogsS.DLG_CHANCE_DEF_TEAM);
        btn_ok.setName(BaseS.APPLY);
        btn_close.setName(BaseS.CANCEL);
        tm_team_name.text = ArenaS.YOUR_TEAM;
        tm_brigade_empty.text = BaseS.NO_HEROES_IN_RESERVE;
    }
}
