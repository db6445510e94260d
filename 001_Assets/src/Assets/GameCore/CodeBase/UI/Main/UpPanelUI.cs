/*
 * Drives the top panel: nickname, VIP level, level indicator, and tweened gold and crystal
 * counters, plus buttons that open the person, shop and alchemy dialogs. Awake subscribes to
 * client events. onFullViewerInfo must arrive first because it sets person, which later handlers
 * read. An update made while the panel object is inactive only raises a need_* flag, and OnEnable
 * replays the pending money, level, new-level and new-hero work.
 */
using UnityEngine;
using System.Collections;

public class UpPanelUI : MonoBehaviour{
	/// <summary>
	/// Handles of the running money tweens, kept so refreshMoney can stop them before starting new
	/// ones.
	/// </summary>
	Coroutine money_gold_corutine;
	Coroutine money_crystal_corutine;
	Coroutine refresh_money_corutine;
	
	LevelInfoUI info_level;
	VipLevelUI vip_level;

	public tk2dTextMesh txt_nick_name;
	public tk2dTextMesh txt_money_crystal;
	public tk2dTextMesh txt_money_gold;

	public ButtonScript btn_add_person;
	public ButtonScript btn_add_crystal;
	public ButtonScript btn_add_gold;

	/// <summary>
	/// A money tween starts at once and lasts 0.25 s; the same span later clears
	/// need_refresh_money.
	/// </summary>
	const float MONEY_TIME_DELAY = 0f;
	const float MONEY_TIME_ADD = 0.25f;

	GameObject go_spr_crystal;
	GameObject go_spr_gold;
	
	/// <summary>
	/// Level, gold bonus and crystal bonus from the last onNewLevel, held until showDlgNewLevel
	/// uses them.
	/// </summary>
	LevelBase new_level;
	/// <summary>
	/// The level shown before the latest change; it is the starting value for the level tween and
	/// for the new-level dialog.
	/// </summary>
	short last_level;

	short level_gold;
	short level_crystal;
	
	bool need_show_new_level;
	bool need_refresh_money;
	bool need_refresh_level;
	
	HumanPerson person;
	bool need_show_new_hero;
	int show_unit_user_id = -1;
	

	void Awake() {
		info_level = GetComponentInChildren<LevelInfoUI>();
		vip_level = GetComponentInChildren<VipLevelUI>();
		
		btn_add_person.action_click += addPerson;
		btn_add_crystal.action_click += addMoneyCrystal;
		btn_add_gold.action_click += addMoneyGold;

		go_spr_crystal = transform.Find("Resources/ContentCrystal/iconCrystal").gameObject;
		go_spr_gold = transform.Find("Resources/ContentGold/iconGold").gameObject;

		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
		
		addListeners();
	}

	public void addListeners() {
		ClientEventManagerMain.onFullViewerInfo += onFullViewerInfo;
		ClientEventManagerMain.onViewerMoney += onMoney;
		ClientEventManagerMain.onNewLevel += onNewLevel;
		ClientEventManagerMain.onViewerLevel += onViewerLevel;
		ClientEventManagerMain.onNameChanged += onNameChanged;
		ClientEventManagerUnits.onUnitAsPresent += onUnitAsPresent;
		ClientEventManagerMain.onVip += onVip;
	}
	
	void OnEnable() {
		// The money flag is not cleared here; the refreshMoney reached through onMoney clears it
		// after MONEY_TIME_ADD.
		if (need_refresh_money) {
			onMoney(person.money);
		}
		
		if (need_refresh_level) {
			// Cleared before the call because refreshLevel on an active object does not reset it.
			// The refresh reads person's current level, not the values that were deferred.
			need_refresh_level = false; 
			onViewerLevel();
		}

		forceShowDlgNewLevel();
		if (need_show_new_hero) {
			StartCoroutine(TweenUI.waitAndDo(0f, needShowDlgNewHero ));
		}
	}

	/// <summary>
	/// Shows a pending new-level dialog unless TT_MISSION_5_FINISHED is the current tutorial task.
	/// In that case the flag stays set, so a later call can still show the dialog.
	/// </summary>
	public void forceShowDlgNewLevel() {
    	if (need_show_new_level && !Managers.tutorialManager().nowThisTutorialTask(TutorialTask.TT_MISSION_5_FINISHED)) {
			showDlgNewLevel();
    	}
	}
	public bool needShowNewLevel { get { return need_show_new_level; } }

	/// <summary>
	/// Drops all pending work; the stored level and hero data stay in their fields but are never
	/// shown.
	/// </summary>
	public void skipAllRefreshes() {
		need_refresh_money = false;
    	need_refresh_level = false;
		need_show_new_level = false;
		need_show_new_hero = false;
	}
	
	void onFullViewerInfo(HumanPerson p) {
		initUpPanel(p);
	}
	
	void onMoney(MoneyInfo money) {
    	// On an inactive object, only the flag is set and no sound plays.
    	if (gameObject.activeSelf) {
			refreshMoney(money.gold_money, money.crystal_money);
	    	Managers.audioManager().playUI(SoundUIId.UI_Coin_03);
		} else {
    		need_refresh_money = true; 
		}
	}

