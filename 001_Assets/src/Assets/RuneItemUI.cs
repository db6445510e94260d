/*
 * Draws one rune or key item: the main sprite, an optional stat icon and two background objects,
 * plus grayscale, pulse and tooltip behaviour. initRuneItem must run before the grayscale setters,
 * since it takes the renderer material they write to, and it calls Awake itself if needed. Runes
 * get a computed sprite id and a stat icon; other items get a key sprite and hide the stat icon.
 * The tooltip mode is chosen at init: a plain text tip from the shop description, or a rune info
 * tip tied to the press state kept in MyInput and closed on exit or release.
 */
using UnityEngine;

public class RuneItemUI : MonoBehaviour {
  RuneItem rune_item;
  tk2dSlicedSprite spr_rune;
  tk2dSlicedSprite spr_stat;
  GameObject go_fon1;
  GameObject go_fon2;
  MeshRenderer render_rune;
  Material mat_rune;
  tk2dUIItem rune_ui_item;
  string tooltip_message;
  bool show_rune_tooltip;

  readonly Color rune_clr_normal = Color.white;
  readonly Color rune_clr_gray = Color.gray;
  readonly Color stat_clr_normal = Color.white;
  /// <summary>
  /// The stat icon grays only through transparency: white at 70% alpha.
  /// </summary>
  readonly Color stat_clr_gray = new Color(1f, 1f, 1f, 0.7f);

  bool is_awaked;
  void Awake() {
    if (is_awaked) {
      return;
    }

    spr_rune = GetComponent<tk2dSlicedSprite>();
    spr_stat = transform.Find("Stats'sIcons").GetComponent<tk2dSlicedSprite>();
    go_fon1 = transform.Find("Fon1").gameObject;
    go_fon2 = transform.Find("Fon2").gameObject;
    render_rune = GetComponent<MeshRenderer>();
    rune_ui_item = GetComponent<tk2dUIItem>();

    is_awaked = true;
  }

  public void initRuneItem(RuneItem rune_item,  bool show_rune_tooltip = false) {
    this.rune_item = rune_item;
    this.show_rune_tooltip = show_rune_tooltip;
    RuneItemId rune_item_id = rune_item.rune_item_id;
    if (!is_awaked) {
      Awake();
    }

    if (RuneModel.isRune(rune_item_id)) {
      int stat_id = RuneModel.statIdByRuneItemId(rune_item_id);
      int rune_sprite_id = getRuneSpriteId(stat_id, rune_item_id);

      Managers.spriteHelper().setSpriteRune(spr_rune, rune_sprite_id);
      Managers.spriteHelper().setSpriteRuneStat(spr_stat, stat_id);
      spr_stat.gameObject.SetActive(true);
    } else {
      Managers.spriteHelper().setSpriteKey(spr_rune, (short)rune_item_id);
      spr_stat.gameObject.SetActive(false);
    }
    // Unity's renderer.material gives this renderer its own material instance, so the grayscale
    // flag set later changes only this rune.
    mat_rune = render_rune.material;

    if (!show_rune_tooltip) {
      // The text tip is built only in plain mode; rune mode shows a tip from the rune item itself.
      tooltip_message = ShopRuneInfoStrings.getRuneItemInfo(rune_item_id).descr;
    }
  }

  public void setGlowFonActive(bool is_active) {
    go_fon2.SetActive(is_active);
  }

  public void setRuneGrayscale(bool grayscale) {
    float bool_grayscale = grayscale ? 1f : 0f;
    // The shader reads the grayscale switch as a float, 1 for on and 0 for off.
    mat_rune.SetFloat("_isGrayscale", bool_grayscale);
    spr_rune.color = grayscale ? rune_clr_gray : rune_clr_normal;
    setStatGrayscale(grayscale);

    // The first background object is shown only while the rune is in normal colour.
    go_fon1.SetActive(!grayscale);
  }

  void setStatGrayscale(bool grayscale) {
    spr_stat.color = grayscale ? stat_clr_gray : stat_clr_normal;
  }

  public void setEnableRune(float tween_time = 0.25f, float delay_add = 0f) {
    // Pulses the scale from 1 to 1.2 and back, after any extra delay.
    StartCoroutine(TweenUI.scaleOriginalToNewAndBack(gameObject, 1f, 1.2f, tween_time / 2f, 
                                                     tween_time, delay_add, 0.1f, null));
  }

  int getRuneSpriteId(int stat_id, RuneItemId rune_item_id) {
    int rune_sprite_id = 0;
    // Dividing the id by 100 gives its group; for example, id 305 gives 3, so the group base is
    // 300.
    int srite_id_koef = (short)rune_item_id / 100;
    // All-simple items use sprite 1, legendary ones their own id, parts base + 1 (301), base runes
    // base + 1, and other runes base + 4 (304).
    if (RuneModel.isAllSimple(rune_item_id)) {
      rune_sprite_id = 1;
    } else if (RuneModel.isLegendary(rune_item_id)) {
      rune_sprite_id = (ushort)rune_item_id;
    } else if (RuneModel.isPart(rune_item_id)) {
      rune_sprite_id = srite_id_koef * 100;
      rune_sprite_id++;
    } else {// Рунная фигня
      rune_sprite_id = srite_id_koef * 100;
      if (RuneModel.isBaseRune(rune_item_id)) {
        rune_sprite_id++;
      } else {
        rune_sprite_id += 4;
      }
    }

    return rune_sprite_id;
  }

  void OnMouseDown() {
    if (show_rune_tooltip) {
      // In rune mode a press is ignored if MyInput already reports a down; otherwise this touch is
      // marked as the press and the rune tip opens with no delay.
      if(MyInput.wasDown()) {
        return;
      }
      MyInput.setLastTouchAsTouchOnDown();
      Managers.tipManager().AddTooltipRuneInfo(rune_item, 0f);
    } else {
      Managers.tipManager().AddTooltipInfo(tooltip_message, rune_ui_item, 0.2f);
    }
  }

  void OnMouseEnter() {
    if (!show_rune_tooltip) {
      Managers.tipManager().AddTooltipInfo(tooltip_message, rune_ui_item, 0.2f);
      return;
    }
    // While pressed, entering opens the tip only if the current press was marked as a down;
    // without a press, canMouseEnter decides, and an accepted enter marks itself the same way.
    if (MyInput.wasDown()) {
      if (!MyInput.isLastTouchIsTouchOnDown()) {
        return;
      }
    } else if (!MyInput.canMouseEnter()) {
      return;
    } else {
      MyInput.setLastTouchAsTouchOnDown();
    }
    Managers.tipManager().AddTooltipRuneInfo(rune_item, 0f);
  }


  void OnMouseExit() {
    if (show_rune_tooltip) {
      // Only rune-mode tips are closed here; plain text tips are left to the tip manager.
      Managers.tipManager().closeTip();
    }
  }

  void OnMouseUp() {
    if (show_rune_tooltip) {
      Managers.tipManager().closeTip();
    }
  }
}
