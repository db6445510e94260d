/*
 * Draws one workshop slot in one of four states: a running stone order, a finished order, free, or
 * locked. Public setters choose the state through changeSlotState, which toggles the matching
 * child objects and clears the current work, so each setter assigns its work only afterwards. A
 * running work drives a timer coroutine that fills a 0 to 100 bar until the work is done. Speed-up
 * and result events for the same work end the timer, and a collected result frees the slot, flying
 * the stones into the workshop stock when that scene is open. A locked slot either invites
 * purchase with a swinging lock or states the level it needs.
 */
using System.Collections;
using UnityEngine;

public class StoneSlotUI : MonoBehaviour
{
    /// <summary>
    /// State of the slot; UNKNOWN is the default until a setter runs.
    /// </summary>
    private enum SlotState : byte
    {
        UNKNOWN = 0,
        TODO_WORK,
        DONE_WORK,
        FREE,
        CLOSE
    }

    private GameObject          go_work_content;
    private GameObject          go_free_content;
    private tk2dTextMesh        tm_count_value;
    private tk2dTextMesh        tm_time_title;
    private tk2dTextMesh        tm_time_value;
    private tk2dTextMesh        tm_no_lvl;
    private ButtonScript        bs_speed_up;
    private ButtonScript        bs_get_stone;
    private tk2dSlicedSprite    ss_lock_icon;
    private tk2dSlicedSprite    ss_lock_fon;

    private tk2dUIItem          uiitem;

    private PointsBarUI         poins_bar_ui;
    private StoneItemUI         stone_item_ui;

    private Coroutine           time_coroutine;
    private Coroutine           swing_coroutine;

    private SlotState           state;
    private Work                cur_work;
    /// <summary>
    /// Set by closeSlot: whether the player's level already allows opening this locked slot.
    /// </summary>
    private bool                can_bought;

    /// <summary>
    /// The progress bar works in whole percents, so its maximum is 100.
    /// </summary>
    private const int MAX_BAR_NUMBER = 100;

    //==============

    private void Awake()
    {
        go_work_content = transform.Find("WorkingContent").gameObject;
        go_free_content = transform.Find("FreeContent").gameObject;
        tm_count_value = transform.Find("WorkingContent/StonesCountValue").GetComponent<tk2dTextMesh>();
        tm_time_title = transform.Find("WorkingContent/TimeTitle").GetComponent<tk2dTextMesh>();
        tm_time_value = transform.Find("WorkingContent/TimeValue").GetComponent<tk2dTextMesh>();
        tm_no_lvl = transform.Find("FreeContent/NeedLevelToOpen").GetComponent<tk2dTextMesh>();
        bs_speed_up = transform.Find("WorkingContent/BtnSpedUpWork").GetComponent<ButtonScript>();
        bs_get_stone = transform.Find("WorkingContent/BtnGetStone").GetComponent<ButtonScript>();
        ss_lock_icon = transform.Find("FreeContent/Fon/LockIcon").GetComponent<tk2dSlicedSprite>();
        ss_lock_fon = transform.Find("FreeContent/Fon").GetComponent<tk2dSlicedSprite>();

        poins_bar_ui = GetComponentInChildren<PointsBarUI>();
        stone_item_ui = GetComponentInChildren<StoneItemUI>();
        uiitem = this.GetComponent<tk2dUIItem>();
        // Clicks on the whole slot matter only in the CLOSE state; see onClick.
        uiitem.OnClick += this.onClick;

        poins_bar_ui.init(true, false, true, true, true, false);

        bs_get_stone.action_click += onClickGetStoneBtn;
        bs_speed_up.action_click += onClickSpeedUpBtn;

        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        // Called once here so the button names are set before the first language change event.
        onChangeLanguage();
    }

    private void OnEnable()
    {
        ClientEventManagerWorks.onWorkSpeedUp += onWorkSpeedUp;
        ClientEventManagerWorks.onWorkResultGot += onWorkResultGot;
    }

