/*
 * Mirrors one BattleUnit's health and mana on a 2D bar in the battle panel and shows floating
 * numbers for changes and combat events. cur_hp and cur_mp hold the last values shown. updateStats
 * subtracts them from the unit's current values to get the deltas, then refreshes the bar, which
 * also stores the new baseline. init must run first, because until then unit is null and
 * updateStats returns false.
 */
using UnityEngine;
using System.Collections;

public class FightBarMainUI : MonoBehaviour 
{

    private FightBar2DUI fight_bar_2d; 

    private const float PARTICLE_DURATION = 2.0f;	// Длина анимации летающего текста
	BattleLabelsUI particle_numbers;

	private int cur_hp;
	private int cur_mp;

    private BattleUnit unit;
    /// <summary>
    /// Looked up lazily and cached; the Unity object check also finds the bar again after a
    /// destroyed bar reads as null.
    /// </summary>
    public FightBar2DUI FightBar2D
    {
        get
        {
            if (!fight_bar_2d)
            {
                fight_bar_2d = find2dBar();
            }
            return fight_bar_2d;
        }
    }

	void Awake() 
	{
		// The labels come from the 2D bar, so that bar must already exist in the battle panel when
		// this component wakes.
		particle_numbers = FightBar2D.battleLabels;
	}

    private FightBar2DUI find2dBar()
    {
        if (Managers.battlePanel() == null)
        {
            return null;
        }
        // The bar is matched by name through the grandparent, so a grandparent named "Hero3" looks
        // for "FightBar2DHero3".
        string myname = "FightBar2D" + transform.parent.parent.name;
        return CommonFuncsView.getChildrenByName(Managers.battlePanel().gameObject, myname).GetComponent<FightBar2DUI>();
    }

	public void init(BattleUnit unit)
	{
		this.unit = unit;
		cur_hp = unit.curHealth;
        cur_mp = unit.curMana;


        setBarAndText();
        FightBar2D.init(transform);
	}
	
	public bool updateStats()
	{
		if ((unit == null) || (!gameObject.activeSelf))
		{
			return false;
		}		
		// With a stored 100 and a unit now at 85, the delta is -15; it is shown, and the method
		// returns true because health dropped.
		int diff_hp = unit.curHealth - cur_hp;
		if (diff_hp != 0)
		{
			particle_numbers.displayHPNumder (diff_hp);
		}

		int diff_mp = unit.curMana - cur_mp;
		if (diff_mp != 0)
		{
			particle_numbers.displayMPNumder(diff_mp);
		}
			  
		setBarAndText();
		return diff_hp < 0;		
	}

	public void makeDead()
	{
        // Coroutines cannot start on an inactive GameObject, so an already hidden bar is left as
        // it is.
        if (gameObject.activeSelf)
		    StartCoroutine(perish());
	}
	
    public void showCrit(float crit_size)
    {
        particle_numbers.displayCrit(crit_size);
    }

	public void wasMiss()
	{
		particle_numbers.displayMiss();
	}

    public void wasImmuneHit(int immune_multiplier)
    {
        particle_numbers.displayImmune(immune_multiplier);
    }
	
	public void showOrbEffect(string orb_text)
	{
		particle_numbers.displayOrbEffect (orb_text);
	}
	
	public void showMoveEffect(string move_effect_text)
	{
		particle_numbers.displayOrbEffect (move_effect_text);
	}

	public void wasPoisonHit(int poison_val, int time_remains)
	{
		particle_numbers.displayPoison(poison_val, time_remains);
	}
	
	IEnumerator perish()
	{
		// Waits for the floating numbers to finish and then one more frame before both bars are
		// hidden.
		yield return new WaitForSeconds(PARTICLE_DURATION);
		yield return null;	
        StopAllCoroutines();
		gameObject.SetActive(false);
        FightBar2D.gameObject.SetActive(false);
	}


	private void setBarAndText()
	{
		setBarValue(unit.curHealthRatio,
			        unit.curManaRatio);
		setTextValue(unit.curHealth,
			         unit.curMana);
	}

	private void setBarValue(float curHealthRatio,
                             float curManaRatio)
	{
        FightBar2D.setBarValue(curHealthRatio, curManaRatio);
	}

	private void setTextValue(int cur_hp, int cur_mp)
	{
		// These stored values are the baseline for the next updateStats delta.
		this.cur_hp = cur_hp;
		this.cur_mp = cur_mp;
        FightBar2D.setTextValue(cur_hp, cur_mp);
	}
}
