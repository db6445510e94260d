/*
 * Guides the player through putting runes on in the character edit panel. showHelperRunes switches
 * on helper mode, where the showHelperInsertRunes setter subscribes to the hero-info events. It
 * then points a finger at the colour-level-up button, at every insertable rune, at the previous
 * button or at the close button. Dialog open and close overrides point at the rune dialog's put-on
 * or collect button, and after any close they run the helper again. Switching the flag off undoes
 * the subscriptions, completes the task and clears the panel callbacks. isHelper ends a running
 * help task as a side effect.
 */
using UnityEngine;

public class RunesPartTutorial : TutorialBase
{
	bool is_show_helper_insert_runes;
	DlgRuneItem dlg_rune_item;


    protected override void OnDisable()
    {
        base.OnDisable();
		// Setting false here runs the setter's teardown: it unsubscribes, completes the task and
		// removes the panel's tutorial hooks.
		showHelperInsertRunes = false;
	}

	/// <summary>
	/// показать задачу - одеть руну
	/// </summary>
	public void tutorialTaskPutOn()
	{
		// One-shot subscription: onRuneIsInserted removes itself on the first insertion.
		ClientEventManagerUnits.onRuneIsInserted += onRuneIsInserted;
	}
	void onRuneIsInserted(int unit_user_id, byte runeset_idx)
	{
		ClientEventManagerUnits.onRuneIsInserted -= onRuneIsInserted;

        // Outside a put-on-runes help task the tutorial panel is blocked. Inside one, isHelper has
        // already reset the task and started the wait for close.
        if (!isHelper())
        {
            Managers.tutorialManager().blockTutorialPanel();
        }
	}

	/// <summary>
	/// находимся ли мы в режиме обучения
	/// </summary>
	bool isHelper()
	{
		// Because the task is reset to HELP_TASK_NONE, a second call returns false.
		if(Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_PUT_ON_RUNES))
		{
			Managers.helpManager().setHelpTask(HelpManager.HelpTask.HELP_TASK_NONE);
			Managers.charEditPanel().tutorial().waitForClose(true, true, false);
			return true;
		}