    private void OnDisable()
    {
        ClientEventManagerWorks.onWorkSpeedUp -= onWorkSpeedUp;
        ClientEventManagerWorks.onWorkResultGot -= onWorkResultGot;
        MonoBehaviourExpands.myStopCoroutine(this, ref time_coroutine);
        MonoBehaviourExpands.myStopCoroutine(this, ref swing_coroutine);
        // Resets the lock angle so a swing stopped mid-tween does not leave the icon tilted.
        ss_lock_icon.transform.localEulerAngles = Vector3.zero;
    }

    private void OnDestroy()
    {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }

    //================

    public void updateTodoWork()
    {
        // Nothing to resume when the slot holds no work.
        if (cur_work == null) {
            return;
        }

        // Restarts the timer for a work still running, or jumps straight to the finished look if
        // the work ended meanwhile.
        if (!cur_work.isDone()) {
            time_coroutine = StartCoroutine(timerCoroutine());
        } else {
            doneWork(cur_work);
        }
    }

    ///
    /// Слот с конченой работой
    ///  показываем что работа выполнена
    ///  
    public void setDoneWork(Work cur_work)
    {
        // Draws the stone icon and count first; doneWork then switches to the done state and
        // stores the work.
        setStoneType(cur_work);
        doneWork(cur_work);
    }

    ///
    /// Слот с выполняющейся работой
    ///  начинаем таймер, показываем что работа выполняется
    ///  
    public void setTodoWork(Work work)
    {
        // The state change must come before cur_work is set, because changeSlotState clears it.
        changeSlotState(SlotState.TODO_WORK);
        setStoneType(work);
        cur_work = work;
        tm_time_title.text = WorkshopS.WORK_WILL_BE_DONE;
        poins_bar_ui.setProgressBar(Color.blue);
        time_coroutine = StartCoroutine(timerCoroutine());
    }

    ///
    /// Свободный слот
    ///  
    public void freeSlot()
    {
        changeSlotState(SlotState.FREE);
    }

    ///
    /// Открытый слот
    /// 
    public void openSlot()
    {
        changeSlotState(SlotState.FREE);
        MonoBehaviourExpands.myStopCoroutine(this, ref swing_coroutine);
    }

    public void closeSlot(byte cur_workshop_slots)
    {
        changeSlotState(SlotState.CLOSE);

        // The level needed depends on how many slots the workshop already has.
        short need_level = WorkshopModel.neededLvlForOpenWorkshopSlot(cur_workshop_slots);
        can_bought = GlobalCache.p_viewer.hasNeededLevel(need_level);

        // Affordable: an open lock, a prompt to open, and a lock that swings every few seconds.
        // Otherwise: a closed lock and the required level.
        if (can_bought) {
            Managers.spriteHelper().setSpriteMainLit(ss_lock_icon, "icon_lock_Open");
            ss_lock_fon.color = UIConst.CLR_LOCK_OPEN;
            tk2dTextMeshExpands.scaledOneLineText(tm_no_lvl, WorkshopS.OPEN_SLOT);
            swing_coroutine = StartCoroutine(swingCoroutine());
        } else {
            tk2dTextMeshExpands.scaledOneLineText(tm_no_lvl, string.Format(WorkshopS.AWAILABLE_SLOT_FROM_LEVEL, need_level));
            Managers.spriteHelper().setSpriteMainLit(ss_lock_icon, "icon_lock_green");
            ss_lock_fon.color = UIConst.CLR_LOCK_CLOSED;
        }
    }

    private void doneWork(Work done_work)
    {   
        // changeSlotState clears cur_work, so the work is stored again right after.
        changeSlotState(SlotState.DONE_WORK);
        cur_work = done_work;
        tm_time_title.text = WorkshopS.WORK_DONE;
        // Fills the bar completely, 100 of 100, and recolors it for the done state.
        poins_bar_ui.setPointsBar(MAX_BAR_NUMBER, MAX_BAR_NUMBER, 0, 1f, 0f);
        poins_bar_ui.setProgressBar(CommonFuncsView.hexToColor("009600FF"));
    }

