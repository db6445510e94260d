/*
 * Acts as a lock overlay for a fast-menu button: it hides itself once the viewer has the required
 * level, and otherwise shows localized "available from level N" text. Level changes are listened
 * for only from entering the main menu until leaving it, and OnDestroy drops all three
 * subscriptions.
 */
using UnityEngine;

public class BtnFastMenuBlockItemUI : MonoBehaviour {

	private short need_level;
	private tk2dTextMesh text;

	private void Awake() {
		transform.localPosition = new Vector3(-2,0,0);
		text = GetComponentInChildren<tk2dTextMesh>();
		checkLevel();
		SkyViewEventManager.viewSceneSet += viewSceneSet;
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
	}

	private void OnDestroy() {
		SkyViewEventManager.viewSceneSet -= viewSceneSet;
		SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
		ClientEventManagerMain.onViewerLevel -= onViewerLevel;
	}

	public void init(short level){
		need_level = level;
		checkLevel();
		// text is null until Awake has run; in that case Awake's own onChangeLanguage call draws
		// the label with the level already set.
		if(text != null){
			onChangeLanguage();
		}
	}

	private void viewSceneSet(SceneLocationId prev_location, SceneLocationId new_location){
		if(new_location == SceneLocationId.LOC_MAINMENU){
			ClientEventManagerMain.onViewerLevel += onViewerLevel;
			checkLevel();
		}
		if(prev_location == SceneLocationId.LOC_MAINMENU){
			ClientEventManagerMain.onViewerLevel -= onViewerLevel;
		}
	}

	private void onViewerLevel(){
		checkLevel();
	}

	private void checkLevel(){
		// The active state is inverted, so the overlay stays visible only while the level
		// requirement is unmet.
		gameObject.SetActive(!GlobalCache.p_viewer.hasNeededLevel(need_level));
	}

	private void onChangeLanguage(){
		tk2dTextMeshExpands.scaledOneLineText(text, string.Format(BaseS.AVAILABLE_FROM_LVL, need_level));
	}
}
