/*
 * Debug handlers for input and event callbacks. onDown tints every tk2dSlicedSprite under the
 * object dark grey and onUp sets them to white. OnMouseDown logs message and NewEvent logs the
 * integer it receives.
 */
using UnityEngine;

public class TestRayscript : MonoBehaviour {

  public string message;
  void OnMouseDown() {
    Dbg.log("TestRayscript.OnMouseDown()   msg = " + message, true);
  }

  public void onDown() {
    Dbg.log("TestRayscript.onDown()", true);
    tk2dSlicedSprite[] sprites = this.gameObject.GetComponentsInChildren<tk2dSlicedSprite>();
    for (int i = 0; i < sprites.Length; i++) {
      sprites[i].color = new Color(0.3f, 0.3f, 0.3f);
    }
  }

  public void onUp() {
    Dbg.log("TestRayscript.onUp()", true);
    tk2dSlicedSprite[] sprites = this.gameObject.GetComponentsInChildren<tk2dSlicedSprite>();
    for (int i = 0; i < sprites.Length; i++) {
      sprites[i].color = new Color(1f, 1f, 1f);
    }
  }

  public void NewEvent(int i) {
    Dbg.log("anim: " + i, true);
  }
}