    private void setStoneType(Work cur_work)
    {
        stone_item_ui.selectIcon(cur_work.stone_type);
        // Shown as x followed by the count, e.g. x5 for five stones.
        tm_count_value.text = string.Format("x{0}", cur_work.stones_count);
    }

    //============

    private void changeSlotState(SlotState state)
    {
        this.state = state;
        // Every state change drops the current work; callers that keep one must assign it after
        // this call.
        cur_work = null;
        switch (state) {
        case SlotState.DONE_WORK:  
            drawMainContent(true);
            setWorkContent(true);
            break;
        case SlotState.TODO_WORK:
            drawMainContent(true);
            setWorkContent(false);
            break;
        // Both empty states show the free content; only CLOSE also shows the lock background and
        // level text.
        case SlotState.FREE:
            drawMainContent(false);
            setEmptyContent(false);
            break;
        case SlotState.CLOSE:
            drawMainContent(false);
            setEmptyContent(true);
            break;
        default:
            break;
        }
    }

    private void drawMainContent(bool is_work)
    {
        go_work_content.SetActive(is_work);
        go_free_content.SetActive(!is_work);
    }

    private void setWorkContent(bool is_done)
    {
        bs_get_stone.gameObject.SetActive(is_done);
        bs_speed_up.gameObject.SetActive(!is_done);
        tm_time_value.gameObject.SetActive(!is_done);
    }

    private void setEmptyContent(bool is_close)
    {
        ss_lock_fon.gameObject.SetActive(is_close);
        tm_no_lvl.gameObject.SetActive(is_close);
    }

    ///
    /// Корутина с таймером
    /// 
    IEnumerator timerCoroutine()
    {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
        // Example: 60 s per stone and 5 stones give 300 s in total, so each bar percent is 3 s.
        int time_todo_one_stone = WorkshopModel.neededTimeToDoStone(cur_work.stone_type);
        int time_todo_all_stones = time_todo_one_stone * cur_work.stones_count;
        float seconds_for_percent = time_todo_all_stones / (float)MAX_BAR_NUMBER;
        yield return new WaitForEndOfFrame();
        while (!cur_work.isDone()) {
            float seconds_to_finish = cur_work.secondsToFinish();
            float seconds_from_begining = time_todo_all_stones - seconds_to_finish;
            // With 120 s left, 180 s have passed, and 180 / 3 gives 60 percent.
            int percents_from_begining = (int)(seconds_from_begining / seconds_for_percent);
            tm_time_value.text = TimeStringFormatFactory.getHoursTimer(seconds_to_finish);
            poins_bar_ui.setPointsBar(percents_from_begining, MAX_BAR_NUMBER, 0, 1f, 0);
            yield return wfs;
        }
        // Reaching here means the work finished while the slot was shown, so the slot switches to
        // the done look.
        doneWork(cur_work);
    }

    ///
    /// раскачка замка
    /// 
    IEnumerator swingCoroutine()
    {
        WaitForSeconds wfs = WaitForSecondsFactory.createWFS(5f);

        // Loops until stopped by openSlot or OnDisable; every 5 s it starts a tween that rocks the
        // lock icon.
        while (true) {
            yield return wfs;
            StartCoroutine(TweenUI.tweenLockAngl(ss_lock_icon.gameObject, 30f, 0.8f, 0.1f, 0, false));
        }
    }

    //=================

    private void onChangeLanguage()
    {
        bs_speed_up.setName(BaseS.SPEEDUP);
        bs_get_stone.setName(BaseS.TAKE);
    }

    private void onClickGetStoneBtn()
    {
        Dbg.logFormat("StoneSlotUI.onClickGetStoneBtn()  work_id {0}", cur_work.work_id);
        // The result is requested by work id; the slot itself changes only when onWorkResultGot
        // receives the matching id.
        WorkshopModel.getWorkResult(cur_work.work_id);
    }

    private void onClickSpeedUpBtn()
    {
        Managers.dlgManager().AddDlgSpeedUpWork(cur_work);
    }