	void onNewLevel(LevelBase level, short gold_bonus, short crystal_bonus) {
		new_level = level;
		level_gold = gold_bonus;
		level_crystal = crystal_bonus;

    	if (gameObject.activeSelf) {
			showDlgNewLevel();
	    	Managers.audioManager().playUI(SoundUIId.UI_Coin_03);
    	} else {
    		need_show_new_level = true; 
    	}
	}
	
	void onViewerLevel() {
		refreshLevel(person.level.level, person.level.sublevel);
	}
	void onNameChanged() {
		refreshName();
	}
	void onUnitAsPresent(int unit_user_id) {
		show_unit_user_id = unit_user_id;

    	if (gameObject.activeSelf) {
    		showDlgNewHero();
    	} else {
    		need_show_new_hero = true;
    	}
	}
	void onVip() {
		showVipLevel();
	}

	void showVipLevel() {
		vip_level.drawLevel(person.vip_info.vip_level);
	}
	
	
	void initUpPanel(HumanPerson p) {
		Dbg.logFormat("UpPanelUI.initUpPanel( uid {0} )", p.uid.uid);
		person = p;
		showVipLevel();
		refreshName();
		last_level = p.level.level;
		refreshLevel(p.level.level, p.level.sublevel);
		refreshMoney(p.money.gold_money, p.money.crystal_money);
	}
	
	void refreshName() {
		if (txt_nick_name) {
			txt_nick_name.text = MainModel.getPersonName(person);
		}
	}
	/// <summary>
	/// Example: level 5 after last_level 4 tweens from 4 to 5. On an inactive object, the arguments
	/// are dropped and OnEnable redoes the refresh from person.
	/// </summary>
	void refreshLevel(short level, int sublevel) {
		Dbg.logFormat("UpPanelUI.refreshLevel( level {0}, sublevel {1} )", level, sublevel);
    	if (gameObject.activeSelf) {
			info_level.setLevelTween(level, last_level);
		} else {
    		need_refresh_level = true; 
		}
	}
	void refreshMoney(int gold_money, int crystal_money) {
    	if (!gameObject.activeSelf) {
    		need_refresh_money = true;
    		return;
    	}
		Dbg.logFormat("UpPanelUI.refreshMoney( gold_money {0}, crystal_money {1} )", gold_money, crystal_money);

    	this.myStopCoroutine(ref money_gold_corutine);
		this.myStopCoroutine(ref money_crystal_corutine);
    	this.myStopCoroutine(ref refresh_money_corutine);

		// Each tween starts from the number currently displayed, and text that does not parse
		// yields 0. Example: shown text "150" and gold_money 200 tween from 150 to 200 over 0.25
		// s.
		int now_gold = 0;
		int.TryParse( txt_money_gold.text, out now_gold );

		int now_crystal = 0;
		int.TryParse( txt_money_crystal.text, out now_crystal );

		money_gold_corutine = StartCoroutine(TweenUI.tweenNumber( txt_money_gold, now_gold, gold_money, MONEY_TIME_ADD, MONEY_TIME_DELAY)); 
		money_crystal_corutine = StartCoroutine(TweenUI.tweenNumber( txt_money_crystal, now_crystal, crystal_money, MONEY_TIME_ADD, MONEY_TIME_DELAY )); 
       	
       	refresh_money_corutine = StartCoroutine(TweenUI.waitAndDo( MONEY_TIME_ADD, () => {
			need_refresh_money = false;
		}));
	}
	void addPerson() {
		if (Managers.mainCameraManager().isBlockedTap) {
			return;
		}
		Managers.dlgManager().addDlgViewAnotherPerson(GlobalCache.p_viewer);
	}

	void addMoneyCrystal() {
		if (Managers.mainCameraManager().isBlockedTap) {
			return;
		}
		Managers.dlgManager().AddDlgBuyOffersBasic();	
	}

	void addMoneyGold() {
		if (Managers.mainCameraManager().isBlockedTap) {
			return;
		}
		Managers.dlgManager().AddDlgAlchemy();
	}

	/// <summary>
	/// Order matters: the level tween and the dialog both see the old last_level, and last_level
	/// moves to the new level only at the end. Example: last_level 4 and new level 5 tween from 4
	/// to 5, the dialog gets 4, and then last_level becomes 5.
	/// </summary>
	void showDlgNewLevel() {
		need_show_new_level = false;
    	refreshLevel(new_level.level, new_level.sublevel);    	
    	Managers.dlgManager().AddDlgNewLevel(new_level, last_level, level_gold, level_crystal);
    	MoneyInfo mi = GlobalCache.p_viewer.money;
    	refreshMoney(mi.gold_money, mi.crystal_money);
	    last_level = new_level.level;
	}

	/// <summary>
	/// While loading blocks the GUI, the dialog waits for loadingComplete. showDlgNewHero removes
	/// that subscription first, so it runs only once.
	/// </summary>
	void needShowDlgNewHero() {	
		
		if (Managers.blockedGUI().isBlockedLoading) {
    		UIEventManager.loadingComplete += showDlgNewHero;
    	} else {
			showDlgNewHero();
    	}
	}