		return false;
	}
		
	/// <summary>
	/// показываем подсказки в панели одевания рун
	/// </summary>
	public void showHelperRunes()
	{
		if (!showHelperInsertRunes)
		{
			showHelperInsertRunes = true;
		}

		// The method passes itself to initializeDelay as the callback and stops here whenever
		// initializeDelay returns false.
		if(!initializeDelay(showHelperRunes))
		{
			return;
		}
		
		// checkHasRunesToInsert places its own fingers, so a true result needs nothing more.
		if (checkHasRunesToInsert())
		{
		}
		else if(HelpManagerCommon.canInsertAnyRune())
		{
			Managers.charEditPanel().tutorial().helperClickBtnPrev(FingerId.HELP_HERO_INFO);
		}
		else
		{
			Managers.charEditPanel().tutorial().helperClickBtnClose(FingerId.HELP_HERO_INFO);
		}
		

	}

	bool showHelperInsertRunes
	{
		get
		{
			return is_show_helper_insert_runes;
		}
		set
		{
			is_show_helper_insert_runes = value;
			if(is_show_helper_insert_runes)
			{
				UIEventManager.heroInfoSetUnitRunes += heroInfoSetUnitRunes;
				UIEventManager.heroInfoCollectRunes += heroInfoCollectRunes;

				finger_id = FingerId.HELP_HERO_INFO;
			}
			else
			{
				UIEventManager.heroInfoSetUnitRunes -= heroInfoSetUnitRunes;
				UIEventManager.heroInfoCollectRunes -= heroInfoCollectRunes;

				completeTask();

				Managers.charEditPanel().runes_part.getBtnColorUp.action_click_destroy = null;
				Managers.charEditPanel().tutorial().callbackChangedTab = null;


				Managers.charEditPanel().runes_part.removeTutorial();
			}
		}
	}
	bool checkHasRunesToInsert()
	{
		// Colour level-up takes priority. The early return keeps rune fingers from being added
		// next to its finger.
		if (Managers.charEditPanel().runes_part.canColorLevelBeUp)
		{
			Managers.charEditPanel().runes_part.getBtnColorUp.action_click_destroy += upColorLevel;
			addHelperFinger("", Managers.charEditPanel().runes_part.getBtnColorUp, "SceneLayer", false);
			return true;
		}

		bool b = false;
		// A finger is added for every insertable rune, not only the first one.
		foreach (RuneTouchUI rune in Managers.charEditPanel().runes_part.getRunes)
		{
			if (rune.isCanInsertRune)
			{
				addHelperFinger("TUTORIAL_SHOW_RUNE_INFO", rune.transform, null, TutorialPanel.SIZE_SQUARE_100, false, "SceneLayer", false);
				b = true;
			}
		}
		return b;

	}
	/// <summary>
	/// выбор цветов и кнопка одеть всё 
	/// </summary>
	void heroInfoSetUnitRunes()
	{
		// Event handler subscribed by the setter; it does nothing outside help mode.
		if (!HelpManager.isHelpMode) return;

		if(Managers.charEditPanel().runes_part.canInsertAllRunes)
		{
			deleteHelperFinger();
			Managers.charEditPanel().runes_part.getBtnInsertAllRunes.action_click_destroy += insertAllRunes;
			addHelperFinger("",Managers.charEditPanel().runes_part.getBtnInsertAllRunes, "SceneLayer", false);
		}
		else
		{
			showHelperRunes();
		}
	}


	void heroInfoCollectRunes()
	{
		// After runes are collected, the open rune dialog is checked again, because its put-on or
		// collect state may have changed.
		if(dlg_rune_item != null)
		{
			dlgDlgRuneItemOpen(dlg_rune_item);
		}
	}


	protected override void dlgOpen(DlgBase dlg_base)
	{
		// First-stage settings dialogs, and any time the tutorial is not playing, are left alone.
		if(isDlgSettingInFirstStageTutorial(dlg_base))  return;

		if (!Managers.tutorialManager().playTutorial)
			return;

		base.dlgOpen(dlg_base);

		if (dlg_base is DlgRuneItem)
		{
			dlgDlgRuneItemOpen(dlg_base as DlgRuneItem);
		}
		else
		{
			addHelperCloseDlg(dlg_base);
		}
	}
	protected override void dlgClose(DlgBase dlg_base)
	{
		if(isDlgSettingInFirstStageTutorial(dlg_base))  return;


		if (dlg_base is DlgRuneItem)
		{
			// Cleared before the playTutorial check, so heroInfoCollectRunes never refers to a
			// closed dialog.
			dlg_rune_item = null;
		}

		if (!Managers.tutorialManager().playTutorial)
			return;

		base.dlgClose(dlg_base);

		// While helper mode is on, closing any dialog places the fingers again.
		if(showHelperInsertRunes)
		{
			showHelperRunes();
		}

	}

	void dlgDlgRuneItemOpen(DlgRuneItem dlg_rune_item)
	{
		this.dlg_rune_item = dlg_rune_item;

		// Priority: put on, then collect, then a finger on the dialog's close button.
		if (dlg_rune_item.canInsertRune)
		{
			addHelperFinger("TUTORIAL_PUTON_RUNE", dlg_rune_item.buttonPutOn, dlg_rune_item.sorting_layer_name, false);
		}
		else if (dlg_rune_item.canCollectRune)
		{
			addHelperFinger("", dlg_rune_item.buttonCollect, dlg_rune_item.sorting_layer_name, false);
		}
		else
		{
			addHelperCloseDlg(dlg_rune_item);
		}
	}

	/// <summary>
	/// Both button handlers block the panel and end the help task through isHelper; its result is
	/// not used.
	/// </summary>
	void upColorLevel()
	{
		Managers.tutorialManager().blockTutorialPanel();
		isHelper();
	}

	void insertAllRunes()
	{
		Managers.tutorialManager().blockTutorialPanel();
		isHelper();
	}
}
