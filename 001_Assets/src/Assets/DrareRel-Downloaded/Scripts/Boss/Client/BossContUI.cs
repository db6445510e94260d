/*
 * Runs the lower-right panel of the boss map. It finds the rules button and a timer text under its
 * own transform, relabels them when the language changes or the boss map loads, and redraws the
 * battle line whenever a boss event arrives while the panel is enabled. drawBossesBattleInfoText
 * picks one of three states from the viewer's boss data: daily prize limit reached, prize delay
 * running (shown by a ticking countdown coroutine), or free to fight. The static showCanFight
 * records whether the last draw picked the free state. The map-load subscription lasts from Awake
 * to OnDestroy, while the boss events are only heard between OnEnable and OnDisable, which also
 * stops the countdown.
 */
using System.Collections;
using UnityEngine;

// правая нижняя панель на карте боссов (имя карты, кнопка правил)
public class BossContUI : BaseMissionContUI
{
	ButtonScript bs_rules;
	tk2dTextMesh tm_timer_to_next_free_battle;
	/// <summary>
	/// Static, so it is shared by all instances and written only by drawBossesBattleInfoText; it is
	/// true only after the third branch, the only one that sets gradient 1.
	/// </summary>
	public static bool showCanFight      { get; private set; }
	/// <summary>
	/// Handle of the running countdown, kept so it can be stopped before a restart and on disable,
	/// leaving at most one coroutine writing the timer text.
	/// </summary>
	Coroutine coroutine_timer_to_next_free_battle;

	protected override void Awake()
	{
		// Find returns null if the child path is absent from the prefab, and the chained
		// GetComponent call then throws.
		bs_rules = transform.Find ("BtnRules"        ).GetComponent<ButtonScript >();
		tm_timer_to_next_free_battle = transform.Find("MapName/TimerToNextFreeBattle").GetComponent<tk2dTextMesh>();
		bs_rules.action_click					+= onClickBtnRules;
		SkyViewEventManager.onBossMapLoad		+= onBossMapLoad;
		base.Awake ();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		SkyViewEventManager.onBossMapLoad		-= onBossMapLoad;
	}

	void onBossMapLoad()
	{
		onChangeLanguage();
		setReturnLocation();
	}

	void OnEnable()
	{
		ClientEventManagerBosses.onBossesInfo			+= onBossesInfo;
		ClientEventManagerBosses.onBossesWonCount		+= onBossesWonCount;
		ClientEventManagerBosses.onBossesTimeLimit		+= onBossesTimeLimit;
		ClientEventManagerBosses.onBossesPrizeLimit		+= onBossesPrizeLimit;
		ClientEventManagerBosses.onBossesPrize			+= onBossesPrize;
		// Boss events fired while the panel was disabled were not heard, so the text is rebuilt
		// from current data on every enable.
		drawBossesBattleInfoText();
		Dbg.logFormat("BossContUI.OnEnable showCanFight {0}", showCanFight);
	}

