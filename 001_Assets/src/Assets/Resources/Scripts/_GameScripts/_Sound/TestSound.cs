/*
 * Plays the chosen UI sound when the object is clicked. Awake adds a BoxCollider because
 * OnMouseDown only fires on objects with a collider.
 */
using UnityEngine;

public class TestSound : MonoBehaviour {

  public SoundUIId sound_ui_id_click = SoundUIId.BIRDS_001;

  void Awake () {
    this.gameObject.AddComponent<BoxCollider>();
  }

  void OnMouseDown() {
    Managers.audioManager().playUI(sound_ui_id_click);
  }

}
