/*
 * Shows a character class icon. setCharacterClass draws at once only while the object is active;
 * otherwise OnEnable draws the stored class if it has one.
 */
using UnityEngine;

public class CharacterClassUI : MonoBehaviour {

	tk2dSlicedSprite ss_icon;
	CharacterClassId cci;

	protected virtual void Awake() {
		ss_icon = GetComponent<tk2dSlicedSprite>();
	}

	protected virtual void OnEnable() {
		if (cci.hasClass()) {
			setIcon();
		}
	}

	public virtual void setCharacterClass(CharacterClassId cci) {
		this.cci = cci;
		if (gameObject.activeInHierarchy) {
			setIcon();
		}
	}

	protected virtual void setIcon() {
		Managers.spriteHelper().setSpriteCharacterClassId(ss_icon, cci);
	}

}
