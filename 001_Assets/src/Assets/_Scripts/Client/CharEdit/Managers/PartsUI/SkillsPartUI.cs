/*
 * Fills the skill section of the character editor for one hero. It drives a scrollable grid of
 * SkillUpUI rows and a set of SkillItemInfoUI icons, with one slot per hero skill and the unused
 * slots hidden. Awake, which setUnitHero also runs lazily, finds these children, forces the
 * SkillsAnimatorUI setup, hands itself to every row, positions the scroll area and subscribes to
 * skill point changes. setUnitHero must run before the update methods, because they index
 * unit_hero.skills and rely on skills_count. The class also passes skill-point animations to the
 * counter and owns the optional SkillsPartTutorial component.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillsPartUI : MonoBehaviour
{
    List<SkillUpUI>                          skills_up_list = new List<SkillUpUI>();
    List<SkillItemInfoUI>                    skills_infos = new List<SkillItemInfoUI>();

    SkillsCounterUI                          skills_counter;

    tk2dUIScrollableArea                     scroll;
    GridLayout                               gl_content;

    UnitHero                                 unit_hero;

    bool                                     was_awaked = false;
    int                                      skills_count;

    Coroutine                                coroutine_unblock_skills;

    SkillsPartTutorial                       skills_part_tutorial;

    void Awake()
    {
        if (was_awaked)
            return;

        scroll = transform.Find("SkillUP/ScrollRect").GetComponent<tk2dUIScrollableArea>();
        gl_content = scroll.contentContainer.GetComponent<GridLayout>();

        gl_content.GetComponentsInChildren<SkillUpUI>(true, skills_up_list);

        skills_counter = GetComponentInChildren<SkillsCounterUI>();
        gl_content.GetComponentsInChildren<SkillItemInfoUI>(true, skills_infos);
        transform.Find("SkillsImg").GetComponentsInChildren<SkillItemInfoUI>(skills_infos);

        // Forces the animator's setup now, since Unity does not fix an order between the Awake
        // calls of components.
        GetComponent<SkillsAnimatorUI>().startAwake();
        // Each row gets a back reference to this part.
        findSkillUp();

        updatePosiztion();

        // Refreshes upgrade states when skill points change from zero; the was_awaked guard keeps
        // this to one subscription.
        SkyViewEventManager.onChangeSkillPointsFromZero += onChangeSkillPointsFromZero;

        was_awaked = true;
    }

	void findSkillUp()
	{
		foreach (var item in skills_up_list)
		{
			item.setSkillsPartUI(this);
		}
	}

    public void setUnitHero(UnitHero unit_hero)
    {
        if (!was_awaked)
            Awake();

        this.unit_hero = unit_hero;
        // This cached count bounds every loop below, so a hero with more skills than slots would
        // index past skills_infos or skills_up_list.
        skills_count = unit_hero.skills.Count;

        updateSkillsInfo();
        updateSkillsUp();

        // Resets the scroll to its start for each new hero.
        scroll.Value = 0;
    }

    public void updateSkillsInfo()
    {
        // Slot i shows skill i; slots past the hero's count are hidden, so a hero with fewer
        // skills leaves no stale icons.
        for (int i = 0; i < skills_count; i++)
        {
            SkillItemInfoUI skill_info = skills_infos[i];
            UnitSkill skill = unit_hero.skills[i];

            skill_info.gameObject.SetActive(true);
            skill_info.initSkillItem(skill);
            skill_info.refreshSignIcon(unit_hero, skill);
        }

        for (int i = skills_count; i < skills_infos.Count; i++)
        {
            skills_infos[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same centering as the animator with a base of -300: at width 1136, x = round(-300 + (960 -
    /// 1136) / 2) = -388.
    /// </summary>
    void updatePosiztion()
    {
        int restrict_pos_x = -300;

        Vector3 pos = scroll.transform.localPosition;
        pos.x = Mathf.RoundToInt(restrict_pos_x + (960f - CommonFuncsView.size_2d.width) / 2f);
        scroll.transform.localPosition = pos;
    }

	void updateSkillsUp()
	{
		for (int i = 0; i < skills_count; i++)
		{
			UnitSkill skill = unit_hero.skills[i];

            skills_up_list[i].gameObject.SetActive(true);
			skills_up_list[i].initSkillUp(unit_hero, skill);
            // Resizing comes after initSkillUp, so the row is sized for its new content.
            skills_up_list[i].resizeRightPart();
		}

		for (int i = skills_count; i < skills_up_list.Count; i++)
		{
			skills_up_list[i].gameObject.SetActive(false);
		}

		// Passes the index of the last visible row, for example 3 for four skills.
		gl_content.setContentLength(scroll, skills_count - 1);
	}

    public void animateSkillsPoints()
    {
        skills_counter.animateSkillsPoints();
    }

    public void animateSkillUp(Vector3 dest, float time)
    {
        // Stops a pending unblock from an earlier skill-up, so only the latest delay clears the
        // block.
        if (coroutine_unblock_skills != null)
            StopCoroutine(coroutine_unblock_skills);

        skills_counter.animateSkillsPointsToDestination(dest, time );

        coroutine_unblock_skills = StartCoroutine(
            TweenUI.waitAndDo(time, delegate
            {
                // Lifts the skill-up block on the char edit animator once the counter animation
                // time has passed.
                Managers.charEditPanel().animator.setBlockForSkillUpAnimation(false);
            }, 1));
    }

    public void updateAbilityToUpSkills()
    {
        // Refreshes every row, including hidden ones, then the icons' sign marks, then the panel
        // sign that shows whether the hero can still be upgraded by skills.
        skills_up_list.ForEach(x => x.refreshStates());

        refreshCharEditSkills();
        Managers.charEditPanel().updateSkillsSignIcon(UnitsModel.canUnitBeUpgradedBySkills(unit_hero));
    }

    /// <summary>
    /// Same refresh as updateAbilityToUpSkills, run by the skill point event.
    /// </summary>
    void onChangeSkillPointsFromZero()
    {
        skills_up_list.ForEach(x => x.refreshStates());

        refreshCharEditSkills();
        Managers.charEditPanel().updateSkillsSignIcon(UnitsModel.canUnitBeUpgradedBySkills(unit_hero));
    }

    void refreshCharEditSkills()
    {
        for (int i = 0; i < skills_count; i++)
        {
            skills_infos[i].refreshSignIcon(unit_hero, unit_hero.skills[i]);
        }
    }

    //GET
    public List<SkillUpUI> getSkills
    {
        get
        {
            return skills_up_list;
        }
    }

    public Transform getSkillInfoTransform
    {
        get
        {
            // Returns the first icon slot, so the list must not be empty.
            return skills_infos[0].transform;
        }
    }

    //TUTORIAL
    public SkillsPartTutorial tutorial()
    {
        // Added on the first request and reused until removeTutorial.
        if (skills_part_tutorial == null)
            skills_part_tutorial = gameObject.AddComponent<SkillsPartTutorial>();

        return skills_part_tutorial;
    }

    public void removeTutorial()
    {
        if (skills_part_tutorial == null)
            return;

        // Disabling first makes Unity call the tutorial's OnDisable right away, which drops its
        // event subscriptions before Destroy.
        skills_part_tutorial.enabled = false;

        Destroy(skills_part_tutorial);

        skills_part_tutorial = null;
    }
}
