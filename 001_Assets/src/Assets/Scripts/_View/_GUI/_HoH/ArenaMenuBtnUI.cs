/*
 * Slides the arena shortcut button between three horizontal positions: hidden off-screen, icon
 * only, and fully shown. When the arena 1x1 count event fires and the arena model reports an enemy
 * and level, the button shows as an icon for 5.5 seconds and then hides again. Any scene change
 * hides it. The player drags it sideways through its tk2d item: the press records a pointer
 * offset, each input update moves the button, and the release snaps it to a state based on where
 * it was let go. A click acts only when the button is fully shown and parked near its end
 * position, and it then opens the arena scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaMenuBtnUI : MonoBehaviour {
    /// <summary>
    /// Local x of each state. The button only ever moves along x and keeps its y and z.
    /// </summary>
    const int HIDE_STATE_X = -120;
    const int ONLY_ICON_STATE_X = 20;
    const int SHOW_ALL_STATE_X = 370;
    const float ANIMATE_TIME = 0.4f;
    /// <summary>
    /// Seconds the icon-only state lasts before the button hides itself (5.5).
    /// </summary>
    const float TIME_TO_HIDE = 5500f / 1000f;
    /// <summary>
    /// Release thresholds in local x. From icon-only, a release at or past 15 opens the button
    /// fully. From fully shown, a release below 320 hides it.
    /// </summary>
    const int X_FOR_TO_SHOW_ALL_STATS = 15;
    const int X_FOR_TO_HIDE_STATE = 320;
    /// <summary>
    /// A click counts only if x is at least 355 (370 minus 15), so a click while the button is
    /// still sliding in is ignored.
    /// </summary>
    const int EPLISON_X_FOR_CLICK = 15;

    private enum ArenaBtnState {
        hide,
        onlyIcon,
        showAll
    };

    private ArenaBtnState cur_state;
    /// <summary>
    /// Stays true for ANIMATE_TIME after each state change. While it is set, presses do not start a
    /// drag.
    /// </summary>
    private bool changeStateInProgres = false;

    private GameObject menu_icon_close;
    private GameObject menu_icon;
    private GameObject arrow_left;
    private GameObject arrow_right;

    private SignIconUI sign_in_icon;
    private SignIconUI sign_in_button;

    private List<SceneLocationId> doNotShowArenaBtnLocations = new List<SceneLocationId>();

    private tk2dUIItem drag_ui_item;
    private bool is_draging = false;
    private Vector3 offset = Vector3.zero;

    void Start() {
        menu_icon_close = CommonFuncsView.getChildrenByName(this.gameObject, "MenuIconClose");
        menu_icon = CommonFuncsView.getChildrenByName(this.gameObject, "MenuIcon");
        arrow_left = CommonFuncsView.getChildrenByName(this.gameObject, "ArrowLeft");
        arrow_right = CommonFuncsView.getChildrenByName(this.gameObject, "ArrowRight");
        drag_ui_item = this.gameObject.GetComponent<tk2dUIItem>();

        doNotShowArenaBtnLocations.Add(SceneLocationId.LOC_ARENA_1X1);
        doNotShowArenaBtnLocations.Add(SceneLocationId.LOC_HIDDEN);

        // Takes the first and second SignIconUI found among the children. Both are switched on
        // here, and toHideState then turns the icon one off.
        sign_in_icon = GetComponentsInChildren<SignIconUI>()[0];
        sign_in_button = GetComponentsInChildren<SignIconUI>()[1];
        sign_in_button.initSignIcon(true);
        sign_in_icon.initSignIcon(true);

        SkyViewEventManager.viewSceneSet += viewSceneSet;
        ClientEventManagerArena.onArena1x1_Counts += onArena1x1_Counts;
        // The button starts hidden.
        toHideState();

        drag_ui_item.OnDown += buttonDown;
        
        
    }

    private void onArena1x1_Counts() {
        // The icon is shown only if the scene is not excluded, no bank dialog is open, the button
        // is currently hidden, and the arena model reports an enemy and level.
        if(isInDoNotShowArenaBtnLocations()) {
            return;
        }

        if(Managers.dlgManager().isAnyBankDlgOpen()) {
            return;
        }

        if(cur_state != ArenaBtnState.hide) {
            return;
        }

        if(!ArenaModel.hasEnemyAndLevelInArena1x1()) {
            return;
        }

        toOnlyIconState();
        // The auto-hide wait runs on this component, so StopAllCoroutines in buttonDown and
        // toShowAllState cancels it. The slide tweens run on TweenUIResourcesManagerUI and are not
        // affected.
        StartCoroutine(TweenUI.waitAndDo(TIME_TO_HIDE, toHideState));
    }

    private void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
        if(cur_state != ArenaBtnState.hide) {
            toHideState();
        }
    }

    public void onButtonClick() {
        if(cur_state != ArenaBtnState.showAll || localPositionX < SHOW_ALL_STATE_X - EPLISON_X_FOR_CLICK) {
            return;
        }

        Managers.dlgManager().CloseAllDlg();
        Managers.scnManager().setViewScene( SceneLocationId.LOC_ARENA_1X1, SceneLocationId.LOC_MAINMENU );
    }

    private void toHideState() {
        tweenToX(HIDE_STATE_X, ANIMATE_TIME);
        setArrowsActive(false, true);
        cur_state = ArenaBtnState.hide;
        sign_in_icon.initSignIcon(false);

        setChangeStateInProgressToTrue(ANIMATE_TIME);
    }

    private void toOnlyIconState() {
        tweenToX(ONLY_ICON_STATE_X, ANIMATE_TIME);
        setArrowsActive(false, true);
        setMenuIconActive(true);
        cur_state = ArenaBtnState.onlyIcon;
        sign_in_icon.initSignIcon(true);

        setChangeStateInProgressToTrue(ANIMATE_TIME);
    }

    private void toShowAllState() {
        // Cancels any pending auto-hide so a fully shown button does not retract by itself.
        StopAllCoroutines();
        tweenToX(SHOW_ALL_STATE_X, ANIMATE_TIME);
        setArrowsActive(true, false);
        setMenuIconActive(true);
        cur_state = ArenaBtnState.showAll;
        sign_in_icon.initSignIcon(false);

        setChangeStateInProgressToTrue(ANIMATE_TIME);
    }

    private void tweenToX(float x_cor, float time) {
        Vector3 end_pos = new Vector3(x_cor, this.transform.localPosition.y, this.transform.localPosition.z);
        TweenUIResourcesManagerUI.instanse.StartCoroutine(
            TweenUI.tweenGameObjInLocalPos(this.gameObject, this.transform.localPosition, end_pos, time));
    }

    private void setArrowsActive(bool left_arrow_active, bool right_arrow_active) {
        arrow_left.SetActive(left_arrow_active);
        arrow_right.SetActive(right_arrow_active);
    }

    private void setMenuIconActive(bool isMenuIconActive) {
        // Exactly one of MenuIcon and MenuIconClose is active at a time.
        menu_icon_close.SetActive(!isMenuIconActive);
        menu_icon.SetActive(isMenuIconActive);
    }

    private void setChangeStateInProgressToTrue(float true_time) {
        changeStateInProgres = true;
        TweenUIResourcesManagerUI.instanse.StartCoroutine(
            TweenUI.waitAndDo(true_time, () => { 
                changeStateInProgres = false; 
        }, 1));
    }

    private bool isInDoNotShowArenaBtnLocations() {
        // True when the current view location is LOC_ARENA_1X1 or LOC_HIDDEN, the two entries
        // added in Start.
        int ind = doNotShowArenaBtnLocations.FindIndex(x => x == Managers.scnManager().view_location);
        return ind > -1;
    }

    public float localPositionX {
        get { 
            return this.transform.localPosition.x;
        }
        set {
            this.transform.localPosition = new Vector3(value, this.transform.localPosition.y, this.transform.localPosition.z);
        }
    }

    private void updateBtnPosition() {
        // Runs on every tk2d input update while dragging. Once no touch, key or mouse button is
        // held, the drag ends; otherwise x follows the pointer.
        if(is_draging && !isAnyInputDown()) {
            buttonUp();
        }

        if(is_draging == true) {
            recalcPosition();
        }
    }

    private bool isAnyInputDown() {
        if(Input.touchSupported) {
            return Input.touchCount > 0;
        }
        return Input.anyKey;
    }

    private void buttonUp() {
        is_draging = false;
        tk2dUIManager.Instance.OnInputUpdate -= updateBtnPosition;

        // Snaps the button by its release position. For example, an icon-only button dragged to x
        // 40 opens fully. A fully shown button released at 300 hides, and one released at 330
        // slides back to 370. The hidden state has no branch here.
        if(cur_state == ArenaBtnState.onlyIcon) {
            if(localPositionX >= X_FOR_TO_SHOW_ALL_STATS) {
                toShowAllState();
            } else {
                toHideState();
            }
        } else if(cur_state == ArenaBtnState.showAll) {
            if(localPositionX >= X_FOR_TO_HIDE_STATE) {
                toShowAllState();
            } else {
                toHideState();
            }
        }
    }

    public void recalcPosition() {
        this.transform.position = calculateNewPos();

        // Caps x at the fully shown position. There is no lower cap.
        if(localPositionX > SHOW_ALL_STATE_X) {
            localPositionX = SHOW_ALL_STATE_X;
        }
    }

    public void buttonDown() {
        // Presses are ignored while a state slide is still running.
        if(changeStateInProgres == true) {
            return;
        }

        // With offset zeroed, calculateNewPos returns the raw pointer x. The difference from the
        // current position stops the button from jumping under the finger: a button at world x 2
        // pressed at pointer x 2.5 gets offset -0.5.
        offset = Vector3.zero;
        Vector3 oldPos = calculateNewPos();
        offset = this.transform.position - oldPos;

        is_draging = true;
        StopAllCoroutines();

        tk2dUIManager.Instance.OnInputUpdate += updateBtnPosition;
    }

    private Vector3 calculateNewPos() {
        // Converts the pointer's screen position to world space at the button's depth from the UI
        // camera, then keeps the button's own y and z so that only x follows the pointer.
        Vector2 warp_pos = drag_ui_item.Touch.position;
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(this.gameObject);
        var newPos3 = cam.ScreenToWorldPoint(new Vector3(warp_pos.x, warp_pos.y, this.transform.position.z - cam.transform.position.z));
        newPos3.z = this.transform.position.z;
        newPos3.y = this.transform.position.y;
        newPos3 += offset;
        return newPos3;
    }
}