    private void onClick()
    {
        // Only locked slots respond here; in the work states the buttons handle clicks.
        if (state != SlotState.CLOSE) {
            return;
        }

        if (can_bought) {
            Managers.dlgManager().AddDlgBuyWorkshopSlot();
        } else {
            Managers.tipManager().AddTooltipMessage(BaseS.NOT_ENOUGH_SQUAD_LEVEL);
            Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
        }
        
    }

    private void onWorkSpeedUp(int work_id)
    {
        // Ignores events for other works and for works not yet finished.
        if (cur_work == null || !cur_work.isDone() || cur_work.work_id != work_id) {
            return;
        }

        MonoBehaviourExpands.myStopCoroutine(this, ref time_coroutine);  
        doneWork(cur_work);
        // After a speed-up the result is requested at once, without waiting for the take button.
        WorkshopModel.getWorkResult(cur_work.work_id);
    }

    private void onWorkResultGot(int work_id)
    {
        if (cur_work == null || !cur_work.isDone() || cur_work.work_id != work_id) {
            return;
        }

        MonoBehaviourExpands.myStopCoroutine(this, ref time_coroutine);      
        // Raises the work-done UI event with the stone type before freeSlot clears cur_work.
        UIEventManager.workshopWorkDone(cur_work.stone_type);

        if (Managers.scnManager().checkScene(SceneLocationId.LOC_WORKSHOP)) {
            // The fly-to-stock animation runs only in the workshop scene; elsewhere callers such
            // as the order dialog use animateGettingStoneOutsideWorkShop.
            animateGettingStoneInWorkShop(cur_work);
        }
        freeSlot();
    }

    ///
    /// Показываем анимкацию получения работы не из Workshop
    /// 
    public float animateGettingStoneOutsideWorkShop()
    {
        TweenUIResources tween_res = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_res.setSetting(stone_item_ui.stoneIcon.gameObject, 0.5f, 0f, 0.3f, -2f, -0.6f, 0.4f, false);
        // The returned delay is used to hide the workshop button and is passed back to the caller,
        // which waits that long.
        float close_delay = tween_res.tweenBase(cur_work.stones_count, TweenUIResourcesManagerUI.showWorkshopBtn_And_GetPosition(), TweenUIResourcesManagerUI.tuneWorkshopBtn);
        TweenUIResourcesManagerUI.hideWorkshopBtn(close_delay);
        return close_delay;
    }

    private void animateGettingStoneInWorkShop(Work got_work)
    {
        // Input is blocked while the stones fly and released 0.4 s later, together with the stock
        // counter animation.
        Managers.blockedGUI().blockClient();
        WorkShopStoneUI stone = Managers.workshopPanel().workShopStoneUI(got_work.stone_type); 
        TweenUIResources tween_res = TweenUIResourcesManagerUI.getFreeTweenResources();
        tween_res.setSetting(stone_item_ui.gameObject, 0.4f, 0.1f, 0.3f, -2f, 0.8f, 0.4f, false);
        tween_res.tweenBase(got_work.stones_count, stone.transform.position);
        if (this.gameObject.activeInHierarchy) {
            StartCoroutine(TweenUI.waitAndDo(0.4f, () => {  
                stone.animCount();
                Managers.blockedGUI().unblockClient();
            }));
        }      
    }

    public bool checkStoneType(StoneType stone_type)
    {
        // Returns false for a slot with no work, so free and locked slots never match.
        if (cur_work != null) {
            return cur_work.stone_type == stone_type;
        } else {
            return false;
        }
    }

    //==========

    #region props
    public bool isWork { get { return (state == SlotState.TODO_WORK || state == SlotState.DONE_WORK); } }
    public bool isFree { get { return state == SlotState.FREE; } }
    public bool isClose { get { return state == SlotState.CLOSE; } }
    /// <summary>
    /// Exposed so the tutorial can point a helper finger at this slot's speed-up button.
    /// </summary>
    public ButtonScript btnSpeedUp { get { return bs_speed_up; } }
    #endregion
}