	void showDlgNewHero() {
		UIEventManager.loadingComplete -= showDlgNewHero;

		need_show_new_hero = false;
		UnitHero hero = GlobalCache.p_viewer.findUnit(show_unit_user_id);	
		Managers.dlgManager().AddDlgNewHero(hero.barrackItemId);
		show_unit_user_id = -1;
	}

	/// <summary>
	/// Non-null while a pulse of that icon runs, so repeated calls are ignored until
	/// moneyToNoramlSize clears it. The enumerator itself is kept so StopCoroutine can stop that
	/// exact run.
	/// </summary>
	IEnumerator money_gold_tune_corutine;
	IEnumerator money_crystal_tune_corutine;
	const float MONEY_SCALE_NORMAL = 1f;
	const float MONEY_SCALE_BIG = 1.3f;
	const float MONEY_TIME_TO_NEW = 0.08f;
	const float MONEY_TIME_TO_BACK = 0.025f;
	
	public void tuneCrystal() {
		if (money_crystal_tune_corutine != null) {
			return;
		}

		// A coroutine cannot start on an inactive object, so only the coin sound plays.
		if (!gameObject.activeSelf) {
	    	Managers.audioManager().playUI(SoundUIId.UI_Coin_03);
			return;
		}

		money_crystal_tune_corutine = TweenUI.scaleOriginalToNewAndBack(go_spr_crystal, MONEY_SCALE_NORMAL, MONEY_SCALE_BIG, 
			MONEY_TIME_TO_NEW, MONEY_TIME_TO_BACK, 0f, 0f, moneyToNoramlSize);
		StartCoroutine( money_crystal_tune_corutine );
	}
	
	public void tuneGold() {
		if (money_gold_tune_corutine != null) {
			return;
		}

		if (!gameObject.activeSelf) {
	    	Managers.audioManager().playUI(SoundUIId.UI_Coin_03);
			return;
		}

		money_gold_tune_corutine = TweenUI.scaleOriginalToNewAndBack(go_spr_gold, MONEY_SCALE_NORMAL, MONEY_SCALE_BIG, 
			MONEY_TIME_TO_NEW, MONEY_TIME_TO_BACK, 0f, 0f, moneyToNoramlSize);
		StartCoroutine( money_gold_tune_corutine );
	}

	/// <summary>
	/// Callback of either pulse. It resets both icons and stops both runs, so one pulse ending also
	/// cuts the other short.
	/// </summary>
	void moneyToNoramlSize() {
		go_spr_crystal.transform.localScale = new Vector3( 1, 1, 1 );
		go_spr_gold.transform.localScale = new Vector3( 1, 1, 1 );
		if (money_crystal_tune_corutine != null) {
			StopCoroutine(money_crystal_tune_corutine);
			money_crystal_tune_corutine = null;
		}
		if (money_gold_tune_corutine != null) {
			StopCoroutine(money_gold_tune_corutine);
			money_gold_tune_corutine = null;
		}
	}

	public Vector3 getLevelPos() {
		return info_level.transform.position;
	}
	public Vector3 getCrystalPos() {
		return go_spr_crystal.transform.position;
	}
	public Vector3 getGoldPos() {
		return go_spr_gold.transform.position;
	}
	public Vector3 getFastMenuBtnPos() {
		return fastMenuBtn.transform.position;
	}
	public GameObject crystalGo() { return go_spr_crystal; }
	public GameObject goldGo() { return go_spr_gold; }

	/// <summary>
	/// Disabling can stop a pulse before its callback runs. This resets the icon scales and clears
	/// the handles so later pulses are not blocked.
	/// </summary>
	void OnDisable() {
		moneyToNoramlSize();
	}

	void onChangeLanguage () {
		btn_add_person.setDesc(true, DialogsS.TOOLTIP_GO_TO_PERSON_INFO);
		btn_add_crystal.setDesc(true, DialogsS.DLG_BUY_CRYSTAL_TITLE); 
		btn_add_gold.setDesc(true, BaseS.ALCHEMY);
	}

	FastMenuBtnScr fast_menu_btn;
	public FastMenuBtnScr fastMenuBtn { 
		get {
			if  (fast_menu_btn == null) {
				// Searches inactive children too and caches the first match.
				fast_menu_btn = GetComponentInChildren<FastMenuBtnScr>(true);
			}
			return fast_menu_btn; 
		}
	}

	UpPanelTutorial up_panel_tutorial;
	public UpPanelTutorial tutorial() {
		if (up_panel_tutorial == null) {
			up_panel_tutorial = gameObject.AddComponent<UpPanelTutorial>();
		}
		return up_panel_tutorial;
	}

	public void removeTutorial() {
		if (up_panel_tutorial == null) {return;}

		// The component is disabled before Destroy, which only takes effect later in the frame.
		// The field is nulled so tutorial() adds a fresh component next time.
		up_panel_tutorial.enabled = false;
		Destroy(up_panel_tutorial);
		up_panel_tutorial = null;		
	}
}
