/*
 * Base for a screen-space caption that follows a 3D building. Each LateUpdate it asks a
 * BuildingPositionControllerUI for the building's screen point and converts that point into the
 * tk2d UI camera's world space. Subclasses supply a Clicked3DItemBase through clicked3DItemBase.
 * init then routes the caption's tk2dUIItem clicks and presses to that item, and LateUpdate
 * mirrors the item's pressed state onto the caption button's tween. Captions are shown or hidden
 * by tweening the whole scale between zero and the scale captured in Awake, and setAlpha fades the
 * sliced sprites and the button label.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseBuildingCaptionUI : MonoBehaviour {
  private const float TIME_TO_NEW_SCALE = 1;
  private const float TIME_TO_ORIGINAL_SCALE = 1;
  /// <summary>
  /// Scale of the hidden state: onCaptionsDisable tweens to it and onCaptionsEnable tweens back
  /// from it.
  /// </summary>
  private static readonly Vector3 NEW_THIS_SCALE = Vector3.zero;
  public BuildingPositionControllerUI building_position_controller;
  public BuildingPositionControllerUI.Buildings building_id;
  protected Transform btn_transform;
  tk2dUITweenItem tween_item;
  protected ButtonScenePassingUI btn_capture;
  private Transform this_transform;
  private Vector3 tap_position = Vector3.zero;
  private Vector3 btn_original_scale = Vector3.zero;
  private Vector3 original_scale = Vector3.zero;
  private tk2dUIItem ui_item;
  private Collider click_collider;
  List<tk2dSlicedSprite> sprites = new List<tk2dSlicedSprite>();
  /// <summary>
  /// Lowest local y the caption may take. LateUpdate clamps to it, so a computed y of -300 becomes
  /// -255.
  /// </summary>
  protected int min_y_val = -255;
  protected bool was_inited;

  protected virtual void Awake() {
    this_transform = transform;
    // includeInactive lets the button be found even if it starts disabled. btn_capture is
    // dereferenced on the next line, so a caption with no ButtonScenePassingUI child fails here.
    btn_capture = GetComponentInChildren<ButtonScenePassingUI>(true);
    btn_transform = btn_capture.transform;
    btn_original_scale = btn_transform.localScale;
    tween_item = btn_capture.transform.GetComponentInChildren<tk2dUITweenItem>();
    GetComponentsInChildren<tk2dSlicedSprite>(true, sprites);
    click_collider = GetComponentInChildren<Collider>(true);
    // Captured before any tween, so this is the shown scale that OnEnable and onCaptionsEnable
    // restore.
    original_scale = transform.localScale;
    SkyViewEventManager.onChangeLanguage += onChangeLanguage;
    // Called once right away so texts are filled before the first language event.
    onChangeLanguage();
  }

  protected virtual void OnDestroy() {
    SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
  }

  protected abstract void onChangeLanguage();

  protected virtual Clicked3DItemBase clicked3DItemBase { get { return null; } }

  /// <summary>
  /// Hooks up clicks at most once. If the subclass has no 3D item yet, it returns without setting
  /// was_inited, so a later call can retry.
  /// </summary>
  protected virtual void init() {
    if (was_inited)
      return;
    Clicked3DItemBase clicked_3d_item = clicked3DItemBase;
    if (clicked_3d_item == null)
      return;
    if (ui_item == null) {
      ui_item = GetComponentInChildren<tk2dUIItem>(true);
      // Clicks and presses on the caption act as if the 3D building itself was tapped.
      ui_item.OnClick += clicked_3d_item.onColliderClick;
      ui_item.OnDown += clicked_3d_item.onColliderDown;
      was_inited = true;
    } 
  }

  protected virtual void LateUpdate() {
    // пересчет позиции, т.к. камера может двигаться куда-то
    Vector3 new_pos = building_position_controller.getScreenPos(building_id);
    this_transform.position = Managers.tk2dCamera().ScreenCamera.ScreenToWorldPoint(new_pos);

    // На телефонах подписи здания улетает вверх.
    if (this_transform.localPosition.y < min_y_val)
      this_transform.localPosition = new Vector3(this_transform.localPosition.x, min_y_val, this_transform.localPosition.z);

    // заливка кнопки при отпускании эмуляции
    Clicked3DItemBase item3D = clicked3DItemBase;
    if (item3D == null)
      return;

    // A zero tap_position means no tap is in progress. A press first seen in that state records
    // the pointer and plays the button's down tween.
    bool was_down_item = item3D.wasPressed;
    if (was_down_item && tap_position == Vector3.zero) {
      tap_position = Input.mousePosition;
      tween_item.ButtonDown();
    }
    // The button scale is reset when the item is released or the pointer has moved more than
    // MIN_LAST_TAP_DISTANCE_IN_MAINMENU (50) pixels from the tap point. For example, a drag from
    // (100,100) to (100,160) is 60 and cancels the pressed look.
    if (!was_down_item || (tap_position != Vector3.zero && Vector3.Distance(Input.mousePosition, tap_position) > Clicked3DItemBase.MIN_LAST_TAP_DISTANCE_IN_MAINMENU)) {
      btn_transform.localScale = btn_original_scale;
      tap_position = Vector3.zero;
    }
  }

  protected virtual void OnEnable() {
    this_transform.localScale = original_scale;
  }

  protected void onCaptionsEnable() {
    if (checkSize(original_scale))
      return;
    // Tweening runs as a coroutine, which Unity only starts on an active object, so an inactive
    // caption is snapped straight to the target scale.
    if (gameObject.activeInHierarchy) StartCoroutine(TweenUI.tweenScaleGameObj(gameObject, NEW_THIS_SCALE, original_scale, TIME_TO_NEW_SCALE, 0, null));
    else this_transform.localScale = original_scale;
  }

  protected void onCaptionsDisable() {
    if (checkSize(NEW_THIS_SCALE))
      return;
    if (gameObject.activeInHierarchy) StartCoroutine(TweenUI.tweenScaleGameObj(gameObject, original_scale, NEW_THIS_SCALE, TIME_TO_ORIGINAL_SCALE, 0, null));
    else this_transform.localScale = NEW_THIS_SCALE;
  }

  /// <summary>
  /// True when the scale already equals the target, which lets enable and disable skip a redundant
  /// tween.
  /// </summary>
  private bool checkSize(Vector3 new_scale) {
    return this_transform.localScale == new_scale;
  }

  public void setColliderActive(bool is_active) {
    click_collider.enabled = is_active;
  }

  public void setAlpha(float alpha) {
    Color new_color = Color.white;
    foreach (tk2dSlicedSprite sprite in sprites) {
      new_color = sprite.color;
      new_color.a = alpha;
      sprite.color = new_color;
    }
    // The button label is a text mesh, not one of the sliced sprites, so it is faded separately.
    tk2dTextMesh btn_name = btn_capture.btn_name;
    new_color = btn_name.color;
    new_color.a = alpha;
    btn_name.color = new_color;
  }
}