	void OnDisable()
	{
		ClientEventManagerBosses.onBossesInfo			-= onBossesInfo;
		ClientEventManagerBosses.onBossesWonCount		-= onBossesWonCount;
		ClientEventManagerBosses.onBossesTimeLimit		-= onBossesTimeLimit;
		ClientEventManagerBosses.onBossesPrizeLimit		-= onBossesPrizeLimit;
		ClientEventManagerBosses.onBossesPrize			-= onBossesPrize;
		MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_timer_to_next_free_battle);
	}

	void drawBossesBattleInfoText()
	{
		// The prize limit is checked first, so when both the limit and the delay apply, the
		// can't-fight text wins over the countdown.
		if (GlobalCache.p_viewer.bosses.gotMaxBossesPrizeToday())
		{
			tm_timer_to_next_free_battle.textureGradient = 6;
			tk2dTextMeshExpands.scaledOneLineText(tm_timer_to_next_free_battle, DialogsS.PANEL_BOSS_CANT_FIGHT_BY_PRIZES);
		}
		else if (GlobalCache.p_viewer.bosses.isPrizeGotDelay())
		{
			tm_timer_to_next_free_battle.textureGradient = 6;
            // The old countdown is stopped before a new one starts, because repeated events would
            // otherwise stack countdowns on the same text.
            MonoBehaviourExpands.myStopCoroutine(this, ref coroutine_timer_to_next_free_battle);
            coroutine_timer_to_next_free_battle = StartCoroutine(showTimerToNextFreeBattle());
        }
		else
		{
			tm_timer_to_next_free_battle.textureGradient = 1;
			tk2dTextMeshExpands.scaledOneLineText(tm_timer_to_next_free_battle, DialogsS.PANEL_BOSS_TIMER);
		}
		// Gradient is 6 in the first two branches and 1 in the last, so this is true only when
		// neither limit nor delay applies.
		showCanFight = tm_timer_to_next_free_battle.textureGradient == 1;
	}

	IEnumerator showTimerToNextFreeBattle()
	{
		WaitForSeconds wfs = WaitForSecondsFactory.createWFSForTimer();
		Bosses bosses = GlobalCache.p_viewer.bosses;
		// The condition is re-read each tick; once the delay ends the loop exits and the redraw
		// chooses the next state, either limit text or free text.
		while (bosses.isPrizeGotDelay())
		{
			string str = TimeStringFormatFactory.getHoursTimer(bosses.timeSpanToNextBossFight());
			tk2dTextMeshExpands.scaledOneLineText(tm_timer_to_next_free_battle, str);
			yield return wfs;
		}
		drawBossesBattleInfoText();
	}

	/// <summary>
	/// открывается диалог правил на карте боссов
	/// </summary>
	void onClickBtnRules()
	{
		Managers.dlgManager().addDlgBossRules();
	}

	protected override void onChangeLanguage()
	{
		base.onChangeLanguage();
		bs_rules.setName(DialogsS.PANEL_BOSS_BTN_RULES);
		tm_map_name.text = BossesS.BOSSES_TITTLE;
		// Language changes can arrive while the panel is inactive, and a coroutine cannot be
		// started on an inactive GameObject; OnEnable redraws anyway.
		if (gameObject.activeInHierarchy)
		{
			drawBossesBattleInfoText();
		}
	}

	void onBossesPrize(int crystals, int gold)
	{
		Dbg.logFormat("BossContUI.onBossesPrize crystals {0}, gold {1}", crystals, gold);
		drawBossesBattleInfoText();
	}

	void onBossesPrizeLimit(int total_bosses_prize_today)
	{
		Dbg.logFormat("BossContUI.onBossesPrizeLimit total_bosses_prize_today {0} ", total_bosses_prize_today);
		drawBossesBattleInfoText();
	}

	void onBossesTimeLimit(int time_from_prize_got)
	{
		Dbg.logFormat("BossContUI.onBossesTimeLimit time_from_prize_got {0} ", time_from_prize_got);
		drawBossesBattleInfoText();
	}

	void onBossesWonCount(byte bosses_won_count, int time_from_prize_got)
	{
		Dbg.logFormat("BossContUI.BaseMissionUI.updateState bosses_won_count {0}, time_from_prize_got {1}", bosses_won_count, time_from_prize_got);
		drawBossesBattleInfoText();
	}

	void onBossesInfo()
	{
		Dbg.logFormat("BossContUI.onBossesInfo");
		drawBossesBattleInfoText();
	}

	#region Tutorial
	BossesMapTutorial bosses_map_tutorial;
	/// <summary>
	/// Adds the tutorial component on first use and returns that same cached component on later
	/// calls.
	/// </summary>
	public BossesMapTutorial tutorial()
	{
		if (bosses_map_tutorial == null)
		{
			bosses_map_tutorial = gameObject.AddComponent<BossesMapTutorial>();
		}
		return bosses_map_tutorial;
	}
	#endregion
}
