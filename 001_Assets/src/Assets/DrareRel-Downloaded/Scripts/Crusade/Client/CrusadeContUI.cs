// правая нижняя панель на карте кампании
public class CrusadeContUI : BaseMissionContUI
{
	/// <summary>
	/// Both buttons are found by child name in Awake and relabeled in onChangeLanguage.
	/// </summary>
	ButtonScript bs_start_new_crusade;
	ButtonScript bs_rules;

	protected override void Awake()
	{
		bs_start_new_crusade					= transform.Find("BtnStartNewCrusade").GetComponent<ButtonScript>();
		bs_rules								= transform.Find("BtnRules"          ).GetComponent<ButtonScript>();

		bs_start_new_crusade.action_click		+= onClickStartNewCrusade;
		bs_rules.action_click					+= onClickBtnRules;
		SkyViewEventManager.onCrusadeMapLoad	+= onCrusadeMapLoad;
		base.Awake ();
	}

	void onCrusadeMapLoad()
	{
		// After each crusade map load the panel relabels itself and sets its return location, as
		// the boss panel does.
		onChangeLanguage();
		setReturnLocation();
	}

	/// <summary>
	/// открывается окно начала новой кампании
	/// </summary>
	void onClickStartNewCrusade()
	{
		Managers.dlgManager().AddDlgStartNewCrusade();
	}

	/// <summary>
	/// открывается диалог правил на карте кампаний
	/// </summary>
	void onClickBtnRules()
	{
		Managers.dlgManager().AddDlgCrusadeRules();
	}

	protected override void onChangeLanguage()
	{
		base.onChangeLanguage();
		tm_map_name.text = CrusadeS.CRUSADE_TITTLE;
		bs_start_new_crusade.setName(DialogsS.PANEL_CRUSADE_RESTART);
		bs_rules.setName(DialogsS.PANEL_CRUSADE_BTN_RULES);
	}

	/// <summary>
	/// Shows or hides the new-crusade and rules buttons together; the crusade tutorial calls it
	/// with false on start and true on stop.
	/// </summary>
	public void setActiveBtnNewCrusade(bool active)
	{
		bs_start_new_crusade.  gameObject.SetActive(active);
		bs_rules			  .gameObject.SetActive(active);
	}

	#region Tutorial
	CrusadeMapTutorial crusade_map_tutorial;
	/// <summary>
	/// Adds the tutorial component on first use and returns that same cached component on later
	/// calls.
	/// </summary>
	public CrusadeMapTutorial tutorial()
	{
		if (crusade_map_tutorial == null)
		{
			crusade_map_tutorial = gameObject.AddComponent<CrusadeMapTutorial>();
		}
		return crusade_map_tutorial;
	}
	#endregion
}
