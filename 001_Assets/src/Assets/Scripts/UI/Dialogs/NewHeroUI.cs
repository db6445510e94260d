/*
 * Plays the arrival of a new hero on the brigade screen. The 3D model grows in with particles,
 * sound and a celebrate animation, a side panel shows stars, level and description, and an OK
 * button appears after TWEEN_SHOW_BUTTON seconds. setNewHero starts the sequence, and the loader
 * calls onCharacter with the model. Pressing OK swaps the model for its avatar from setNewHeroAva
 * and slides that avatar from the model's position back into its slot. Then the model is released,
 * the brigade light returns and, after 0.2 seconds, the avatar is highlighted and this object
 * turns itself off.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class NewHeroUI : MonoBehaviour {

	/// <summary>
	/// Duration in seconds of the avatar's slide back into its slot.
	/// </summary>
	private const float												TWEEN_FADE_BACKGROUND = 0.3F;
	public static float												TWEEN_SHOW_BUTTON = 1.5F;

	private		GameObject											root_shadow;
	private		GameObject											root_obj;
	private		GameObject											go_particle;
	private		GameObject											directional_light;
	private     ButtonScript      					btn_ok;

	private     tk2dTextMesh                hero_name_tm;
	private			GameObject			            hero_name_go;
	private	InfoStrings				info_s = new InfoStrings();
	private GameObject					cur_hero = null;
	private CharAvaUI						cur_hero_ava;
	private BrigadeAnimController 	bac;
	private GameObject							left_content;
	private AvaContentBase					acb;
	private tk2dTextMesh						hero_info;
	/// <summary>
	/// Lets Awake run only once, even though setNewHero also calls it directly.
	/// </summary>
	private bool                    was_awaked = false;
	private BarrackItemId						barrack_item_id;
	/// <summary>
	/// Handles to the ending coroutines, kept so resetNewHeroCoroutine can stop them when a new
	/// hero arrives mid-sequence.
	/// </summary>
	private Coroutine								tween_hero_ava_coroutine;
	private Coroutine								wait_for_finish_coroutine;

//----------------------------
	void Awake() {
		// Unity does not run Awake on an object that has never been active, so setNewHero calls it
		// by hand; this guard keeps Unity's later call from hooking the button twice.
		if(was_awaked) {
			return;
		}
		hero_name_tm 			= transform.Find ("HeroName").GetComponent<tk2dTextMesh>();	
		root_shadow    		= transform.Find("RootShadow").gameObject;
		root_obj    	   	= transform.Find("RootObj").gameObject;
		hero_info        	= transform.Find ("LeftContent/FrameBase/HeroInfo").GetComponent<tk2dTextMesh>();

		go_particle     = root_obj.transform.Find("HOGHeroAppearBarraksNEW").gameObject;
		directional_light = root_obj.transform.Find("Directional light").gameObject;
		left_content = transform.Find ("LeftContent").gameObject;
		acb = left_content.GetComponentInChildren<AvaContentBase>();

		if(root_shadow == null) {
			Dbg.logErr("NewHeroUI.Awake() root_shadow is null!!");
		}
		if(root_obj == null) {
			Dbg.logErr("NewHeroUI.Awake() root_obj is null!!");
		}
		if(directional_light == null) {
			Dbg.logErr("NewHeroUI.Awake() directional_light is null!!!");
		}
		// The side panel stays hidden until the model has loaded.
		left_content.SetActive (false);
		acb.init (false, false);
		hero_name_go = hero_name_tm.gameObject;
		// Passing true lets the button be found while its object is inactive.
		btn_ok = GetComponentInChildren<ButtonScript>(true);
		btn_ok.action_click += onBtnOK;

		was_awaked = true;
	}

//----------------------------
	public void setNewHero(BarrackItemId barrack_item_id) {
		Awake();
		// A new hero arriving during the previous ending stops that ending and releases the old
		// model first.
		resetNewHeroCoroutine();
		this.barrack_item_id = barrack_item_id;
		info_s = HeroStrings.getHeroInfo(barrack_item_id);
		hero_name_tm.text = string.Format(DialogsS.PANEL_BRIGADE_NEW_HERO_NAME, info_s.name);
		hero_info.text = info_s.descr;
		// The brigade's own light is swapped for this scene's light until resetAll turns it back
		// on.
		Managers.brigadeController().directional_light.SetActive(false);
		btn_ok.gameObject.SetActive(false);
		hero_name_go.SetActive(true);
		directional_light.SetActive(true);
		gameObject.SetActive (true);
		Managers.mainCameraManager().setCameraForLocation(SceneLocationId.LOC_HERO_INFO);
		Managers.brigadePanel().setBrigadeForNewHero();
		// The model is loaded under root_obj, and onCharacter continues the sequence.
		Managers.loaderManager().setHero(barrack_item_id, root_obj.transform, onCharacter);
	}

//----------------------------
	void onCharacter(GameObject go) {
		root_shadow.SetActive(true);
		// Releases any model left from an earlier call before taking the new one.
		if(cur_hero != null) {
			resetNewHero ();
		}
		cur_hero = go;
		// The model grows from scale 0 to 1 over 0.7 seconds.
		StartCoroutine(TweenUI.tweenScaleGameObj(cur_hero, 0f, 1f, 0.7f, 0f, null)); 
		go_particle.SetActive(true);
		Managers.audioManager().playUI(SoundUIId.APPEAR_HERO);
		LayersManager.changeLayer(cur_hero, "Default");
		left_content.SetActive(true);
		// The avatar panel is filled for this hero with both numeric values at 1.
		acb.updateStarsLevelAva(barrack_item_id, 1, 1);
		bac = AnimControllerFactory.addBrigadeBehaviour(cur_hero, barrack_item_id);
		bac.playCelebrateAnimation();
		bac.setColliderState(false);
		// With the default value, the OK button appears 1.5 seconds later.
		StartCoroutine (TweenUI.waitAndDo (TWEEN_SHOW_BUTTON, showBtn));
	}

//----------------------------
	public void setNewHeroAva(CharAvaUI new_hero_ava) {
		Dbg.logFormat("NewHeroUI.setNewHeroAva()  barrack_item_id {0}", new_hero_ava.unit.barrackItemId);
		// The avatar is hidden until moveCurHeroWithAva swaps it in for the model.
		cur_hero_ava = new_hero_ava;
		cur_hero_ava.enabledMeshRender(false);
	}

//----------------------------
	public void showBtn() {
		Dbg.logFormat("NewHeroUI.showBtn()");
		btn_ok.gameObject.SetActive(true);
		UIEventManager.brigadeNewHeroShowBtn.Invoke();
	}

//----------------------------
	public ButtonScript getButtonOk {
		get { return btn_ok.GetComponent<ButtonScript>(); }
	}

//----------------------------
	void onBtnOK() {
		Dbg.log("NewHeroUI.onBtnOK()", true);
		// Hides the button, name, particles and side panel and brings back the upper menu before
		// the swap.
		btn_ok.gameObject.SetActive(false);
		hero_name_go.SetActive(false);
		go_particle.SetActive(false);
		left_content.SetActive(false);
		Managers.scnManager().forciblySetUpMenuVisible(true);

		moveCurHeroWithAva();

		Managers.brigadePanel().revertBrigadeForDefault();
		UIEventManager.brigadeNewHeroClickBtn.Invoke();
	}
	
//----------------------------
	void moveCurHeroWithAva() {
		Managers.mainCameraManager().setCameraForLocation(SceneLocationId.LOC_BRIGADE);
		// Without a model or an avatar there is nothing to slide, so control goes straight to the
		// ending.
		if(cur_hero == null || cur_hero_ava == null) {
			resetAll();
			return;
		}
		root_shadow.SetActive(false);
		cur_hero.SetActive(false);
		Vector3 cur_hero_pos = cur_hero.transform.position;
		cur_hero_ava.enabledMeshRender(true);
		// The avatar's local position in its slot is read before moving it and becomes the slide
		// target.
		Vector3 ava_pos_in_bucket = cur_hero_ava.transform.localPosition; 
		// The avatar takes the model's world x and y but keeps its own z, so it starts where the
		// model stood.
		cur_hero_ava.transform.position = new Vector3(cur_hero_pos.x, cur_hero_pos.y, cur_hero_ava.transform.position.z);
		Vector3 ava_pos_cur = cur_hero_ava.transform.localPosition; 
		// The avatar slides back to its slot over TWEEN_FADE_BACKGROUND seconds, and resetAll is
		// called at the end. Running on TweenUIResourcesManagerUI.instanse means deactivating this
		// object does not stop it.
		tween_hero_ava_coroutine = TweenUIResourcesManagerUI.instanse.StartCoroutine(TweenUI.tweenGameObjInLocalPos(cur_hero_ava.gameObject, ava_pos_cur, ava_pos_in_bucket, TWEEN_FADE_BACKGROUND, 0f, resetAll));
	}

//----------------------------
	void resetAll() {
		resetNewHero();
		Managers.brigadeController().directional_light.SetActive(true);
		// Runs on the shared host, so finish deactivating this object cannot cut it short.
		wait_for_finish_coroutine = TweenUIResourcesManagerUI.instanse.StartCoroutine(waitForFinish());
	}

//----------------------------
	void resetNewHero() {
		// Removes the animation controller component from the model, then hands the model back to
		// the loader.
		if(bac) {
			Destroy(bac);
			bac = null;
		}
		if(cur_hero) {
			Managers.loaderManager().resetHero(cur_hero);
			cur_hero = null;
		}
	}

//----------------------------
	IEnumerator waitForFinish() {
		// After 0.2 seconds, the avatar is marked as bought and then the whole view is turned off.
		yield return new WaitForSeconds(0.2f);
		if(cur_hero_ava != null) {
			cur_hero_ava.highLightBought(true);
		}
		finish();
	}

//----------------------------
	void finish() {
		gameObject.SetActive(false);
	}

//----------------------------
	public void resetCurHeroAva() {
		// Clears the bought highlight set by waitForFinish and forgets the avatar, so the next
		// arrival needs a new setNewHeroAva call.
		if(cur_hero_ava == null) {
			return;
		}
		cur_hero_ava.highLightBought(false);
		cur_hero_ava = null;
	}

//----------------------------
	public void onReconnect() {
		// On reconnect, the avatar is snapped to its slot and shown, then the view is closed at
		// once; the delayed waitForFinish still runs on its host afterwards.
		if(cur_hero_ava != null) {
			cur_hero_ava.transform.localPosition = Vector3.zero;
			cur_hero_ava.enabledMeshRender(true);
		}
		resetAll();
		finish();
	}

//----------------------------
	void resetNewHeroCoroutine() {
		// Stops whichever ending coroutines an earlier sequence started, releasing its model if
		// the slide was under way.
		if(tween_hero_ava_coroutine != null) {
			resetNewHero();
			TweenUIResourcesManagerUI.instanse.StopCoroutine(tween_hero_ava_coroutine);
			tween_hero_ava_coroutine = null;
		}
		if(wait_for_finish_coroutine != null) {
			TweenUIResourcesManagerUI.instanse.StopCoroutine(wait_for_finish_coroutine);
			wait_for_finish_coroutine = null;
		}
	}
}
