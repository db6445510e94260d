/*
 * Plays one glow flash by animating the material's _Multiplier: each time the object is enabled it
 * ramps from min_multiplier to max_multiplier over inc_t seconds, back down over dec_t seconds,
 * then sets the multiplier to zero and deactivates itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// меняем цвет как glow свечение через _Multiplier в материале
/// </summary>
public class RapidHighLight : MonoBehaviour {
	public float 		max_multiplier = 78.0f;
	public float 		min_multiplier   = 0.0f;
	public float		inc_t = 0.9f;
	public float		dec_t = 0.2f;
	private		  Material	glow_mat_rapid;
	private Coroutine cur_coroutine;

	void Awake() {
		// Uses the shared material, so the multiplier changes every renderer that shares it.
		glow_mat_rapid = GetComponent<MeshRenderer>().sharedMaterials[0];
		if (glow_mat_rapid == null) Dbg.logErr("RapidHighLight.Start()   glow_mat_rapid = null!");
	}

	void OnEnable() {
		Dbg.logFormat("RapidHighLight.OnEnable()");
		stopCurCoroutine();
		StartCoroutine(changeColorMultiplier());
	}

	void OnDisable() {
		Dbg.logFormat("RapidHighLight.OnDisable()");
		stopCurCoroutine();
	}

	private void stopCurCoroutine() {
		if (cur_coroutine == null) return;
		StopCoroutine(cur_coroutine);
		setColorMultiplier(0.0f);
	}

	IEnumerator changeColorMultiplier() {
		float tweenTimeElapsed = 0.0f;
		float tween_duration_change = inc_t;
		while (tweenTimeElapsed < tween_duration_change) {
			// Example with the defaults: 0.45 s into the 0.9 s rise gives Lerp(0, 78, 0.5) = 39.
			var cur_value = Mathf.Lerp(min_multiplier, max_multiplier, tweenTimeElapsed / tween_duration_change);
			setColorMultiplier(cur_value);
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}

		tweenTimeElapsed = 0.0f;
		tween_duration_change = dec_t;
		while (tweenTimeElapsed < tween_duration_change) {
			var cur_value = Mathf.Lerp(max_multiplier, min_multiplier, tweenTimeElapsed / tween_duration_change);
			setColorMultiplier(cur_value);
			yield return null;
			tweenTimeElapsed += tk2dUITime.deltaTime;
		}
		setColorMultiplier(0.0f);
		// Deactivating ends the flash, so the glow plays again only when the object is re-enabled.
		gameObject.SetActive(false);
	}

	private void setColorMultiplier(float val) {
		glow_mat_rapid.SetFloat("_Multiplier", val);
	}
}
