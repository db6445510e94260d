/*
 * Shows the battle's turn order by fading in a dark backing sprite and tweening the avatars of
 * living units into a centred row near the top of the screen, while the avatars of dead units go
 * back to their column slots. setUnitsOrder opens the list and setUpdateUnitsOrder redoes the
 * layout. setAllUnitsReset closes the list and returns all ten avatars to their stored column
 * positions, at once when the reset is hard. The show_unit_list flag lets open and update act only
 * when needed. tuneAva enlarges one avatar and shares the tune_ava_corutine handle with tweenAva,
 * which stops that scale tween before any move.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlePanelUIOrder : MonoBehaviour {
    private tk2dSlicedSprite spr_units_order;
    private Coroutine tune_ava_corutine;

    /// <summary>
    /// Placeholder values; Awake overwrites both from the real half screen size.
    /// </summary>
    private float screen_center = 480f;
    private float screen_up = 320f;
    private bool show_unit_list;

    private const float AVA_OFFSET = 70f;



    private void Awake() {
        spr_units_order = GetComponent<tk2dSlicedSprite>();
        screen_center = CommonFuncsView.halfScreenSize.x;
        screen_up = CommonFuncsView.halfScreenSize.y;
        // The row sits 40 units below the top edge of the half screen height.
        screen_up -= 40f;
    }

    private void OnDisable() {
        setAllUnitsReset(true);
    }

    //показываем порядок юнитов
    public void setUnitsOrder() {
        // Repeated calls do nothing until setAllUnitsReset clears the flag.
        if (show_unit_list) return;
        show_unit_list = true;


        //ставим борду к списку
        StartCoroutine(TweenUI.tweenColor(spr_units_order, 
            spr_units_order.color, new Color(0f, 0f, 0f, 1f), 0.15f, 0f));

        //выставляем аватары
        setUpdateUnitsOrder();

        UIEventManager.battleUnitsOrderShowed();
    }

    //обновить порядок юнитов
    public void setUpdateUnitsOrder() {
        // Updates while the list is closed are ignored, so avatars stay in their columns.
        if (!show_unit_list) return;


        //двигаем аватары убитых юнитов в ряд
        List<BattleUnit> ally_units = CurState.cur_battle_processor.units_order.sortedDeathUnitsOrder;
        foreach (BattleUnit bu in ally_units) {   
            setUnitReset(bu);
        }


        //двигаем аватары живых юнитов в окошко
        ally_units = CurState.cur_battle_processor.units_order.sortedAliveUnitsOrder;
        int cnt_u = ally_units.Count - 1;
        // Centres the row around world x zero, e.g. 3 alive units give cnt_u = 2, start_x = center
        // - 70 - center = -70, so x = -70, 0, 70; a single unit lands at 0.
        float start_x = screen_center - AVA_OFFSET * cnt_u / 2;
        start_x -= screen_center; //перевод к Z0 в глобальных координатах


        BattleUnit bu2 = null;
        AvaContentBattle ava_cont = null;
        HeroAvaGlowMode ava_glow_mode = HeroAvaGlowMode.NONE;
        for (byte i = 0; i < ally_units.Count; i++) {
            bu2 = ally_units[i];
            ava_cont = Managers.battlePanel().avas.avaContentBattle(bu2);


            // The first unit in the sorted alive list gets the attacker glow; the others get the
            // ally-magic or hit glow depending on the viewer's team.
            ava_glow_mode = HeroAvaGlowMode.ATTAKER;
            if (i > 0) {
                ava_glow_mode = BattleModel.isInViewerTeam(bu2.teamIdx) ? 
                    HeroAvaGlowMode.TARGET_MAGIC_ALLY : HeroAvaGlowMode.TARGET_HIT;
            }
            ava_cont.setEnableGlow(true, ava_glow_mode);


            StartCoroutine(TweenUI.tweenGameObjInGlobalPos(ava_cont.gameObject, ava_cont.transform.position, new Vector3(start_x + i * AVA_OFFSET, screen_up, 0f), 0.25f, 0f));
        }
        ally_units.Clear();


        if (Managers.battlePanel().tooltipHeroBufParams != null) {
            (Managers.battlePanel().tooltipHeroBufParams as TooltipHeroBufParamsUI).updateTooltip();
        }
    }

    //двигаем аватары в начальную позицию с правильной борыдой
    public void setAllUnitsReset(bool hard_reset = false) {
        // avaPosition needs the positions that initAvas records; without them indexing would fail.
        if (!Managers.battlePanel().avas.hasAvasPosition) return; //если не инициализированы аватары
        // A soft reset only runs while the list is shown; a hard reset, used from OnDisable,
        // always proceeds.
        if (!hard_reset && !show_unit_list) return;
        show_unit_list = false;



        // The soft path fades the backing over 0.15 s; the hard path sets it transparent at once,
        // because coroutines cannot start on a disabled object.
        if (!hard_reset) {
            HeroesBattlePlatform.setPlatformSelectLast();

            //убираем борду под юнитов
            StartCoroutine(TweenUI.tweenColor(spr_units_order, spr_units_order.color, 
                new Color(0f, 0f, 0f, 0f), 0.15f, 0f));
        } else {
            spr_units_order.color = Color.clear;
        }


        GameObject go_ava = null;
        Vector3 local_pos = Vector3.zero;
        BattlePanelUIAvas avas = Managers.battlePanel().avas;
        // Five slots per column, indexed by UnitPos 0 to 4.
        for (sbyte i = 0; i < 5; i++) {

            //левая колонка
            go_ava = avas.avaContentBattle(true, (UnitPos)i).gameObject;
            local_pos = Managers.battlePanel().avas.avaPosition(i);
            tweenAva(go_ava, local_pos, hard_reset);


            //правая колонка
            go_ava = avas.avaContentBattle(false, (UnitPos)i).gameObject;
            local_pos = Managers.battlePanel().avas.avaPosition(i);
            // The right column has no stored positions of its own, so it mirrors the left column's
            // position.
            local_pos = CommonFuncsView.screenPosFrom2DInvert(local_pos, true, false, false);
            tweenAva(go_ava, local_pos, hard_reset);
        }
    }

    //сдвинуть аватару назад
    private void setUnitReset(BattleUnit bu) {
        GameObject go_ava = Managers.battlePanel().avas.avaContentBattle(bu).gameObject;
        Vector3 local_pos = Managers.battlePanel().avas.avaPosition((sbyte)bu.posInBrigade);
        // The position is mirrored only for units outside the viewer's team, which matches the
        // left column being the viewer's side.
        local_pos = CommonFuncsView.screenPosFrom2DInvert(local_pos, !BattleModel.isInViewerTeam(bu.teamIdx), false, false);
        tweenAva(go_ava, local_pos, false);
    }

    //сдвиг юнита в нужную точку
    private void tweenAva(GameObject go_ava, Vector3 fin_pos, bool hard_reset) {
        //так нужно сделать, чтобы цепочка не внутренние цепочки не прерывались причиной была одна приходящая извне
        MonoBehaviourExpands.myStopCoroutine(this, ref tune_ava_corutine);

        // Undoes any enlargement left by tuneAva before the move.
        go_ava.transform.localScale = Vector3.one;
        if (hard_reset) {
            go_ava.transform.position = fin_pos;
        } else {
            StartCoroutine(TweenUI.tweenGameObjInGlobalPos(go_ava, go_ava.transform.position, fin_pos, 0.25f, 0f));
        }
    }

    //подчеркиваем юнита
    public void tuneAva(BattleUnit bu) {
        // Stops a running scale tween, clears the scale of all ten avatars, then grows the chosen
        // one to 1.3 over 0.1 s; the stored handle lets the next call cancel it.
        MonoBehaviourExpands.myStopCoroutine(this, ref tune_ava_corutine);

        //сбросим трансформацию всех
        BattlePanelUIAvas avas = Managers.battlePanel().avas;
        for (sbyte i = 0; i < 5; i++) {
            avas.avaContentBattle(true, (UnitPos)i).transform.localScale = Vector3.one;
            avas.avaContentBattle(false, (UnitPos)i).transform.localScale = Vector3.one;
        }

        GameObject go_ava = avas.avaContentBattle(bu).gameObject;
        tune_ava_corutine = StartCoroutine(TweenUI.tweenScaleGameObj(go_ava, go_ava.transform.localScale.x, 
            1.3f, 0.1f, 0f));
    }
}
