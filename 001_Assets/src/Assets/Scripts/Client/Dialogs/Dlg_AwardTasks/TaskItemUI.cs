using CyvaLor;
using System;
using UnityEngine;

public class TaskItemUI : MonoBehaviour, IScrollableGameObject {
    /// <summary>
    /// Two reward slots, filled from task award indexes 0 and 1 of the static info.
    /// </summary>
    AwardBaseUI award_item_0;
    AwardBaseUI award_item_1;

    tk2dSlicedSprite ss_main_icon;
    tk2dTextMesh tm_get_award;
    AwardStaticInfo asi;
    PointsBarUI points_bar;
    tk2dTextMesh tm_title;
    tk2dTextMesh tm_descr;

    GameObject glow_under_icon;
    GameObject get_award_frame;

    tk2dSlicedSprite[] fon_colors;

    Color done_color = (Color)CommonFuncsView.hexToColor("0061D2FF");
    Color todo_color = (Color)CommonFuncsView.hexToColor("003069FF");

    AwardId award_id;
    byte award_level = byte.MaxValue;
    /// <summary>
    /// True only after the two-argument init; it makes click claim the reward instead of opening
    /// the task dialog.
    /// </summary>
    bool is_get_award_now;
    /// <summary>
    /// These record which slots received an award, so tweenAllResources skips the empty ones.
    /// </summary>
    bool show_award_0;
    bool show_award_1;
    bool is_done;

    void Awake() {
        award_item_0 = transform.Find("ContentRight/ContentAwards/AwardTaskItem0").GetComponentInChildren<AwardBaseUI>(true);
        award_item_1 = transform.Find("ContentRight/ContentAwards/AwardTaskItem1").GetComponentInChildren<AwardBaseUI>(true);

        ss_main_icon = transform.Find("ContentLeft/AwardIcon").GetComponent<tk2dSlicedSprite>();
        tm_get_award = transform.Find("ContentRight/GetAwardText").GetComponent<tk2dTextMesh>();
        tm_title = transform.Find("ContentRight/ContentTitle/TextTaskName").GetComponent<tk2dTextMesh>();
        tm_descr = transform.Find("ContentRight/ContentTitle/TextTaskDesc").GetComponent<tk2dTextMesh>();
        glow_under_icon = transform.Find("ContentLeft/Glow").gameObject;
        get_award_frame = transform.Find("ContentRight/ContentAwards/GetAwardFrame").gameObject;
        fon_colors = new tk2dSlicedSprite[] {
            transform.Find("ContentLeft").GetComponent<tk2dSlicedSprite>(),
            transform.Find("ContentRight/ContentTitle").GetComponent<tk2dSlicedSprite>(),
            transform.Find("ContentRight").GetComponent<tk2dSlicedSprite>()
        };

        points_bar = GetComponentInChildren<PointsBarUI>(true);
        points_bar.init(true, true, false, false, false, true);

        // Subscribed once for the component's lifetime and removed only in OnDestroy; the direct
        // call sets the label before any language change happens.
        SkyViewEventManager.onChangeLanguage += onChangeLanguage;
        onChangeLanguage();
    }

    /// <summary>
    /// List mode, where the done flag comes from the caller and no award events are listened to.
    /// </summary>
    public void init(AwardId award_id, byte award_level, bool is_task_done) {
        is_done = is_task_done;
        is_get_award_now = false;
        awardStaticInfo(award_id, award_level);
    }

    /// <summary>
    /// Claim mode, where the task counts as done and the row listens until the reward is taken, the
    /// award stops being claimable, or the object is disabled.
    /// </summary>
    public void init(AwardId award_id, byte award_level) {
        is_done = true;
        is_get_award_now = true;
        addListeners();
        awardStaticInfo(award_id, award_level);
    }

    void addListeners() {
        ClientEventManagerAwards.onAwardsGot += onAwardsGot;
        ClientEventManagerAwards.onUserAwards += onUserAwards;
    }

    void removeListeners() {
        ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
        ClientEventManagerAwards.onUserAwards -= onUserAwards;
    }

    void awardStaticInfo(AwardId award_id, byte award_level) {
        this.award_id = award_id;
        this.award_level = award_level;

        asi = GlobalCache.getAwardStaticInfo(award_id, award_level);

        // The icon is set before the null check, so a row with missing static info still shows its
        // icon.
        Managers.spriteHelper().setSpriteAward(ss_main_icon, award_id);
        if ( asi == null ) {
            Dbg.logErr("TaskItemUI.awardStaticInfo( award_id {0} award_level {1} ) asi is null.", award_id, award_level);
            show_award_0 = false;
            show_award_1 = false;
            is_done = false;
            drawSprites(false);
            return;
        }

        drawSprites(is_done);
        insertTexts();
        initAwards();
        setPointsBar();
    }

    /// <summary>
    /// The parameter shadows the field, so event handlers can redraw as not done after clearing
    /// is_done.
    /// </summary>
    void drawSprites( bool is_done ) {
        get_award_frame.SetActive(is_done);
        glow_under_icon.SetActive(is_done);
        tm_get_award.gameObject.SetActive(is_done);
        Array.ForEach(fon_colors, x => {
            x.color = is_done ? done_color : todo_color;
        });
    }

