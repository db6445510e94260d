/*
 * Shows a character class name and hides the class icon child when the id has no class; the name
 * text is set in either case.
 */
using UnityEngine;

public class CharacterClassNameUI : MonoBehaviour {

	CharacterClassUI ccui;
	tk2dTextMesh tm_name;

	protected virtual void Awake() {
		ccui = GetComponentInChildren<CharacterClassUI>();
		tm_name = GetComponentInChildren<tk2dTextMesh>();
	}

	public void setCharacterClass(CharacterClassId ccid) {
		ccui.gameObject.SetActive(ccid.hasClass());
		if (ccid.hasClass()) {
			ccui.setCharacterClass(ccid);
		}
		tk2dTextMeshExpands.scaledOneLineText(tm_name, HeroStrings.getCharacterClassName(ccid));
	}
}
