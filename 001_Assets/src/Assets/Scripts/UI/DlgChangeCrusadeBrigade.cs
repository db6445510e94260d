/*
 * Crusade brigade editor built on the shared brigade-change dialog. It lets only heroes alive in
 * the crusade be picked up or fight. Each brigade change is written to CrusadeModel and broadcast
 * through UIEventManager. While enabled it listens to crusade events: a new won count or
 * started-today count closes it, and unit-state or brigade updates redraw it. OK is interactive
 * only while the brigade holds a living hero, and it starts the crusade battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DlgChangeCrusadeBrigade : DlgChangeBrigadeBase
{
    protected sealed override void Awake()
    {
        base.Awake();

        // Subscribed once in Awake, unlike the crusade events, which are paired between OnEnable
        // and OnDisable; pressing OK shows the not-enough-heroes tooltip.
        btn_ok.onDownUIItem += onDownBtnBattle;
    }

    protected sealed override void OnEnable()
    {
        ClientEventManagerCrusade.onCrusadeWonCount     += onCrusadeWonCount;
        ClientEventManagerCrusade.onCrusadesStartedToday += onCrusadesStartedToday;
        ClientEventManagerCrusade.onCrusadeUnitsState   += onCrusadeUnitsState;
        ClientEventManagerCrusade.onCrusadePlayerBrigade += onCrusadePlayerBrigade;

        base.OnEnable();
        // Each time the dialog opens, dead heroes are removed from the stored crusade brigade.
        CrusadeModel.deleteDeadUhsFromBrigade();
    }

    protected sealed override void OnDisable()
    {
        base.OnDisable();

        ClientEventManagerCrusade.onCrusadeWonCount     -= onCrusadeWonCount;
        ClientEventManagerCrusade.onCrusadesStartedToday -= onCrusadesStartedToday;
        ClientEventManagerCrusade.onCrusadeUnitsState   -= onCrusadeUnitsState;
        ClientEventManagerCrusade.onCrusadePlayerBrigade -= onCrusadePlayerBrigade;
    }

    protected sealed override void draw()
    {
        // The reserve is reloaded from the viewer before the brigade and reserve are drawn, so
        // every redraw reflects the current crusade state.
        reserve_uhs = GlobalCache.p_viewer.getCrusadeReserveUhs();

        setBrigade(GlobalCache.p_viewer.crusade.player_brigade);
        setReserve();

        checkBtnOk();
    }

    protected sealed override void sortReserve()
    {
        base.sortReserve();
        // A full re-sort with the crusade comparer runs after the base sort, so the crusade order
        // decides the final reserve order.
        reserve_uhs.Sort(CrusadeBarracksComparer.Instance);
    }

    sealed protected override bool canBarrackItemIdFight(BarrackItemId barrackItem_id)
    {
        return base.canBarrackItemIdFight(barrackItem_id)
            && CrusadeModel.isUnitStateAlive(barrackItem_id);
    }

    protected sealed override void drawAvaContentBase(AvaContentBase acb, UnitHero uh)
    {
        base.drawAvaContentBase(acb, uh);

        ((AvaContentCrusade)acb).setUnitHero(uh);
    }

    protected sealed override IEnumerator down(Vector2 screen_finger_pos, Vector2 object_finger_pos)
    {
        // A press on a dead hero is ignored unless is_down_acb_team_acb is set, so dead reserve
        // heroes cannot be picked up.
        if (!CrusadeModel.isUnitStateAlive(down_uh) && !is_down_acb_team_acb)
        {
            yield break;
        }
        yield return base.down(screen_finger_pos, object_finger_pos);
    }

    protected sealed override void changeBrigade()
    {
        base.changeBrigade();
        
        // Saves the new brigade after the base has moved the hero, then notifies listeners.
        setCrusadeBrigade();
        UIEventManager.crusadeBrigadeChanged();
    }

    protected sealed override void putToReserve()
    {
        base.putToReserve();

        // A hero just returned to the reserve is re-sorted into crusade order before the brigade
        // is saved.
        reserve_uhs.Sort(CrusadeBarracksComparer.Instance);
        
        setCrusadeBrigade();
        UIEventManager.crusadeBrigadeChanged();
    }

    void setCrusadeBrigade()
    {
        // brigade_uhs is copied into brigade_set, and that set is handed to CrusadeModel; the OK
        // state is then rechecked against the new brigade.
        brigade_set.setBrigade(brigade_uhs);
        CrusadeModel.setCrusadeBrigade(brigade_set);

        checkBtnOk();
    }

    void onCrusadeWonCount(byte crusade_idx)
    {
        closeDlg();
    }

    void onCrusadesStartedToday(byte crusades_started_today)
    {
        closeDlg();
    }

    void onCrusadeUnitsState()
    {
        draw();
    }

    void onCrusadePlayerBrigade()
    {
        draw();
    }

    void checkBtnOk()
    {
        btn_ok.setInteractive(CrusadeModel.hasAnyAliveUhInBrigade());
    }
    

    void onDownBtnBattle(tk2dUIItem uiitem)
    {
        Managers.tipManager().AddTooltipInfo(BaseS.NOT_ENOUGH_HEROES_IN_SQUAD, uiitem);
    }

    protected sealed override void onBtnClickOk()
    {
        // Dialogs are closed and the loading block is shown only when the start succeeds; on
        // failure this dialog stays open.
        if (CrusadeModel.startCrusadeBattle())
        {
            Managers.dlgManager().CloseAllDlg();
            Managers.blockedGUI().blockLoading(LoadingTipS.TITLE_BATTLE);
        }
    }

    protected sealed override void onChangeLanguage()
    {
        setTitle  (DialogsS.DLG_PREPARE_CRUSADE_BATTLE);

        btn_ok.setName(BaseS.TO_BATTLE);

        tm_team_name.text      = BaseS.YOURSQUAD;
        tm_brigade_empty.text  = BaseS.NO_HEROES_IN_RESERVE;
    }
    
    #region HelpPointForUI_l
    /// <summary>
    /// Returns the avatar of the first living reserve hero with the requested melee flag.
    /// reserve_acbs is indexed in step with reserve_uhs, and the method returns null if no hero
    /// matches.
    /// </summary>
    public Transform reservedTransformByIsMelee(bool is_melee)
    {
        for (int i = 0; i < reserve_uhs.Count; i++)
        {
            if (CrusadeModel.isUnitStateAlive(reserve_uhs[i]) 
                && (reserve_uhs[i].isMelee == is_melee))
            {
                return reserve_acbs[i].transform;
            }
        }
        return null;
    }
    
    public Transform brigadeTransformByPos(UnitPos unit_pos)
    {
        // Gives brigade_acbs[(int)unit_pos] when unit_pos lies in POS_N1..POS_S2, and null for any
        // other value.
        for (UnitPos pos = UnitPos.POS_N1; pos <= UnitPos.POS_S2; pos++)
        {                    
            if (pos == unit_pos)
            {
                return brigade_acbs[(int)pos].transform;
            }
        }
        return null;
    }
    #endregion
}
