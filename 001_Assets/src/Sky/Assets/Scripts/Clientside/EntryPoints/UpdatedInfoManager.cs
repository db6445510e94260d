/*
 * Turns game events into player-facing dialogs (awards, shop-item awards, stones from finished
 * works, limited offers, the rate-game prompt, daily quest info) and runs timers for skill points
 * and works. Awake subscribes only to the starter-init event. Each init attaches the other
 * listeners once, which add_listners guards and onReconnect resets, and starts the escape-key loop
 * once. It then starts the timers and runs immediate checks. Award events fill siai_queue, and
 * closing certain dialogs drains it one entry at a time. The static canRateGameAfterHappyEvent is
 * set by happy events and cleared only once the rate dialog is queued.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientDataStructures;

public class UpdatedInfoManager : MonoBehaviour 
{ 
	/// <summary>
	/// Handle of the running waitFirstSkillPoints coroutine; it is stopped before a new one starts,
	/// so at most one wait is pending.
	/// </summary>
	private Coroutine skill_points_coroutine = null;
	private Coroutine stones_coroutine = null;
	/// <summary>
	/// Set once the escape-key loop starts and never cleared here, so later init calls do not start
	/// a second loop.
	/// </summary>
	private Coroutine exit_btn_handler_coroutine = null;
	/// <summary>
	/// True until addListners runs; onReconnect sets it back so the next init subscribes again.
	/// OnApplicationPause reads it as "listeners are attached" when false.
	/// </summary>
	private bool add_listners = true;

	/// <summary>
	/// Shop-item awards waiting to be shown; onAwardsGot fills it and each qualifying dialog close
	/// removes at most one entry.
	/// </summary>
	private Queue<ShopItemAwardInfo> siai_queue = new Queue<ShopItemAwardInfo>();
	/// <summary>
	/// Reused buffer, cleared at the start of every showDlgNewAwards call and holding at most three
	/// entries.
	/// </summary>
	private List<AwardIdAndLevel> new_awards = new List<AwardIdAndLevel>();
	/// <summary>
	/// Static, so the flag is shared by all instances; set by a three-star map pass, a crusade
	/// prize on mission 20 or enough boss wins.
	/// </summary>
	private static bool canRateGameAfterHappyEvent { get; set; }

	public UpdatedInfoManager()
	{
	}
	private void Awake()
	{
		// Only the init event is attached here; everything else waits for addListners on the first
		// init.
		SkyViewEventManager.onGameWasInitFromStarter += onGameWasInitFromStarter;
	}
	private void onGameWasInitFromStarter()
	{
		Dbg.logFormat("UpdatedInfoManager.onGameWasInitFromStarter(), add_listners {0}", add_listners);

		// Without this guard a second init would add every handler again, and each event would
		// then run its handler twice.
		if(add_listners)
		{
			addListners();

			add_listners = false;
		}

		addExitButtonHandler();

		startSkillPointsCoroutine();

		if(canShowAwardsDlg()) // after game was started from starter
		{
			showDlgNewAwards();
		}

		if(canShowLimitedOfferDlg())
		{
			showDlgLimitedOffer();
		}

		// Stones already finished are offered at once; otherwise a coroutine waits for the first
		// unfinished work to end.
		if(GlobalCache.p_viewer.works.hasDoneWorks())
		{
			checkShowNewStones();
		}
		else
		{
			startStonesCoroutine();
		}

		checkFirstLaunchToday();
		checkSocialNetworkType();
	}
    /// <summary>
    /// All three gates must pass: tutorial finished, main menu is the current scene, and the bank
    /// allows buying the offer.
    /// </summary>
    private bool canShowLimitedOfferDlg()
    {
        if (!GlobalCache.p_viewer.tutorial_info.isTaskNoTask)
        {
            return false;
        }

        if (!Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMENU))
        {
            return false;
        }

        return BankModel.canBuyLimitedOffer();
    }
	private void addListners()
	{
		SkyViewEventManager.viewSceneSet += viewSceneSet;
		SkyViewEventManager.closeDlg += closeDlg;

		// Awards
		ClientEventManagerAwards.onTaskDone += onTaskDone;
		ClientEventManagerAwards.onAwardsGot += onAwardsGot;

		// Works
		ClientEventManagerWorks.onWorkAdded += onWorkAdded;
		ClientEventManagerWorks.onWorkSpeedUp += onWorkSpeedUp;

		// Skill Points
		ClientEventManagerMain.onMaxSkillPoints += onMaxSkillPoints;
		ClientEventManagerUnits.onSkillPointsChanged += onSkillPointsChanged;

		// Rate rank
		ClientEventManagerMain.onRateRankChanged += onRateRankChanged;

		// Share link
		ClientEventManagerMain.onAnotherPersonInfo += onAnotherUserInfo;

		// BankModel
		ClientEventManagerBank.onOffers += onOffers;

		// Crusade
		ClientEventManagerCrusade.onCrusadePrize += onCrusadePrize;

		// Bosses
		ClientEventManagerBosses.onBossesPrizeRequest += onBossesPrizeRequest;
	}

    /// <summary>
    /// Offer data arrived; the dialog is added only if this offer has not been shown yet and the
    /// usual gates pass.
    /// </summary>
    private void onOffers()
    {
        if (!GlobalCache.p_viewer.offers.isLimitedOfferShown() && canShowLimitedOfferDlg())
        {
		    Managers.dlgManager().addDlgConfirmLimitedOffer(GlobalCache.p_viewer.offers.current_limited_offer_id);
        }
    }
	/// <summary>
	/// Detaches every handler that addListners attached and re-arms add_listners so the next init
	/// subscribes again; running coroutines are left as they are.
	/// </summary>
	public void onReconnect() // need becouse event listners and static events , пришлось вынести из OnDestroy потому что Unity вызывает его при выходе из игры
	{
		Dbg.logFormat("UpdatedInfoManager.onReconnect");
		// Not Delete !!!!
		// Need For 
		// On Quit button during Main menu

		add_listners = true;

		SkyViewEventManager.viewSceneSet -= viewSceneSet;
		SkyViewEventManager.closeDlg -= closeDlg;

		// Awards
		ClientEventManagerAwards.onTaskDone -= onTaskDone;
		ClientEventManagerAwards.onAwardsGot -= onAwardsGot;
		
		// Works
		ClientEventManagerWorks.onWorkAdded -= onWorkAdded;
		ClientEventManagerWorks.onWorkSpeedUp -= onWorkSpeedUp;
		
		// Skill Points
		ClientEventManagerMain.onMaxSkillPoints -= onMaxSkillPoints;
		ClientEventManagerUnits.onSkillPointsChanged -= onSkillPointsChanged;
		
		// Rate rank
		ClientEventManagerMain.onRateRankChanged -= onRateRankChanged;

		// Share link
		ClientEventManagerMain.onAnotherPersonInfo -= onAnotherUserInfo;

		// BankModel
		ClientEventManagerBank.onOffers -= onOffers;

		// Crusade
		ClientEventManagerCrusade.onCrusadePrize -= onCrusadePrize;

		// Bosses
		ClientEventManagerBosses.onBossesPrizeRequest -= onBossesPrizeRequest;
	}
	// View Scene Was Set ///////////////////////
	void viewSceneSet(SceneLocationId prev_location , SceneLocationId new_location)
	{
		// Stones are checked first, then awards, offer, the missions map award and finally the
		// rate prompt, each with its own gate.
		if(canShowStonesDlg(prev_location , new_location))
		{
			showDlgNewStones();
		}

		if(canShowAwardsDlg(new_location))
		{
			showDlgNewAwards();
		}

		if(!GlobalCache.p_viewer.offers.isLimitedOfferShown() && canShowLimitedOfferDlg())
		{
			showDlgLimitedOffer();
		}

		if(new_location == SceneLocationId.LOC_MISSIONS)
		{
			// Both values are filled through ref; the map award dialog is added only when the call
			// returns true.
			byte map_id = 0;
			byte star_count = 0;

			if(MissionModel.getMapIdAndStarsForPassedAwards(ref map_id ,ref star_count))
			{
				Managers.dlgManager().addDlgAwardPassedMap(map_id , star_count);

				// Passing a map with three stars counts as a happy event and allows the rate
				// prompt later.
				if(star_count == 3)
				{
					canRateGameAfterHappyEvent = true;
				}
			}
		}

		rateGameAfterViewScene(prev_location, new_location);
	}
	// Close Dlg ///////////////////////
	void closeDlg(DlgBase dlg_base)
	{
		// After any dialog closes, tries in turn to chain the next awards batch, one queued
		// shop-item award and the rate prompt.
		showDlgNewAwards(dlg_base);
		showDlgShopItemTaskAwards(dlg_base);

		rateGameAfterDlgClose(dlg_base);
	}
	void onAnotherUserInfo(HumanPerson another_user)
	{
		Managers.dlgManager().addDlgViewAnotherPerson(another_user);
	}

	// On Awards got ///////////////////////
	private void onAwardsGot(AwardId award_id , byte award_level, int unit_which_getting)
	{
		checkShopItemAward(award_id , award_level , unit_which_getting);
	}

	private void checkShopItemAward(AwardId award_id , byte award_level , int unit_which_getting)
	{
		// Static data is looked up per award and level; without it nothing is queued and an error
		// is logged.
		AwardStaticInfo asi = GlobalCache.getAwardStaticInfo(award_id, award_level);
		if(asi == null)
		{
			Dbg.logErr("UpdatedInfoManager.checkShopItemAward() award_id {0}  award_level {1}  unit_which_getting {2}   AwardStaticInfo NOT FOUND!", award_id , award_level , unit_which_getting);

			return;
		}

		// Only the first two task awards (indices 0 and 1) are inspected, so one award adds zero,
		// one or two queue entries.
		TaskAwardBase tab1 = asi.getTaskAward(0);
		TaskAwardBase tab2 = asi.getTaskAward(1);

		if(tab1 != null && tab1.task_award_type == TaskAwardType.TAT_SHOPITEM)
		{
			addToSIAIQueue(tab1 , award_id , award_level);
		}

		if(tab2 != null && tab2.task_award_type == TaskAwardType.TAT_SHOPITEM)
		{
			addToSIAIQueue(tab2 , award_id , award_level);
		}
	}
	private void addToSIAIQueue(TaskAwardBase tab , AwardId award_id , byte award_level)
	{
		siai_queue.Enqueue(new ShopItemAwardInfo(tab , award_id , award_level));
	}
	/// <summary>
	/// Snapshot of one shop-item award. The constructor casts to TaskAwardShopItem, so it must only
	/// receive awards of type TAT_SHOPITEM, as checkShopItemAward ensures, or the cast throws
	/// InvalidCastException.
	/// </summary>
	private struct ShopItemAwardInfo
	{
		public TaskAwardShopItem tasi;
		public AwardId award_id;
		public byte award_level;

		public ShopItemAwardInfo(TaskAwardBase tab , AwardId award_id , byte award_level)
		{
			tasi = (TaskAwardShopItem)tab;
			this.award_id  = award_id;
			this.award_level = award_level;
		}
	}
	private void showDlgShopItemTaskAwards(DlgBase dlg_base)
	{
		// Only closing one of these three dialog types drains the queue, and each close shows at
		// most one entry, so two queued items need two closes.
		if(!(dlg_base is DlgNewAwards) && 
		   !(dlg_base is DlgAwardCommon) &&
		   !(dlg_base is DlgNewLevel)
		   )
		{
			return;
		}

		if(!canShowAwardsDlg())
		{
			return;
		}

		if(siai_queue.Count > 0)
		{
			ShopItemAwardInfo siai = siai_queue.Dequeue();

			// The shown item is rebuilt through the factory from the stored shop item id, count
			// and goal barrack item.
			TaskAwardShopItem tasi = AwardBaseUIFactory.getTaskAwardShopItem(siai.tasi.shop_item_id , siai.tasi.items_cnt ,  siai.tasi.goal_barrack_item_id);

			Managers.dlgManager().addDlgAwardToHero(siai.award_id , siai.award_level , tasi);
		}
	}

	//Skill Points ///////////////////////
	private void startSkillPointsCoroutine()
	{
		// The coroutine only watches the move from zero points to one; with points already present
		// there is nothing to wait for.
		if(GlobalCache.p_viewer.skillPointsInfo().hasSkillPoints())
		{
			return;
		}

		// Stopping the previous wait first keeps the from-zero event from firing twice.
		MonoBehaviourExpands.myStopCoroutine(this , ref skill_points_coroutine);

		skill_points_coroutine = StartCoroutine(waitFirstSkillPoints());
	}
	private IEnumerator waitFirstSkillPoints()
	{
		SkillPointsInfo skills_point_info = GlobalCache.p_viewer.skillPointsInfo();

		// Waits the reported time, then, if points are still zero, polls every frame until they
		// appear; the event fires once either way.
		yield return new WaitForSeconds(skills_point_info.secondsToNextPoint());

		if(skills_point_info.hasSkillPoints())
		{
			SkyViewEventManager.onChangeSkillPointsFromZero();
		}
		else
		{
			while(!skills_point_info.hasSkillPoints())
			{
				yield return null;
			}

			SkyViewEventManager.onChangeSkillPointsFromZero();
		}
	}
	private void onSkillPointsChanged()
	{
		startSkillPointsCoroutine();
	}
	private void onMaxSkillPoints()
	{
		// Reaching the maximum raises the same from-zero event directly, without the timer.
		SkyViewEventManager.onChangeSkillPointsFromZero();
	}

	//Rate Rank ///////////////////////
	private void onRateRankChanged(RankForRate old_rank , sbyte old_rank_lvl)
	{
		Managers.dlgManager().addDlgAwardRateRank(GlobalCache.p_viewer.rate_info.rate_rank , old_rank , old_rank_lvl);
	}

	//Works / Stones ///////////////////////
	private void stopStonesCoroutine()
	{
		// Null means no stones coroutine is running.
		if(stones_coroutine == null)
		{
			return;
		}

		StopCoroutine(stones_coroutine);
		stones_coroutine = null;
	}
	private void startStonesCoroutine()
	{
		stopStonesCoroutine();

		stones_coroutine = StartCoroutine(waitForNewStones());
	}

	private IEnumerator waitForNewStones()
	{
		Work first_work = GlobalCache.p_viewer.works.getFirstTodoWork();

		while(first_work != null)
		{
			// One extra second past the finish time: a work finishing in 5.2 s is rechecked after
			// 6.2 s. The loop then moves on to the next unfinished work until none is left.
			float seconds = first_work.secondsToFinish() + 1f;

			yield return new WaitForSeconds(seconds);

			checkShowNewStones();

			first_work = GlobalCache.p_viewer.works.getFirstTodoWork();
		}
	}
	private void checkShowNewStones(StoneType stone_type = StoneType.STONE_TYPE_UNKNOWN)
	{
		// In the main menu the from-zero stone event is raised even when the dialog itself is
		// blocked.
		if(Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMENU))
		{
			SkyViewEventManager.onChangeStoneDoneCountFromZero();
		}

		if(canShowStonesDlg())
		{
			showDlgNewStones();
		}
	}
	private void showDlgNewStones()
	{
		List<Work> worksIsDone = GlobalCache.p_viewer.works.getWorksIsDone();
		
		if(worksIsDone.Count == 0)
		{
			return;
		}
		
		// Only the stone type of the first finished work is passed to the dialog.
		StoneType st = worksIsDone[0].stone_type;
		
		Managers.dlgManager().AddDlgNewStones(st);
	}
	private void onWorkAdded(int work_id)
	{
		// A new or sped-up work changes the earliest finish time, so the wait restarts with fresh
		// timing.
		startStonesCoroutine();
	}
	private void onWorkSpeedUp(int work_id)
	{
		startStonesCoroutine();
	}

	private bool canShowStonesDlg()
	{
		// Using the current scene as both previous and new means a timer-driven check only passes
		// in the main menu; for example, workshop gives false and main menu gives true.
		SceneLocationId cur_location = Managers.scnManager().view_location;

		return canShowStonesDlg(cur_location , cur_location);

	}
    /// <summary>
    ///  можем показать камни в том случае если пользователь приходит на Main Menu не из мастерской 
    ///  или выходит из боя, при этом Dialog Manager сейчас не показывает диалог
    /// </summary>
    private bool canShowStonesDlg(SceneLocationId prev_location , SceneLocationId new_location)
	{
		// Examples: battle to main menu gives true, workshop to main menu gives false, battle to
		// main map gives true through the previous-battle rule.
		if(!GlobalCache.p_viewer.tutorial_info.isTaskNoTask)
		{
			return false;
		}

		if(Managers.dlgManager().AnyDlgOpened)
		{
			return false;
		}

		// не можем показывать тут
		if(
		   new_location == SceneLocationId.LOC_WORKSHOP ||
		   new_location == SceneLocationId.LOC_BATTLE ||
		   new_location == SceneLocationId.LOC_ARENA_BASE
		   )
		{
			return false;
		}

		// можно показывать
		// Go to Main Menu not from Workshop
		if(new_location == SceneLocationId.LOC_MAINMENU && prev_location != SceneLocationId.LOC_WORKSHOP)
		{
			return true;
		}
		 // Were in batle and go to main menu
		if(prev_location == SceneLocationId.LOC_BATTLE)
		{
			return true;
		}

		return false;
	}

	// Awards ///////////////////////
	private void onTaskDone(AwardId award_id, byte new_award_level)
	{		
		// A finished task shows awards only if no dialog is open and the scene allows it.
		if(canShowAwardsDlg())
		{
			showDlgNewAwards();
		}
	}
	void showDlgLimitedOffer()
	{
		Managers.dlgManager().addDlgConfirmLimitedOffer(GlobalCache.p_viewer.offers.current_limited_offer_id);
	}

	void showDlgNewAwards()
	{
		// Nothing is shown during the tutorial.
		if(!GlobalCache.p_viewer.tutorial_info.isTaskNoTask)
		{			
			return;
		}

		new_awards.Clear();

		List<AwardInfoForOrder> all_done_tasks = GlobalCache.p_viewer.awards_info.allDoneTasks();

		Dbg.logFormat("UpdatedInfoManager.showDlgNewAwards()   all_done_tasks.Count {0}" , all_done_tasks.Count);

		// Takes the done tasks in list order, each at its smallest level that is done but not yet
		// received, stopping at three.
		foreach(AwardInfoForOrder info in all_done_tasks)
		{
			new_awards.Add(new AwardIdAndLevel(info.award_id, info.smallestDoneLevelButNotGot()));

			if(new_awards.Count >= 3)
			{
				break;
			}
		}
        if (new_awards.Count > 0)
        {
            Managers.dlgManager().addNewAwards(new_awards);
        }
	}
	// after close dialog , open new dialog
	private void showDlgNewAwards(DlgBase dlg_base)
	{
		if(!canShowAwardsDlg())
		{
			return;
		}

		// dialogs whtih content player 
		// after them can close exemplar and address newawards
		if(dlg_base is DlgChestPrize ||
		   dlg_base is DlgAlchemy ||
		   dlg_base is DlgNewAwards ||
		   dlg_base is DlgNewLevel ||
		   dlg_base is DlgBossPrize ||
		   dlg_base is DlgImproveUserItem)
		{
			showDlgNewAwards();
		}
	}
	private bool canShowAwardsDlg()
	{
		// Same scene list as the overload below, but it reads the current scene instead of a given
		// one.
		if(Managers.dlgManager().AnyDlgOpened)
		{
			return false;
		}

		// we haven't addres in other scene or we cant show anything and cant blocked it
		// for exmaple battle or workshop or arena
		if(Managers.scnManager().checkScene(SceneLocationId.LOC_BRIGADE) ||
		   Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMENU) ||
		   Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMAP) ||
		   Managers.scnManager().checkScene(SceneLocationId.LOC_MISSIONS) ||
		   Managers.scnManager().checkScene(SceneLocationId.LOC_WORKSHOP)
		   )
		{
			return true;
		}

		return false;
	}
	private bool canShowAwardsDlg(SceneLocationId new_location)
	{
		if(Managers.dlgManager().AnyDlgOpened)
		{
			return false;
		}

		if(new_location == SceneLocationId.LOC_BRIGADE ||
		   new_location == SceneLocationId.LOC_MAINMENU ||
		   new_location == SceneLocationId.LOC_MAINMAP ||
		   new_location == SceneLocationId.LOC_MISSIONS ||
		   new_location == SceneLocationId.LOC_WORKSHOP
			)
		{
			return true;
		}

		return false;
	}

	//Exit from Game ///////////////////////
	private void addExitButtonHandler()
	{
		if(exit_btn_handler_coroutine != null)
		{
			return;
		}

		exit_btn_handler_coroutine = StartCoroutine(exitBtnHandlerCoroutine());
	}
	IEnumerator exitBtnHandlerCoroutine()
	{
		DlgExitFromGame dlg_exit = null;

		// This anonymous handler clears the local dlg_exit when the exit dialog is closed by other
		// means, so the next Escape opens a new one.
		SkyViewEventManager.closeDlg += delegate(DlgBase dlg_base) { if(dlg_base is DlgExitFromGame) { dlg_exit = null; }; };

		while(true)
		{
			// Checks once per frame and ignores keys while loading is blocked or the tutorial is
			// running.
			yield return null;

			if(Managers.blockedGUI().isBlockedLoading)
			{
				continue;
			}

			if(!GlobalCache.p_viewer.tutorial_info.isTaskNoTask)
			{
				continue;
			}

			if(Input.GetKeyDown(KeyCode.Escape))
			{	
				// Escape with an error dialog open quits the app and ends the loop; otherwise it
				// toggles the exit dialog.
				if(Managers.dlgManager().isDlgOpen(typeof(DlgError)))
                {
                    Starter.applicationQuit(false); yield break;
                }
				else if(dlg_exit != null)
				{
					dlg_exit.closeDlg();
					dlg_exit = null;
				}
				else
				{
					dlg_exit = Managers.dlgManager().addDlgExitFromGame();
				}
			}
		}
	}
	private void checkFirstLaunchToday()
	{
		// Requires hasNeededLevel(12), a finished tutorial and a scene where awards dialogs may
		// show.
		if(!GlobalCache.p_viewer.hasNeededLevel(12))
		{
			return;
		}

		if(!GlobalCache.p_viewer.tutorial_info.isTaskNoTask)
		{
			return;
		}

		if(!canShowAwardsDlg())// we can show dialog ?
		{
			return;
		}

		// Once the stored next-day time has passed, the new boundary is saved before the dialog is
		// added, so it shows once per day.
		if(LocalSave.timeOfNextDay < MyTime.Now)
		{
			LocalSave.timeOfNextDay = MyTime.timeOfNextDay();

			Managers.dlgManager().addDlgDailyQuestInfo();
		}
	}

	void onCrusadePrize(NicePrize crusade_awards)
	{
		// A prize while the current crusade mission id is 20 counts as a happy event.
		if(GlobalCache.p_viewer.crusade.cur_crusade_mission_id == 20)
		{
			canRateGameAfterHappyEvent = true;
		}
	}
	private void onBossesPrizeRequest(byte bosses_won_count)
	{
		// Compared against the third entry of BOSSES_FIGHTS_COUNTS.
		if(bosses_won_count >= Bosses.BOSSES_FIGHTS_COUNTS[2])
		{
			canRateGameAfterHappyEvent = true;
		}
	}

	private void rateGameAfterDlgClose(DlgBase dlg_base)
	{
		// разрешаем оценивать приложение только после определённых окон
		// после оценки награды (new award)
		// после достижения нового уровня (new level)
		if(!(dlg_base is DlgAwardCommon) && !(dlg_base is DlgNewLevel) && !(dlg_base is DlgNewAwards))
		{
			return;
		}

		// The current scene must also be boss, crusade, missions or main menu.
		if(!Managers.scnManager().checkScene(SceneLocationId.LOC_BOSS) &&
			!Managers.scnManager().checkScene(SceneLocationId.LOC_CRUSADE) &&
			!Managers.scnManager().checkScene(SceneLocationId.LOC_MISSIONS) &&
			!Managers.scnManager().checkScene(SceneLocationId.LOC_MAINMENU))
		{
			return;
		}

		showDlgRateGame();
	}
	private void rateGameAfterViewScene(SceneLocationId prev_location, SceneLocationId new_location)
	{
		// Fires only on arrival at boss or main menu coming from battle or boss.
		if(new_location != SceneLocationId.LOC_BOSS && new_location != SceneLocationId.LOC_MAINMENU)
		{
			return;
		}
	
		if(prev_location != SceneLocationId.LOC_BATTLE && prev_location != SceneLocationId.LOC_BOSS)
		{
			return;
		}

		showDlgRateGame();
	}

	private void showDlgRateGame()
	{
		if(Managers.dlgManager().anyDlgShown)
		{
			return;
		}

		if(!canRateGameAfterHappyEvent)
		{
			return;
		}

		if(GlobalCache.p_viewer.market_identity.playMarketRated)
		{
			return;
		}

		// Zero means no stored rating time. A stored time ahead of now blocks the prompt;
		// otherwise the difference divided by 10 is read as seconds and must reach seven days.
		if(LocalSave.socialNetworkRatingTime != 0)
		{
			if(MyTime.curTime < LocalSave.socialNetworkRatingTime)
			{
				return;
			}
			else
			{
				TimeSpan timeFromLastRating = TimeSpan.FromSeconds((MyTime.curTime - LocalSave.socialNetworkRatingTime)/10);
				if(timeFromLastRating.TotalDays < 7)
				{
					return;
				}
			}
		}

		Managers.dlgManager().addDlgRateGame();
		// The flag is cleared only after the dialog is queued, so a blocked attempt keeps it for a
		// later chance.
		canRateGameAfterHappyEvent = false;
	}

	private void checkSocialNetworkType()
	{
		// If the market reports the game rated, this is stored locally; if only the local store
		// says so, it is reported through MainModel.
		if(GlobalCache.p_viewer.market_identity.playMarketRated)
		{
			LocalSave.socialNetworkRating = SocialNetworkType.SNT_GOOGLE_PLAY_GAMES;
		}
		else if(LocalSave.socialNetworkRating == SocialNetworkType.SNT_GOOGLE_PLAY_GAMES)
		{
			MainModel.setSocialNetworkRated(SocialNetworkType.SNT_GOOGLE_PLAY_GAMES);
		}
	}

	private void OnApplicationPause(bool pause_state)
	{
		Dbg.logFormat("UpdatedInfoManager.OnApplicationPause( pause_state {0} )" , pause_state);

		// On resume (pause_state false) while listeners are attached, fresh time info is
		// requested.
		if(!add_listners && !pause_state)
		{
			MainModel.timeInfoRequest();
		}
	}
}
