/*
 * The button that opens and closes the fast menu. onDownFastBtn flips the toggle and slides the
 * content's anchor offset between y -80 and 0 over 0.125 s while fading the shadow. It also
 * redraws the button's up and down sprites, blocks camera movement while open and fires a one-shot
 * action_click_destroy callback. Any scene change or disable snaps the menu to its hidden state
 * without animation. The sign on the button is lit if any brigade, tasks, daily or weekly check is
 * true.
 */
using System;
using System.Collections;
using UnityEngine;

public class FastMenuBtnScr : MonoBehaviour {
  private readonly Color color_shadow_finish = new Color(1, 1, 1, 1);
  private readonly Color color_shadow_start = new Color(1, 1, 1, 0);
  private readonly Vector2 hide_y_pos = new Vector2(0, -80);
  private readonly Vector2 show_y_pos = new Vector2(0, 0);
  private readonly float time_add = 0.125f;
  public GameObject fast_menu_content;
  /// <summary>
  /// One-shot callback: it runs on the next toggle and is then cleared.
  /// </summary>
  public Action action_click_destroy;
  private GameObject spr_up;
  private GameObject spr_down;
  private tk2dTextMesh tm_menu;
  private SignIconUI sign_icon;
  private tk2dSlicedSprite spr_shadow;
  private bool game_was_init_from_starter;
  /// <summary>
  /// active is the toggle requested by taps. is_active is the state being shown or animated, and is
  /// used to skip repeated show or hide calls.
  /// </summary>
  private bool active;
  private FastMenu fast_menu;
  private InsideAnchorConteiner inside_anchor_conteiner;
  private IEnumerator fast_menu_coroutine;
  private float delay_add = 0;
  private bool is_active = false;

  void Awake() {
    inside_anchor_conteiner = fast_menu_content.GetComponentInChildren<InsideAnchorConteiner>();
    
    tm_menu = transform.Find("TxtName").GetComponent<tk2dTextMesh>();
    spr_up = transform.Find("SpriteUp").gameObject;
    spr_down = transform.Find("SpriteDown").gameObject;
    sign_icon = transform.Find("SignIconLit").GetComponent<SignIconUI>();
    spr_shadow = fast_menu_content.transform.Find("Shadow").GetComponent<tk2dSlicedSprite>();

    LayersManager.changeSortingLayer(gameObject, "FastMenu");

    SkyViewEventManager.viewSceneSet += viewSceneSet;
    SkyViewEventManager.onGameWasInitFromStarter += onGameWasInitFromStarter;
    SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;
    SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    onChangeLanguage();
  }

  public void onDownFastBtn() {
    active = !active;
    // показ/скрытие меню
    setState(active);
    // красим кнопку
    redrawBtn(active);
    // Camera dragging stays blocked while the menu is open and is released when it closes.
    Managers.mainCameraManager().setBlockMove(active, false);
    Managers.audioManager().playUI(SoundUIId.TOOLTIP_OPEN);
    if (action_click_destroy != null) {
      action_click_destroy();
      action_click_destroy = null;
    }
  }

  public Vector3 getUIItemTouchPos() {
    return GetComponent<tk2dUIItem>().Touch.position;
  }

  void onGameWasInitFromStarter() {
    game_was_init_from_starter = true;
    refreshIconSign();
  }