    void insertTexts() {
        // The missions-done task shows its name alone, while every other task formats the name
        // together with the level.
        if ( award_id == AwardId.AI_MISSIONS_DONE )
            tm_title.text = string.Format("{0}", TaskAwardsStrings.getTaskName(award_id, award_level));
        else tm_title.text = string.Format(TasksS.AWARDS_NAME, TaskAwardsStrings.getTaskName(award_id, award_level), award_level);
        tm_descr.text = string.Format("{0}\n{1}",
            TaskAwardsStrings.getTaskDescrTodo(award_id, award_level),
            TaskAwardsStrings.getTaskDescrDone(award_id, award_level));
    }

    void initAwards() {
        show_award_0 = setAward(award_item_0, asi.getTaskAward(0));
        show_award_1 = setAward(award_item_1, asi.getTaskAward(1));
    }

    /// <summary>
    /// A null award hides the slot and returns false. Otherwise the slot is shown and filled, and
    /// the method returns true.
    /// </summary>
    bool setAward( AwardBaseUI award_item, TaskAwardBase task_award_base) {
        if ( task_award_base == null ) {
            award_item.gameObject.SetActive(false);
            return false;
        }

        award_item.gameObject.SetActive(true); 

        award_item.initAward(task_award_base, 0);

        return true;
    }

    void setPointsBar() {
        // The missions-done task has no progress bar.
        if ( award_id == AwardId.AI_MISSIONS_DONE ) {
            points_bar.gameObject.SetActive(false);
            return;
        }
        points_bar.gameObject.SetActive(true);
        AwardsInfo d_awards_info = GlobalCache.p_viewer.awards_info;
        OneAwardStaticInfoContainer oasic = GlobalCache.getOneAwardStaticInfoContainer(award_id);
        if ( oasic == null ) {
            Dbg.logErr("TaskItemUI.setPointsBar( award_id {0}, award_level {1} )   oasic is null.", award_id, award_level);
            // With no level requirements found, the bar is drawn as 0 of 0 instead of staying
            // stale.
            points_bar.setPointsBar(0, 0, 0, 1, 0);
            return;
        }
        // For example, a current value of 7 and a requirement of 10 at this level draw the bar as
        // 7 of 10.
        int points_max = oasic.getLvlReq(award_level);
        int points = d_awards_info.getTaskCurValue(award_id);

        points_bar.setPointsBar(points, points_max, 0, 1, 0);
    }

    public void click() {
        if ( asi == null )
            return;
        // In list mode a done task opens its dialog, and an unfinished one shows the not-done
        // tooltip with the error sound.
        if ( !is_get_award_now ) {
            if ( is_done ) {
                Managers.dlgManager().addDlgAwardTask(award_id, award_level, asi);
                Managers.audioManager().playUI(SoundUIId.CLICK_02);
            }
            else {
                Managers.tipManager().AddTooltipMessage(TasksS.TASK_IS_NOT_DONE);
                Managers.audioManager().playUI(SoundUIId.CLICK_ERROR);
            }
        } else if ( is_done && AwardsModel.canGetAward(award_id, award_level)) {
                if ( AwardsModel.getAward(award_id, award_level) ) {
                    Managers.audioManager().playUI(SoundUIId.CLICK_02);
                    StartCoroutine(TweenUI.scaleOriginalToNewAndBack(gameObject, 1f, 0.95f, 0.2f, 0.2f, 0, 0));
                }
        }
    }

    void onUserAwards() {
        if (!AwardsModel.canGetAward(award_id, award_level) ) {
            is_done = false;
            drawSprites(false);
            removeListeners();
        }
    }

    void onAwardsGot(AwardId award_id, byte award_level, int unit_user_id) {
        // Every claim-mode row receives every award event, so only the matching id and level
        // react.
        if ( this.award_id != award_id || this.award_level != award_level )
            return;

        removeListeners();
        is_done = false;
        drawSprites(false);

        tweenAllResources(unit_user_id);
    }

    /// <summary>
    /// Returns the longer of the two slot tween durations; a hidden slot counts as 0.
    /// </summary>
    float tweenAllResources(int unit_user_id) {
        float time_0 = tweenResources(show_award_0, award_item_0, unit_user_id);
        float time_1 = tweenResources(show_award_1, award_item_1, unit_user_id);
        float time = Mathf.Max(time_0, time_1);
        return time;
    }

    float tweenResources(bool show_award, AwardBaseUI award_item, int unit_user_id) {
        if ( show_award ) {
            return award_item.tweenResources(unit_user_id, 0.3f);
        }

        return 0;
    }

    void onChangeLanguage() {
        tm_get_award.text = TasksS.GET_PRIZES;
    }

    /// <summary>
    /// Award listeners go away on disable, so a reused row only listens again after another
    /// two-argument init.
    /// </summary>
    void OnDisable() {
        removeListeners();
    }

    void OnDestroy() {
        SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
    }
}
