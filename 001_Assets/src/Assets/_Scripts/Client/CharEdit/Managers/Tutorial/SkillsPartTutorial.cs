/*
 * Guides the player to upgrade a skill by placing helper fingers in the character editor.
 * showHelperSkills turns on a helper mode whose setter subscribes to skill events, so each of
 * those events runs showHelperSkills again. It points at upgradable skills, or else at the
 * previous or close button. Turning the mode off, which OnDisable does, unsubscribes, completes
 * the task and removes this component through the skills part.
 */
using UnityEngine;

public class SkillsPartTutorial : TutorialBase
{
    bool                                 is_show_helper_skill_up = false;

    protected override void OnDisable()
    {
        base.OnDisable();

        showHelperSkillUp = false;
    }

    public void tutorialTaskSkillUp()
    {
        // skillIsUp removes itself on its first call, so the panel is blocked once per call of
        // this method.
        UIEventManager.heroInfoShowSkillLevelUp += skillIsUp;
    }

    void skillIsUp()
    {
        UIEventManager.heroInfoShowSkillLevelUp -= skillIsUp;

        Managers.tutorialManager().blockTutorialPanel();
    }

    public void showHelperSkills()
    {
        // The check stops the setter from subscribing the handlers twice on repeated calls.
        if (!showHelperSkillUp)
            showHelperSkillUp = true;

        // initializeDelay receives this method as a callback; when it returns false, the rest is
        // skipped.
        if (!initializeDelay(showHelperSkills))
            return;

        // When a skill here can be upgraded, the fingers placed by the check are enough.
        if (checkHasSkillToUp())
		{
			return;
		}

		// No skill here can be upgraded: if canUpAnySkill, given the unit's inBrigade and isMelee
		// values, returns true, point at the previous button; otherwise point at the close button.
		if (HelpManagerCommon.canUpAnySkill(Managers.charEditPanel().getUnit.inBrigade, Managers.charEditPanel().getUnit.isMelee))
        {
            Managers.charEditPanel().tutorial().helperClickBtnPrev(FingerId.HELP_HERO_INFO);
            return;
        }

        
        Managers.charEditPanel().tutorial().helperClickBtnClose(FingerId.HELP_HERO_INFO);
    }

    bool showHelperSkillUp
    {
        get
        {
            return is_show_helper_skill_up;
        }

        // True subscribes the three event handlers and sets the finger id; false unsubscribes
        // them, completes the task, clears the tab callback and asks the skills part to remove
        // this component.
        set
        {
            is_show_helper_skill_up = value;

            if (is_show_helper_skill_up)
            {
                UIEventManager.heroInfoShowSkillLevelUp += heroInfoShowSkillLevelUp;
                UIEventManager.heroInfoShowSkills += heroInfoShowSkills;
                UIEventManager.heroInfoSetUnitSkills += heroInfoSetUnitSkills;

                finger_id = FingerId.HELP_HERO_INFO;
                return;
            }

            
            UIEventManager.heroInfoShowSkillLevelUp -= heroInfoShowSkillLevelUp;
            UIEventManager.heroInfoShowSkills -= heroInfoShowSkills;
            UIEventManager.heroInfoSetUnitSkills -= heroInfoSetUnitSkills;

            completeTask();
            Managers.charEditPanel().tutorial().callbackChangedTab = null;
            Managers.charEditPanel().skills_part.removeTutorial();
        }
    }

    bool checkHasSkillToUp()
    {
        // Clears old fingers so each call starts fresh.
        Managers.tutorialPanel().deleteAllHelperFingers();

        bool result = false;

        foreach (var skill in Managers.charEditPanel().skills_part.getSkills)
		{
            if (skill.isCanSkillUp)
            {
                result = true;

                // In the compact view one finger goes on the first skill icon and the loop stops;
                // in the skill-up view each upgradable skill gets a finger on its plus button.
                if (!Managers.charEditPanel().animator.skills_animator.isActiveSkillUp)
                {
                    addHelperFinger(string.Empty, Managers.charEditPanel().skills_part.getSkillInfoTransform, null, TutorialPanel.SIZE_SQUARE_100, false);
                    break;
                }
                else
                    addHelperFinger(string.Empty, skill.getBtnPlusTransform, null, TutorialPanel.SIZE_SQUARE_60, false);
            }
        }

        return result;
    }

    void heroInfoShowSkillLevelUp()
    {
        showHelperSkills();
    }

    void heroInfoShowSkills(bool is_active)
    {
        showHelperSkills();
    }

    void heroInfoSetUnitSkills()
    {
        showHelperSkills();
    }

    protected override void dlgOpen(DlgBase dlg_base)
    {
        base.dlgOpen(dlg_base);

        // Adds a close helper for the dialog that just opened.
        addHelperCloseDlg(dlg_base);
    }

    protected override void dlgClose(DlgBase dlg_base)
    {
        base.dlgClose(dlg_base);

        // After a dialog closes, the fingers are placed again, but only while the helper mode is
        // on.
        if (showHelperSkillUp)
            showHelperSkills();
    }
}