  void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location) {
    toHideState();
  }

  private void onChangeSkillPointsFromZero() {
    refreshIconSign();
  }

  void OnEnable() {
    // The sign is not refreshed until onGameWasInitFromStarter has fired; that handler does the
    // first refresh itself.
    if (!game_was_init_from_starter) {
      return;
    }
    refreshIconSign();
  }

  void OnDisable() {
    toHideState();
  }

  public Transform btnPos { get { return spr_up.transform; } }

  public FastMenu fastMenu {
    get {
      if (fast_menu == null) {
        fast_menu = GetComponentInChildren<FastMenu>(true);
      }
      return fast_menu;
    }
  }

  void refreshIconSign() {
    bool is_show_brigade_btn = LocalSave.brigade_icon_sign == 1 ? UnitsModel.canImproveUnitsByRunesOrSouls() : UnitsModel.canImproveBrigadeUnitsByRunesOrSouls();
    bool is_show_tasks_btn = GlobalCache.p_viewer.awards_info.hasDoneSimpleTasks();

    bool is_daily = GlobalCache.p_viewer.awards_info.hasDoneDailyTasks();
    bool is_weekly = GlobalCache.p_viewer.awards_info.hasDoneWeeklyTasks();
    sign_icon.initSignIcon(is_show_brigade_btn || is_show_tasks_btn || is_daily || is_weekly);
  }

  public void setState(bool enable) {
    if (enable) {
      showFastMenu();
    }else {
      hideFastMenu();
    }
  }

  public bool isActive { get { return is_active; } }

  private void showFastMenu() {
    if (is_active)
      return;
    is_active = true;
    // The content is activated before the tween so the slide is visible. On hide it is deactivated
    // only when toHideState runs at the tween's end.
    fast_menu_content.SetActive(is_active);
    // Any running slide is stopped first, so a quick reopen does not compete with a closing tween.
    stopFastMenuCoroutine();
    fast_menu_coroutine = TweenUI.tweenMainOffsetConteiner(inside_anchor_conteiner,
      inside_anchor_conteiner.offset_main, show_y_pos, time_add,
      delay_add, toShowState);
    StartCoroutine(fast_menu_coroutine);
    StartCoroutine(TweenUI.tweenColor(spr_shadow, color_shadow_start, color_shadow_finish, time_add, delay_add));
  }

  private void hideFastMenu() {
    if (!is_active)
      return;
    is_active = false;
    stopFastMenuCoroutine();
    fast_menu_coroutine = TweenUI.tweenMainOffsetConteiner(inside_anchor_conteiner,
      inside_anchor_conteiner.offset_main, hide_y_pos, time_add,
      delay_add, toHideState);
    StartCoroutine(fast_menu_coroutine);
    StartCoroutine(TweenUI.tweenColor(spr_shadow, color_shadow_finish, color_shadow_start, time_add, delay_add));
  }

  /// <summary>
  /// Snaps to hidden with no tween. It resets the offset, forces the anchors to apply it,
  /// deactivates the content, clears both flags and shows the up sprite. It is also the end
  /// callback of the hide tween.
  /// </summary>
  public void toHideState() {
    stopFastMenuCoroutine();
    inside_anchor_conteiner.offset_main = hide_y_pos;
    inside_anchor_conteiner.forceUpdateAnchors();
    fast_menu_content.SetActive(false);
    active = false;
    is_active = false;
    redrawBtn(is_active);
    spr_shadow.color = color_shadow_start;
  }

  /// <summary>
  /// End callback of the show tween. It pins the final offset, applies the anchors and sets the
  /// full shadow color.
  /// </summary>
  private void toShowState() {
    stopFastMenuCoroutine();
    inside_anchor_conteiner.offset_main = show_y_pos;
    inside_anchor_conteiner.forceUpdateAnchors();
    spr_shadow.color = color_shadow_finish;
  }

  /// <summary>
  /// Only the slide coroutine is tracked; the shadow color tween is not stopped here.
  /// </summary>
  public void stopFastMenuCoroutine() {
    if (fast_menu_coroutine != null) {
      StopCoroutine(fast_menu_coroutine);
      fast_menu_coroutine = null;
    }
  }

  void redrawBtn(bool is_active) {
    spr_up.SetActive(!is_active);
    spr_down.SetActive(is_active);
    // The sign is hidden while the menu is toggled open.
    sign_icon.gameObject.SetActive(!active);
    // The label drops from y -2 to -24 while pressed.
    tm_menu.transform.localPosition = new Vector3(tm_menu.transform.localPosition.x, is_active ? -24 : -2);
  }

  private void onChangeLanguage() {
    tm_menu.text = BaseS.MENU;
  }
}
