/*
 * Singleton for the resource-reward overlay. It pools TweenUIResources components and owns the
 * container their flying copies are parented to. It also drives three hero avatar slots plus the
 * workshop and trophies buttons, whose positions serve as flight targets. getFreeTweenResources
 * hands out a tween, and the spawn coroutine returns it through finishTween. getTuneAvaFunc wraps
 * a slot pulse as an Action of the kind the tween methods take as a callback. Each avatar or
 * button runs at most one pulse, because its coroutine is stored until the normalize callback
 * clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TweenUIResourcesManagerUI : MonoBehaviour
{
	/// <summary>
	/// These flags are static, so the anchor refresh on first show happens once per process rather
	/// than once per instance.
	/// </summary>
	static bool is_first_time_workshop_btn_set_visible = true;
	static bool is_first_time_trophies_btn_set_visible = true;

	/// <summary>
	/// Set in Awake; every static member dereferences it, so none of them may be called before this
	/// object has awoken.
	/// </summary>
	public static TweenUIResourcesManagerUI instanse = null;

	AvaContentBase ava_content_0, ava_content_1, ava_content_2;
	ButtonScenePassingUI workshop_btn, trophies_btn;
	
	/// <summary>
	/// Tracks every TweenUIResources added to this object, while free_tween holds the ones that are
	/// currently idle.
	/// </summary>
	List<TweenUIResources> list_of_tween = new List<TweenUIResources>();
	List<TweenUIResources> free_tween = new List<TweenUIResources>();

	Transform resources_cont;

	void Awake()
	{
		instanse = this;

		resources_cont = transform.Find("ResourcesCont");

		initAvas();
		
		initRes();

		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
	}

	void OnDestroy()
	{
		SkyViewEventManager.onChangeLanguage -= onChangeLanguage;
	}

	void onChangeLanguage()
	{
		workshop_btn.initBtn(BaseS.WORKSHOP_PASS, IconBtnsName.BOOTLE);
		trophies_btn.initBtn(BaseS.CHEST_RUNES, IconBtnsName.ALMAZ);
	}

	void initRes()
	{
		workshop_btn = transform.Find("ResContent/BtnWorkshop").GetComponent<ButtonScenePassingUI>();
		trophies_btn = transform.Find("ResContent/BtnTrophies").GetComponent<ButtonScenePassingUI>();
	}

	void initAvas()
	{
		avas.Clear();

		ava_content_0 = transform.Find("AvaContent/AvaContentBase_0").GetComponent<AvaContentBase>();
		ava_content_0.init(true, true);
		ava_content_1 = transform.Find("AvaContent/AvaContentBase_1").GetComponent<AvaContentBase>();
		ava_content_1.init(true, true);
		ava_content_2 = transform.Find("AvaContent/AvaContentBase_2").GetComponent<AvaContentBase>();
		ava_content_2.init(true, true);

		avas.Add(ava_content_0);
		avas.Add(ava_content_1);
		avas.Add(ava_content_2);

		// Keeps one coroutine slot per avatar, which stays null while that avatar is not pulsing.
		ava_tweens.Clear();
		foreach(AvaContentBase ava in avas)
		{
			ava_tweens.Add(null);
			ava.gameObject.SetActive(false);
		}
	}
	
	//class TweenResource get from pool if exist and start tween
	//if not exist container create new tween object
	public static TweenUIResources getFreeTweenResources()
	{
		TweenUIResources free = null;
		
		if(instanse.free_tween.Count > 0)
		{
			free = instanse.free_tween[0];
			
			instanse.free_tween.RemoveAt(0);
			
			// A reused tween is reset to the same values as its field defaults, but it keeps its
			// template object.
			free.setSetting(null, 0.5f, 0.1f, 0.3f, -2f, -1f, 0, false);
		}
		else
		{
			// When the pool is empty, a new component is added to this object, so finishTween will
			// accept it back later.
			free = instanse.gameObject.AddComponent<TweenUIResources>();
			instanse.list_of_tween.Add(free); 
		}
		
		return free;
	}

	public static void finishTween(TweenUIResources tween)
	{
		// Tweens that live on another object are not pooled.
		if(tween.gameObject == instanse.gameObject)
		{
			instanse.free_tween.Add(tween);
		}
	}

	public static Transform resourcesCont()
	{
		return instanse.resources_cont;
	}


	#region AVA

	int cur_tune_ava_idx = 0;
	const float AVA_SCALE_NORMAL = 0.5f;
	const float AVA_SCALE_BIG = 0.65f;
	const float AVA_TIME_TO_NEW = 0.08f;
	const float AVA_TIME_TO_BACK = 0.025f;
	List<IEnumerator> ava_tweens = new List<IEnumerator>();
	List<AvaContentBase> avas = new List<AvaContentBase>();

	public static int getFreeAvaId()
	{
		// Cycles slot indices 0, 1, 2, 0 and so on: after 2 is returned the counter is 3, and the
		// next call wraps it to 0.
		if(instanse.cur_tune_ava_idx > 2)
		{
			instanse.cur_tune_ava_idx = 0;
		}
		return instanse.cur_tune_ava_idx++;
	}

	public static int getFreeAvaId(BarrackItemId barrack_item)
	{
		// Searches only the slots handed out since the last wrap or reset for one already showing
		// this unit; if none is found, a new slot is taken.
		for(int i = 0; i < instanse.cur_tune_ava_idx; i++)
		{
			if(instanse.avas[i].getAvaBarrackItemId() == barrack_item)
			{
				return i;
			}
		}

		return getFreeAvaId();
	}

	public static System.Action getTuneAvaFunc(int idx)
	{
		// Captures idx so the returned action pulses that same slot every time it is invoked.
		System.Action ret = ()=>{instanse.tuneAva(idx);};
		return ret;
	}

	public static Vector3 getAvaPos(int idx)
	{
		return instanse.avas[idx].transform.position;
	}

	public static void updateAva(int unit_user_id, int ava_idx)
	{
		UnitHero unit_witch_getting = GlobalCache.p_viewer.findUnit(unit_user_id);
		if(unit_witch_getting != null)
		{
			AvaContentBase ava = instanse.avas[ava_idx];
			ava.updateStarsLevelAva(unit_witch_getting.barrackItemId, unit_witch_getting.level.level, unit_witch_getting.colorLevel);
			ava.gameObject.SetActive(true);
		}
		else
		{
			Dbg.logWarning("TweenUIResourcesManagerUI.onAwardsGot() unit_witch_getting {0}  unit not found!", unit_user_id);
		}
	}

	public static void updateAva(UnitHero unit, int ava_idx, float time_to_hide)
	{
		if(unit == null)
		{
			return;
		}

		AvaContentBase ava = instanse.avas[ava_idx];
		ava.updateStarsLevelAva(unit.barrackItemId, unit.level.level, unit.colorLevel);
		ava.gameObject.SetActive(true);

		// After time_to_hide seconds the slot hides and the slot counter resets to 0, so the next
		// unit starts again at slot 0.
		instanse.StartCoroutine(
			TweenUI.waitAndDo(time_to_hide, ()=>{
				instanse.avas[ava_idx].gameObject.SetActive(false);
				instanse.cur_tune_ava_idx = 0;
			}, 1));
	}

	void tuneAva(int ava_idx)
	{
		GameObject ava_go = avas[ava_idx].gameObject;
		IEnumerator ava_tune_corutine = ava_tweens[ava_idx];

		// A pulse already running on this slot takes precedence, and the new request is dropped.
		if(ava_tune_corutine != null)
		{
			Dbg.logWarning("ava_tune_corutine ");
			return;
		}

		// Uses the normal and big avatar scales with the to-new and to-back times, and passes
		// avaToNormalize as the callback that clears this slot for the next pulse.
		ava_tune_corutine = TweenUI.scaleOriginalToNewAndBack(ava_go,
			AVA_SCALE_NORMAL, AVA_SCALE_BIG, AVA_TIME_TO_NEW, AVA_TIME_TO_BACK, 0f, 0f,
			()=>{avaToNormalize(ava_idx);});


		StartCoroutine(ava_tune_corutine);

		ava_tweens[ava_idx] = ava_tune_corutine;
	}

	void avaToNormalize(int ava_idx)
	{
		GameObject ava_go = avas[ava_idx].gameObject;
		IEnumerator ava_tune_corutine = ava_tweens[ava_idx];

		// The scale is forced back to normal even if the tween was cut short.
		ava_go.transform.localScale = new Vector3 (AVA_SCALE_NORMAL, AVA_SCALE_NORMAL, AVA_SCALE_NORMAL);

		if(ava_tune_corutine != null)
		{
			StopCoroutine(ava_tune_corutine);
			ava_tune_corutine = null;
			ava_tweens[ava_idx] = ava_tune_corutine;
		}
	}

	#endregion

	#region RESOURCES BTN

	const float RES_SCALE_NORMAL = 1.00f;
	const float RES_SCALE_BIG = 1.20f;
	
	IEnumerator workshop_btn_tune_corutine = null;
	IEnumerator trophies_btn_tune_corutine = null;
	
	Coroutine workshop_btn_hide_corutine = null;
	Coroutine trophies_btn_hide_corutine = null;

	public static Vector3 showWorkshopBtn_And_GetPosition()
	{
		if(is_first_time_workshop_btn_set_visible)
		{
			// The first time each button is shown, its anchors are recomputed before its position
			// is read, so the returned position reflects the anchored layout.
			instanse.workshop_btn.GetComponent<InsideAnchor>().forceUpdateAnchors();
			is_first_time_workshop_btn_set_visible = false;
		}
		instanse.workshop_btn.gameObject.SetActive(true);
		return instanse.workshop_btn.transform.position;
	}

	public static Vector3 showTrophiesBtn_And_GetPosition()
	{
		if (is_first_time_trophies_btn_set_visible)
		{
			instanse.trophies_btn.GetComponent<InsideAnchor>().forceUpdateAnchors();
			is_first_time_trophies_btn_set_visible = false;
		}
		instanse.trophies_btn.gameObject.SetActive(true);
		return instanse.trophies_btn.transform.position;
	}

	public static void hideWorkshopBtn(float seconds)
	{
		instanse.setVisibleResBtn(seconds, instanse.workshop_btn.gameObject, ref instanse.workshop_btn_hide_corutine);
	}

	public static void hideTrophiesBtn(float seconds)
	{
		instanse.setVisibleResBtn(seconds, instanse.trophies_btn.gameObject, ref instanse.trophies_btn_hide_corutine);
	}

	/// <summary>
	/// Schedules btn to deactivate after the given seconds; any earlier pending hide is cancelled
	/// first, so the most recent call sets the time.
	/// </summary>
	void setVisibleResBtn(float seconds, GameObject btn, ref Coroutine btn_hide_corutine)
	{
		if(btn_hide_corutine != null)
		{
			StopCoroutine(btn_hide_corutine);
			btn_hide_corutine = null;
		}
		btn_hide_corutine = StartCoroutine(TweenUI.waitAndDo(seconds, ()=>{btn.SetActive(false);}));
	}
	
	public static void tuneWorkshopBtn()
	{
		instanse.tuneBtn(ref instanse.workshop_btn_tune_corutine, instanse.workshop_btn.gameObject, instanse.workshopBtnToNormalize);
	}
	void workshopBtnToNormalize()
	{
		btnToNormalize(ref workshop_btn_tune_corutine, workshop_btn.transform);
	}

	public static void tuneTrophiesBtn()
	{
		instanse.tuneBtn(ref instanse.trophies_btn_tune_corutine, instanse.trophies_btn.gameObject, instanse.trophiesBtnToNormalize);
	}
	void trophiesBtnToNormalize()
	{
		btnToNormalize(ref trophies_btn_tune_corutine, trophies_btn.transform);
	}

	/// <summary>
	/// The ref parameters let one method drive either button's coroutine field, and a running pulse
	/// turns further requests into no-ops until btnToNormalize clears the field.
	/// </summary>
	void tuneBtn(ref IEnumerator btn_tune_corutine, GameObject tween_go, System.Action btnToNormalize)
	{
		if(btn_tune_corutine != null)
		{
			return;
		}
		
		// Button pulses reuse the avatar timing constants and scale between 1.0 and 1.2.
		btn_tune_corutine = TweenUI.scaleOriginalToNewAndBack(tween_go, RES_SCALE_NORMAL, RES_SCALE_BIG, AVA_TIME_TO_NEW, AVA_TIME_TO_BACK, 0f, 0f, btnToNormalize);
		
		instanse.StartCoroutine(btn_tune_corutine);
	}
	
	void btnToNormalize(ref IEnumerator btn_tune_corutine, Transform cur_transform)
	{
		if(btn_tune_corutine != null)
		{
			StopCoroutine(btn_tune_corutine);
			btn_tune_corutine = null;
		}
		
		cur_transform.localScale = new Vector3 (RES_SCALE_NORMAL, RES_SCALE_NORMAL, RES_SCALE_NORMAL);
	}

	#endregion
}
