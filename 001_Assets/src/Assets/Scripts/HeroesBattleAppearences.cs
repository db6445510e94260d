/*
 * Builds and animates the enemy team's entrance on the battle field. On the first call it caches
 * the enemy team's visually alive animation controllers, scanning positions POS_N1 to POS_11 so
 * that list order matches screen order. It then either hides them all at once or starts one
 * appearance coroutine per unit, each delayed by a further TIME_HERO_APPEAR. The public methods
 * return a duration the caller can wait out. The cache lives until OnDisable clears it, so the
 * next enable scans again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HeroesBattleAppearences : MonoBehaviour {

    #region properties definition
    /// <summary>
    /// Cached enemy controllers in slot order; filled only when empty, so later calls reuse the
    /// same units even if some have died since.
    /// </summary>
    private List<AnimationControllerBase>        appear_list = new List<AnimationControllerBase>();

    private const float TIME_HERO_APPEAR = 0.18f;
    
	#endregion
	


    /// <summary>
    /// Returns twice the stagger for every unit in the list; for example 4 units give 0.18 * 4 * 2
    /// = 1.44 seconds, whether they were hidden or shown.
    /// </summary>
    public float setActiveHeroAppear(bool hide_heroes) {
        if (appear_list.Count <= 0)
        {
            TeamIdx team = CurState.cur_battle_base.enemyTeamIdx;

            // We have to recognize the order of animations on the screen
            for (UnitPos i = UnitPos.POS_N1; i <= UnitPos.POS_11; i++)
            {
                AnimationControllerBase acb = HeroesBattleController.getCharacterAnimController(i, team);
                if (acb != null && acb.isVisuallyAlive)
                {
                    appear_list.Add(acb);
                }
            }
        }

        if (hide_heroes)
        {
            for (short i = 0; i < appear_list.Count; i++)
            {
                appear_list[i].gameObject.SetActive(false);
				appear_list[i].showHeroShadow(false);
            }
		
			//We set all platforms for clicking as disable
			HeroesBattlePlatform.setAllPlatformSelectDisable();
        }
        else {

          	for (short i = 0; i < appear_list.Count; i++)
			{
				// The index sets the delay, so unit 0 appears at once and unit 3 after 0.54
				// seconds.
				StartCoroutine(heroAppear(appear_list[i],i,false));
			}
        }
		
       return TIME_HERO_APPEAR * appear_list.Count * 2f;
    }

    /// <summary>
    /// Single-unit entrance; passing true makes it use the shared boss platform's shadow and
    /// particles instead of the unit's own, and skips the celebrate animation.
    /// </summary>
    public float setActiveHeroAppear(AnimationControllerBase acb) {
        StartCoroutine(heroAppear(acb,0,true));
		return TIME_HERO_APPEAR * 2f;
    }

	private IEnumerator heroAppear(AnimationControllerBase acb, short idx,bool is_boss_talk)
	{
		yield return new WaitForSeconds(TIME_HERO_APPEAR * idx);
       
        acb.gameObject.SetActive(true);
		if(is_boss_talk) {
			Managers.heroesBattleController().bossPlatform.setActiveShadow(true);
			Managers.heroesBattleController().bossPlatform.showHeroApperParticle(true);
		}
		else {
			acb.showHeroShadow(true);
			acb.battle_platform.showHeroApperParticle(true);
			acb.showCelebrateAnimation();
		}
		// The scale tween runs on the parent object, not on the hero object that was just
		// activated.
		StartCoroutine(TweenUI.tweenScaleGameObj(acb.transform.parent.gameObject,0,1,0.7f,0));
	}

    public float setHeroDisappear(AnimationControllerBase acb,bool is_boss_talk = false) {
		StartCoroutine(heroDisappear(acb,is_boss_talk));
		return TIME_HERO_APPEAR * 2f;
	}
	
	private IEnumerator heroDisappear(AnimationControllerBase acb,bool is_boss_talk)
	{
		// The fixed delay keeps disappear timing in step with the doubled value returned by
		// setHeroDisappear.
		yield return new WaitForSeconds(TIME_HERO_APPEAR);
		if(is_boss_talk) {
			Managers.heroesBattleController().bossPlatform.setActiveShadow(false);
			Managers.heroesBattleController().bossPlatform.showHeroApperParticle(true);
		}
		else {
			acb.showHeroShadow(false);
			acb.battle_platform.showHeroApperParticle(true);
		}
		StartCoroutine(TweenUI.tweenScaleGameObj(acb.transform.parent.gameObject,1,0,0.2f,0.8f));
	}
	
	void OnDisable() {
		appear_list.Clear ();
	}
}
