/*
 * Holds a title label, a value label and a bottom sliced sprite; callers set both strings through
 * initPowerStats or one at a time, and resizeStats changes only the sprite's width, keeping its
 * height.
 */
using UnityEngine;

public class PowerStatsUI : MonoBehaviour {

  public tk2dSlicedSprite spr_bottom;
  public tk2dTextMesh txt_title;
  public tk2dTextMesh txt_value;

  public void initPowerStats(string title, string value) {
    updateTitle(title);
    updatePower(value);
  }

  public void updateTitle(string title) {
    txt_title.text = title;
  }

  public void updatePower(string value) {
    txt_value.text = value;
  }

  public void resizeStats(float width) {
    spr_bottom.dimensions = new Vector2(width, spr_bottom.dimensions.y);
  }
}
