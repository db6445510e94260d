/*
 * Shows a mission's 0–3 star rating, or a separate max-stars view for a count of 4. setStars
 * switches between the two views and lights or dims each base star. tweenResources starts a pooled
 * resource tween at one star's position with tuneStar as its callback, which lights that star with
 * a scale pulse and a glow particle. toNoramlSize restores star scales after pulses and on
 * disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionStarUI : MonoBehaviour{
	private GameObject go_base_stars;
	private GameObject go_max_stars;
	private List<tk2dSlicedSprite> spr_stars = new List<tk2dSlicedSprite>();

	private byte stars_tune_idx;
	private byte cur_stars_count;
	private bool is_max_view_stars;

	void Awake() {
		go_base_stars = transform.Find("BaseStars").gameObject;
		go_max_stars = transform.Find("MaxStars").gameObject;
		spr_stars.Add( go_base_stars.transform.Find("SpriteStar0").GetComponent<tk2dSlicedSprite>() );
		spr_stars.Add( go_base_stars.transform.Find("SpriteStar1").GetComponent<tk2dSlicedSprite>() );
		spr_stars.Add( go_base_stars.transform.Find("SpriteStar2").GetComponent<tk2dSlicedSprite>() );
	}
	
	/// <summary>
	/// Example: a count of 2 lights stars 0 and 1, pulsing them if use_scale_tween is set, and dims
	/// star 2. A count of 4 shows only the max view and leaves the base sprites untouched.
	/// </summary>
	public void setStars( byte stars_count, bool use_scale_tween = true) {
		cur_stars_count = stars_count;
		is_max_view_stars = cur_stars_count == 4;
		
		go_base_stars.SetActive(!is_max_view_stars);
		go_max_stars.SetActive(is_max_view_stars);
		
		if (cur_stars_count > 3) {
			return;
		}

	    for ( byte star = 0; star < cur_stars_count; star++ ) {
	    	setActiveStar(star, true, use_scale_tween);
	    }

		for ( byte star = cur_stars_count; star < 3; star++ ) {
	    	setActiveStar(star, false, use_scale_tween);
		}
	}

	/// <summary>
	/// The scale pulse runs only when a star is lit with use_scale_tween; the sprite is swapped
	/// immediately either way.
	/// </summary>
	private void setActiveStar(byte idx, bool is_active, bool use_scale_tween = true, float time_delay = 0.75f) {
		if (is_active && use_scale_tween) {
			StartCoroutine(TweenUI.scaleOriginalToNewAndBack(spr_stars[idx].gameObject, STARS_SCALE_NORMAL, STARS_SCALE_BIG, 0.25f, 0.15f, time_delay, 0.1f, toNoramlSize));					
		}
	    Managers.spriteHelper().setSpriteMainLit( spr_stars[idx], is_active ? "star1" : "star2");
	}
	
	private void tuneStar () {
   		// Lights the star with zero delay instead of the 0.75 default.
   		setActiveStar( stars_tune_idx, true, true, 0f );
		particleUI.spawnParticle( ParticleUIIds.GLOW_01, spr_stars[stars_tune_idx].transform, spr_stars[0].SortingLayer );
	}
	
	
	private void setNotactiveAll() {
	    for ( byte star = 0; star < 3; star++ ) {
	    	setActiveStar( star, false );
		}
	}
	
    private Vector3 getStarPos( byte idx ) {
    	return spr_stars[idx].transform.position;
    }

	private void toNoramlSize() {
		if (is_max_view_stars) {return;}
		for (byte n = 0; n < cur_stars_count; n++) {
			spr_stars[n].transform.localScale = new Vector3( 1, 1, 1 );
		}
	}
	
	[Tooltip("Prefab for TweenUIResources")]
	public GameObject go_star_tween;
	
	public const float STARS_SCALE_NORMAL = 1.0f;
	public const float STARS_SCALE_BIG = 1.5f;
	private float time = 0.25f;
	private float bending = 0.5f;
	private float divider = -2f;
	public float tweenResources( byte tune_idx, float delay ) {
		// Kept in a field for tuneStar, which reads it only when the tween calls back. Another
		// call made before that changes which star gets lit.
		stars_tune_idx = tune_idx;
		
		float return_time = 0f;
		
		TweenUIResources star_tween = TweenUIResourcesManagerUI.getFreeTweenResources();		
		star_tween.setSetting(go_star_tween, time, delay, bending, divider, 10f, 1f, false);
		star_tween.tweenBase(1, getStarPos(stars_tune_idx), tuneStar);
		
     	Managers.audioManager().playUI(SoundUIId.UI_NEW_STAR);
		return return_time;
	}

	ParticleUIBase particle_ui;
	ParticleUIBase particleUI {
		get {
			if (particle_ui == null) {
				particle_ui = gameObject.AddComponent<ParticleUIBase>();
			}
			return particle_ui;
		}
	}

	/// <summary>
	/// Restores star scale in case a pulse was cut short. Reading particleUI here adds the particle
	/// component if none exists yet.
	/// </summary>
	void OnDisable() {
		toNoramlSize();
		particleUI.despawnParticle();
	}
}
