/*
 * Shows or hides a sign icon together with a particle effect. The wanted state is kept in
 * sign_enable, so disabling the object hides the icon and removes the particle, and enabling it
 * again restores the state last set by initSignIcon. The child sprite and the optional
 * ParticleUIBase are looked up lazily; without a particle component only the sprite is toggled.
 */
using UnityEngine;

public class SignIconUI : MonoBehaviour {
  bool sign_enable;
  tk2dSlicedSprite spr_sign_icon;
  ParticleUIBase particle_ui;

  tk2dSlicedSprite sprSignIcon {
    get {
      if (spr_sign_icon == null) {
        spr_sign_icon = transform.Find("SpriteIconSign").GetComponent<tk2dSlicedSprite>();
      }
      return spr_sign_icon;
    }
  }

  ParticleUIBase particleUI {
    get {
      if (particle_ui == null) {
        particle_ui = GetComponent<ParticleUIBase>();
      }
      return particle_ui;
    }
  }

  public void initSignIcon(bool enable) {
    sign_enable = enable;
    setActiveIcon(sign_enable);
  }

  void OnEnable() {
    // Skips the call when the sprite already matches, so an enable does not spawn a second
    // particle.
    if (sprSignIcon.gameObject.activeSelf != sign_enable) {
      setActiveIcon(sign_enable);
    }
  }

  void OnDisable() {
    setActiveIcon(false);
  }

  void setActiveIcon(bool enable) {
    sprSignIcon.gameObject.SetActive(enable);

    if (particleUI == null) {
      return;
    }

    if (enable) {
      particleUI.spawnParticle(ParticleUIIds.ANYONE_IS_ALIVE, sprSignIcon.transform, sprSignIcon.SortingLayer);
    } else {
      particleUI.despawnParticle();
    }
  }
}
