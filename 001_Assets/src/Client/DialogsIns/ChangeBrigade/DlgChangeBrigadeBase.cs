/*
 * Lets the player rearrange a brigade of heroes by dragging avatars between brigade slots and a
 * scrollable reserve list. A press starts the down coroutine, which waits for the finger to move
 * past a threshold before startDragging shows a floating copy of the hero. The drag coroutine then
 * moves that copy each frame, and findTarget picks either the nearest matching slot or the reserve
 * area. On release, stopDragging swaps heroes through changeBrigade or moves one out through
 * putToReserve. brigade_uhs and reserve_uhs stay index-aligned with brigade_acbs and reserve_acbs,
 * and onDownAcb relies on that to map a pressed avatar back to its hero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Reflection;

public abstract class DlgChangeBrigadeBase : DlgBase
{
    /// <summary>
    /// Pool of reserve avatars. setReserve only ever adds to this list, so it can hold more entries
    /// than reserve_uhs, and the surplus avatars are deactivated.
    /// </summary>
    protected List<AvaContentBase> reserve_acbs     = new List<AvaContentBase>(); //  Список боевых юнитов

    HeroAvaUI drag_ava;
    DragPositionComponent drag_component;

    protected tk2dTextMesh tm_team_name;           //  "Отряд"
    protected tk2dTextMesh tm_brigade_empty;       //  "Нет героев"

    [SerializeField]
    GameObject reserve_acb_prefab;               //  prefabs/ui/AvaContentBase

    tk2dUIScrollableArea scroll_reserve;    //  блок прокрутки с запасными
    GridLayout gl_content;

    tk2dSlicedSprite highlight_reserve;

    /// <summary>
    /// reserve_uhs[i] is drawn into reserve_acbs[i]. setReserve re-sorts this list, so its order
    /// changes whenever a hero is added or removed.
    /// </summary>
    protected List<UnitHero> reserve_uhs = null;     //  список юнитов запаса, привязанный к acb (BarrackItem Id задается в acb)

    protected BrigadeSet brigade_set = new BrigadeSet();
    protected AvaContentBase[] brigade_acbs  = null; //  кнопки в Бригаде
    /// <summary>
    /// One entry per brigade slot. A null entry marks an empty slot, which drawTeamPower skips and
    /// onDownAcb will not drag.
    /// </summary>
    protected UnitHero      [] brigade_uhs   = null; //  cписок юнитов в отряде, привязанный к acb

    PowerStatsUI def_power_stats;

    /// <summary>
    /// Centre and half-size of the reserve highlight, captured once in Awake. findTarget treats the
    /// drag as over the reserve when it lies inside these on both axes.
    /// </summary>
    Vector2 scroll_pos = Vector2.zero;
    Vector2 scroll_dim = Vector2.zero;

    /// <summary>
    /// The brigade slot currently glowing as the drop target, or NO_TARGET_TEAM_INDEX. When it is
    /// set on release, stopDragging swaps the heroes into it.
    /// </summary>
    int target_team_index;
    const int NO_TARGET_TEAM_INDEX = -1;

    AvaContentBase down_acb;
    protected UnitHero down_uh;
    /// <summary>
    /// Indexes brigade_acbs when is_down_acb_team_acb is true, and reserve_acbs and reserve_uhs
    /// otherwise.
    /// </summary>
    int             down_index;

    float min_dist_to_change_acb;
    float min_drag_dist;

    /// <summary>
    /// Set by setReserve. When the reserve fits without scrolling, any drag from it starts at once;
    /// otherwise only horizontal drags do.
    /// </summary>
    bool is_scrollable = true;
    /// <summary>
    /// True while a hero dragged from the brigade is over the reserve area. On release,
    /// stopDragging then calls putToReserve.
    /// </summary>
    bool is_drag_into_brigade = false;

    protected bool is_down_acb_team_acb;

    protected abstract void draw ();
    protected abstract void onBtnClickOk ();

    protected override void Awake()
    {        
        // Slots are taken from the TeamContent children in hierarchy order, and that order sets
        // the slot index used by brigade_melee_state and by the brigade set array.
        brigade_acbs = transform.Find("ContentDlg/TeamContent").GetComponentsInChildren<AvaContentBase>();
        tm_team_name = transform.Find("ContentDlg/TeamContent/TextTeamName").GetComponent<tk2dTextMesh>();       
        def_power_stats   = GetComponentInChildren<PowerStatsUI>();

        //  блок прокрутки с запасными
        scroll_reserve = transform.Find("ContentDlg/ReserveContent").GetComponent<tk2dUIScrollableArea>();
        gl_content = scroll_reserve.contentContainer.GetComponent<GridLayout>();

        //  "Нет героев"  в запасах
        tm_brigade_empty = scroll_reserve.transform.Find("Background/TextNoHero").GetComponent<tk2dTextMesh>();

        highlight_reserve = scroll_reserve.transform.Find("Background/HighLight").GetComponent<tk2dSlicedSprite>();
        
        //  для (вне запасов) драгаемой аватарки
        drag_ava = transform.Find("ContentDlg/HeroAva").GetComponent<HeroAvaUI>();
        // The floating avatar gets its DragPositionComponent at runtime and stays hidden until
        // startDragging.
        drag_component = drag_ava.gameObject.AddComponent<DragPositionComponent>();                

        btn_ok.action_click += onBtnClickOk;

        foreach (AvaContentBase acb in brigade_acbs)
            acb.GetComponent<DownPositionComponent>().onDown += onDownAcb;

        brigade_uhs = new UnitHero[brigade_acbs.Length];
                   
        tk2dSlicedSprite sss = drag_component.GetComponent<tk2dSlicedSprite>();
        // The overlap distance is half the drag sprite width scaled by the first slot's scale,
        // plus half that width scaled by the sprite's own scale. For example, width 100, slot
        // scale 1 and sprite scale 0.8 give 50 + 40 = 90.
        min_dist_to_change_acb = sss.dimensions.x * brigade_acbs[0].transform.localScale.x / 2 + sss.dimensions.x * sss.transform.localScale.x / 2;
        // The press-to-drag threshold grows with screen density. For example, 320 dpi gives 32,
        // and a dpi of 0 falls back to 8.
        min_drag_dist = Mathf.Max(8, Screen.dpi / 10);
        scroll_pos = highlight_reserve.transform.position;
        scroll_dim = highlight_reserve.GetComponent<tk2dSlicedSprite>().dimensions * 0.5f;
        drag_component.gameObject.SetActive(false);

        base.Awake();
    }

    protected virtual void OnEnable ()
    {      
        // Runs the derived dialog's draw every time the dialog is shown.
        draw();
    }

    protected virtual void OnDisable ()
    {      
        // Ends any unfinished drag when the dialog hides. It restores the pressed avatar, hides
        // the highlight and the floating avatar, and re-enables scrolling.
        resetDragComponents();
    }

    protected void setReserve()
    {
        // When there are more reserve heroes than grid children, the pool grows with new prefab
        // instances. Each new avatar gets the same press handler and the dialog's sorting layer.
        if (gl_content.child_list.Count < reserve_uhs.Count)
        {
            for (int i = gl_content.child_list.Count; i < reserve_uhs.Count; i++)
            {
                GameObject btn = (GameObject)Instantiate(reserve_acb_prefab);
                btn.transform.SetParent(scroll_reserve.contentContainer.transform, false);
                btn.GetComponent<DownPositionComponent>().onDown += onDownAcb;                
                LayersManager.changeSortingLayer(btn, sorting_layer_name);

                AvaContentBase acb = btn.GetComponent<AvaContentBase>();
                acb.init(true, true);
                reserve_acbs.Add(acb);
            }
        }
        else if (gl_content.child_list.Count > reserve_uhs.Count)
        {
            // Surplus children are only deactivated, not destroyed, so later calls can reuse them.
            for (int i = reserve_uhs.Count; i < gl_content.child_list.Count; i++)
            {
                gl_content.child_list[i].gameObject.SetActive(false);
            }
        }

        // With no reserve heroes, the empty label is shown and the method returns before layout,
        // scroll length and drawing.
        if (reserve_uhs.Count <= 0)
        {
            tm_brigade_empty.gameObject.SetActive(true);
            return;
        }

        tm_brigade_empty.gameObject.SetActive(false);

        gl_content.updatePos();
        gl_content.setContentLength(scroll_reserve, reserve_uhs.Count);
        is_scrollable = scroll_reserve.ContentLength > scroll_reserve.VisibleAreaLength;

        // Sorting before drawing keeps reserve_uhs[i] matched to reserve_acbs[i].
        sortReserve();

        for (int i = 0; i < reserve_uhs.Count; i++)
        {
            drawAvaContentBase(reserve_acbs[i], reserve_uhs[i]);
            gl_content.child_list[i].gameObject.SetActive(true);
        }
    }

    protected virtual void sortReserve()
    {
        reserve_uhs.Sort
        (
            delegate (UnitHero unit_0, UnitHero unit_1)
            {
                // Compares the second unit to the first, which sorts by descending power. For
                // example, powers 100 and 300 end up as 300, 100.
                return unit_1.totalPower.CompareTo(unit_0.totalPower);
            }
        );
    }

    protected void setBrigade(BrigadeSet brigade_set)
    {
        // Copies the given set into the dialog's own brigade_set, then reads it as an array
        // indexed by slot. That array needs at least one entry per brigade slot.
        this.brigade_set.setBrigade(brigade_set);

        BarrackItemId[] brigade_hset     = this.brigade_set.asArray();

        //  и отобразить всех героев, что в выставленном бригадном множестве
        for (int i = 0; i < brigade_acbs.Length; i++)
        {            
            if (canBarrackItemIdFight(brigade_hset[i]))
            {
                UnitHero uh = GlobalCache.p_viewer.findUnitByBarrackId(brigade_hset[i]);
                
                if (uh == null)
                {
                    // A fighting id with no matching unit is logged, and its slot is shown as
                    // empty.
                    Dbg.logErr("{0} BarrackItemId {1} has no UnitHero, uh == null ", MethodBase.GetCurrentMethod().Name, brigade_hset[i]);
                    brigade_uhs[i] = null;
                    brigade_acbs[i].setNotActive();
                    continue;
                }

                brigade_uhs[i] = uh;
                drawAvaContentBase(brigade_acbs[i], uh);
            }
            else
            {
                brigade_uhs[i] = null;
                brigade_acbs[i].setNotActive();
            }
        }

        drawTeamPower();
    }

    protected virtual bool canBarrackItemIdFight(BarrackItemId barrackItem_id)
    {
        // The base version counts every id except NO_HERO_ID as able to fight.
        return barrackItem_id != BarrackItemId.NO_HERO_ID;
    }

    protected virtual void drawAvaContentBase(AvaContentBase acb, UnitHero uh)
    {        
        // The base version only re-initialises the avatar and does not use uh; overrides decide
        // what a hero's avatar shows.
        acb.init(true, true);
    }

    void drawTeamPower ()
    {
        // Sums as ulong over occupied slots only. For example, 1200 and 800 with the other slots
        // empty shows "2000".
        ulong team_power = 0;
        foreach (UnitHero uh in brigade_uhs)
        {
            if (uh != null)
            {                
                team_power += uh.totalPower;
            }
        }
        def_power_stats.initPowerStats (DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, string.Format ("{0}", team_power));
    }

    //  нажали на элемент бригады или 
    void onDownAcb (DownPositionComponent dp_component, Vector2 screen_finger_pos, Vector2 object_finger_pos)
    {
        down_acb = dp_component.GetComponent<AvaContentBase>();

        // The pressed avatar is either a brigade slot or a reserve avatar. This result decides
        // which hero array down_index refers to.
        is_down_acb_team_acb = Array.Exists(brigade_acbs, team_acb => team_acb == down_acb);

        if (is_down_acb_team_acb)
        {
            down_index = Array.IndexOf(brigade_acbs, down_acb);
            down_uh = brigade_uhs[down_index];
        }
        else
        {
            down_index = reserve_acbs.IndexOf(down_acb);
            down_uh = reserve_uhs[down_index];
        }

        // Pressing an empty brigade slot starts no drag.
        if (down_uh == null) return;

        StartCoroutine(down(screen_finger_pos, object_finger_pos));
    }

    protected virtual IEnumerator down(Vector2 screen_finger_pos, Vector2 object_finger_pos)
    {
        down_acb.setEnableGlow(true, HeroAvaGlowMode.PRESS);
        // Checks once per frame while the finger stays down. Once the finger has moved at least
        // min_drag_dist from the press point, it decides once whether to drag and then exits.
        while (MyInput.isDown())
        {
            yield return null;

            Vector3 cur_finger_pos = MyInput.getPosition();

            float dist = Vector2.Distance(cur_finger_pos, screen_finger_pos);

            if (Mathf.Abs(dist) < min_drag_dist)
                continue;

            down_acb.setEnableGlow(false, HeroAvaGlowMode.NONE);
            if (is_down_acb_team_acb)
            {
                // A press that starts on a brigade slot always becomes a drag, and the reserve
                // area is lit white as a possible drop zone.
                highlight_reserve.gameObject.SetActive(true) ;
                highlight_reserve.color = CommonFuncsView.hexToColor("FFFFFFFF");

                startDragging (object_finger_pos);
            }
            else if (!is_scrollable)
            {
                startDragging (object_finger_pos);
            }

            //  горизонтальный вектор
            else if (Mathf.Abs(cur_finger_pos.x - screen_finger_pos.x) > Mathf.Abs(cur_finger_pos.y - screen_finger_pos.y))
            {
                // In a scrollable reserve, a mostly horizontal move becomes a drag and disables
                // scrolling until resetDragComponents. A mostly vertical move falls through to
                // yield break and leaves the gesture to the scroll area.
                scroll_reserve.enabled = false;

                startDragging (object_finger_pos);
            }
            yield break;
        }

        // Reached only if the finger lifts before passing the threshold, so the press glow is
        // cleared and no drag happens.
        down_acb.setEnableGlow(false, HeroAvaGlowMode.NONE);
        yield return null;
    }

    private void startDragging(Vector2 object_finger_pos)
    {
        Managers.audioManager().playUI (SoundUIId.DRAG_HERO);
        // The original avatar is dimmed while the floating copy shows the same hero.
        down_acb.setAvaColor(false);
        drag_ava.initAva (down_uh.barrackItemId);
        
        drag_component.gameObject.SetActive(true);
        drag_component.init(object_finger_pos, down_acb.transform.localScale.x);
        // Every slot that could accept this hero keeps the BOUGHT glow for the whole drag.
        for (int i = 0; i < brigade_acbs.Length; i++)
        {
            if (isDownUhMeleeAsInBrigade(i)) brigade_acbs[i].setEnableGlow(true, HeroAvaGlowMode.BOUGHT);
        }

        StartCoroutine(drag());
    }

    private IEnumerator drag()
    {
        while (MyInput.isDown())
        {
            drag_component.updatePosition();
            findTarget();
            yield return null;
        }

        // After release, the touch state is reset, and then stopDragging applies the drop.
        MyInput.resetTouch();
        stopDragging();
        yield return null;
    }

    private void findTarget()
    {
        Vector2 drag_view_pos = drag_component.transform.position;

        //Проверяем, не надо ли добавить героя в запасы
        if (is_down_acb_team_acb &&
            Mathf.Abs(scroll_pos.x - drag_view_pos.x) < scroll_dim.x &&
            Mathf.Abs(scroll_pos.y - drag_view_pos.y) < scroll_dim.y)
        {
            // Only the first frame over the reserve changes state: it clears any slot target,
            // turns the highlight cyan and plays the sound. Later frames just return.
            if (!is_drag_into_brigade)
            {
                is_drag_into_brigade = true;
                noTeamTarget();

                highlight_reserve.gameObject.SetActive(true) ;
                highlight_reserve.color = CommonFuncsView.hexToColor("00FFFFFF");

                Managers.audioManager().playUI (SoundUIId.CLICK_HERO_01);
            }
            return;
        }

        // Outside the reserve, the flag and the white highlight are restored, and then the nearest
        // eligible slot is searched for.
        is_drag_into_brigade = false;

        highlight_reserve.color = CommonFuncsView.hexToColor("FFFFFFFF");
        //  Проверяем, не надо ли поменять героев местами
        int new_team_target_index = NO_TARGET_TEAM_INDEX;
        float min_dist = float.MaxValue;
        for (int i = 0; i < brigade_acbs.Length; i++)
        {
            Vector3 team_view_pos = brigade_acbs[i].transform.position;
            if (isDownUhMeleeAsInBrigade(i))
            {
                // A slot counts only if the drag avatar lies within min_dist_to_change_acb of it
                // on both axes, and among those the closest wins. For example, with a limit of 90,
                // offsets of (60, 70) pass and (100, 10) fail.
                if (Mathf.Abs(drag_view_pos.x - team_view_pos.x) > min_dist_to_change_acb ||
                    Mathf.Abs(drag_view_pos.y - team_view_pos.y) > min_dist_to_change_acb)
                    continue;
                float dist = Vector2.Distance(drag_view_pos, team_view_pos);
                if (min_dist > dist)
                {
                    new_team_target_index = i;
                    min_dist = dist;
                }
            }
        }
        //Если не выбрали место для замены, ничего не делаем
        if (new_team_target_index == NO_TARGET_TEAM_INDEX)
        {
            noTeamTarget();
            return;
        }
        // Sound and glow change only when the target slot changes, not on every frame.
        if (target_team_index != new_team_target_index)
        {
            setNewTeamTarget(new_team_target_index);
            Managers.audioManager().playUI (SoundUIId.CLICK_HERO_01);
        }
    }

    private void setLastTeamTarget()
    {
        // Returns the previous target slot to its drag-time look: the BOUGHT glow if it still
        // accepts the hero, otherwise no glow.
        if (target_team_index != NO_TARGET_TEAM_INDEX)
        {
            if (isDownUhMeleeAsInBrigade(target_team_index))
            {
                brigade_acbs[target_team_index].setEnableGlow(true, HeroAvaGlowMode.BOUGHT);
            }
            else
            {
                brigade_acbs[target_team_index].setEnableGlow(false, HeroAvaGlowMode.NONE);
            }
        }
    }

    private void noTeamTarget()
    {
        setLastTeamTarget();
        target_team_index = NO_TARGET_TEAM_INDEX;
    }

    private void setNewTeamTarget (int new_team_target_index)
    {
        setLastTeamTarget();
        target_team_index = new_team_target_index;
        brigade_acbs[target_team_index].setEnableGlow(true, HeroAvaGlowMode.TARGET_HIT);
    }

    private void stopDragging()
    {        
        resetDragComponents();

        // A slot target takes precedence over the reserve. findTarget clears the slot target when
        // the drag enters the reserve area, so the two are never set together.
        if (target_team_index != NO_TARGET_TEAM_INDEX)
        {
            changeBrigade();
        }
        else
        if (is_drag_into_brigade)
        {
            putToReserve();
        }
    }

    private void resetDragComponents()
    {
        // down_acb is null until the first press, for example when the dialog is disabled before
        // any touch.
        if (down_acb != null) down_acb.setAvaColor(true);

        highlight_reserve.gameObject.SetActive(false) ;
        scroll_reserve.enabled = true;
        Array.ForEach(brigade_acbs, x => x.setEnableGlow(false, HeroAvaGlowMode.NONE));

        drag_component.gameObject.SetActive(false);
    }

    /// <summary>
    /// Melee flag for each brigade slot: slots 0 to 2 take melee heroes, and slots 3 and 4 take the
    /// rest. The array is indexed by slot, so the brigade must have at most five slots.
    /// </summary>
    protected static readonly bool[] brigade_melee_state = new bool[] { true, true, true, false, false }; 

    protected bool isDownUhMeleeAsInBrigade(int index)
    {
        // A slot accepts the dragged hero if it does not already hold that hero and its melee flag
        // matches. For example, a melee hero dragged from slot 1 can go to slot 0 or 2, but not to
        // 3 or 4.
        return brigade_uhs[index] != down_uh && brigade_melee_state[index] == down_uh.isMelee;
    }

    protected virtual void changeBrigade()
    {
        Managers.audioManager().playUI (SoundUIId.DROP_HERO);
        UnitHero target_uh = brigade_uhs[target_team_index];

        // The dragged hero is drawn into the target slot first; what happens next depends on where
        // the hero came from.
        drawAvaContentBase(brigade_acbs[target_team_index], down_uh);
        if (is_down_acb_team_acb)
        {
            if (target_uh != null)
            {               
                drawAvaContentBase(down_acb, target_uh);
            }
            else
            {
                down_acb.setNotActive();
            }
            // A drag from the brigade is a swap: the target's former hero, or nothing, moves into
            // the origin slot.
            brigade_uhs[down_index] = target_uh;      //  перевертываем героя На прежнее место
        }
        else
        {
            //  если на место героя становиться призрак
            if (target_uh != null) reserve_uhs.Add(target_uh);

            // A drag from the reserve sends the displaced hero, if any, into the reserve and
            // removes the dragged hero from it, and setReserve then re-sorts and redraws. For
            // example, dropping reserve hero A on slot 2 that holds B leaves B in the reserve and
            // A in slot 2.
            reserve_uhs.Remove(down_uh);
            setReserve();
        }
        brigade_uhs[target_team_index] = down_uh;
        // Cleared here so a later release without a new target changes nothing.
        target_team_index = NO_TARGET_TEAM_INDEX;

        drawTeamPower();
    }

    protected virtual void putToReserve()
    {
        Managers.audioManager().playUI (SoundUIId.DROP_HERO);
        // The hero is appended and setReserve re-sorts the reserve by power. The origin slot
        // becomes empty, and the flag is cleared for the next drag.
        reserve_uhs.Add(down_uh);
        brigade_uhs[down_index] = null;
        down_acb.setNotActive();
        setReserve();
        is_drag_into_brigade = false;
        drawTeamPower();
    }

}
