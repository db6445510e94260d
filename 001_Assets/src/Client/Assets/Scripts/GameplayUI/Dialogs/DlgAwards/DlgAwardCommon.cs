/*
 * Shows one award dialog for many award sources, in one of three layouts: a scrolling grid of
 * award tiles, a single award tile next to a hero avatar, or a rank panel. Each init overload sets
 * a mode through setAward, then fills the title and subtitle, then draws. Some overloads also
 * store claim data (award_id, award_level, map_id, for_stars, crusade_awards) that only getAwards
 * reads when the dialog closes. On close, the dialog claims the award for its mode and runs the
 * caller's callback once. It may then hand a shop-item award to a hero-award dialog and stop
 * there. Otherwise it plays the resource tweens and despawns the tiles after the longest tween
 * ends.
 */
using AssemblyCSharp;
using UnityEngine;
using System.Collections.Generic;

public class DlgAwardCommon : DlgBase
{
	/// <summary>
	/// The mode decides which claim getAwards makes on close and whether showAwardToHero may open a
	/// hero-award dialog. Each init sets it; closeDlg resets it to BASE once the close gets past
	/// the hero-award check.
	/// </summary>
	enum DlgAwardType : byte
	{
		BASE,
		AWARD_TO_HERO,
		AWARD_TASK,
		TASK_MISSION,
		PASSED_MAP,
		PASSED_MISSION,
		CRUSADE_MAP,
		INVICTUS_ARMOR,
		RANK_FOR_RATE
	};
	DlgAwardType dlg_award_type;

	GameObject ui_particles;
    tk2dSlicedSprite ss_frame;
    tk2dUIScrollableArea scroll;
	GridLayout gl_award;

	Transform award_hero;
	Transform award_hero_root;
	HeroAvaLiteUI hero_ava_ui;
    AwardBaseUI award_base_hero;

    /// <summary>
    /// Holds the list most recently passed to drawAwards(list). It refers to the caller's list
    /// rather than a copy, so the Clear in closeDlg acts on that same list object.
    /// </summary>
    List<TaskAwardBase> task_awards = new List<TaskAwardBase>();
	/// <summary>
	/// Grid tiles from the last drawAwards(list) call, kept so tweenAwards can animate each of them
	/// on close.
	/// </summary>
	List<AwardBaseUI> award_base_list = new List<AwardBaseUI>();

	GameObject go_content_award;
	GameObject go_content_rank;

	RankForRateUI rank_ui;
	tk2dTextMesh tm_rank_desc;

	/// <summary>
	/// The callback from the list overload of init. closeDlg runs it once and then sets it to null.
	/// </summary>
	System.Action do_during_close;

	/// <summary>
	/// These claim parameters are stored only by the overloads whose mode needs them in getAwards;
	/// other modes leave older values in place.
	/// </summary>
	AwardId award_id;
	byte award_level;
	byte map_id;
	byte for_stars;
	NicePrize crusade_awards;

	/// <summary>
	/// Frame widths: X_0 is used for grid mode and X_1 for the single hero-award mode (see
	/// setAwardsMode).
	/// </summary>
	const int FRAME_SIZE_X_0 = 700;
	const int FRAME_SIZE_X_1 = 375;

	/// <summary>
	/// Children are found by fixed paths. If a path is missing, Find returns null and the chained
	/// call throws. OK is wired to closeDlg before base.Awake runs.
	/// </summary>
	protected override void Awake()
	{
		go_content_award = transform.Find("ContentDlg/ContentAward").gameObject;
		go_content_rank = transform.Find ("ContentDlg/ContentRank").gameObject;

        ss_frame = go_content_award.transform.GetComponent<tk2dSlicedSprite>();
        scroll = go_content_award.transform.Find("ScrollRect").GetComponent<tk2dUIScrollableArea>();
		gl_award = scroll.contentContainer.GetComponent<GridLayout>();

        award_hero = go_content_award.transform.Find("AwardToHero");
        award_hero_root = award_hero.Find("AwardRoot");
        hero_ava_ui = award_hero.Find("HeroAvaLite").GetComponent<HeroAvaLiteUI>();

		rank_ui = go_content_rank.transform.Find ("RankForRateBigUI").GetComponent<RankForRateUI>();
		tm_rank_desc = go_content_rank.transform.Find ("tmRankDesc").GetComponent<tk2dTextMesh>();

		btn_ok.action_click += closeDlg;

		base.Awake();
	}

	//(только для большинства awards)
	public void init(List<TaskAwardBase> awards, string descr, System.Action callback)
	{
		Dbg.logFormat("DlgAwardCommon.init( awards_count {0}, descr {1} )", awards.Count, descr);

		// The callback runs from closeDlg, after this dialog's own claim step.
		do_during_close = callback;
		setAward(DlgAwardType.BASE);
		setTitle(BaseS.CONGRATULATION);
		setDescs(descr);
		drawAwards(awards);
	}

	//(только для shop_item awards)
	public void init(TaskAwardShopItem task_award)
	{
		Dbg.logFormat("DlgAwardCommon.init( ShopItemId {0}, items_cnt {1}, BarrackItemId {2} )", task_award.shop_item_id, task_award.items_cnt, task_award.goal_barrack_item_id);

		setAward(DlgAwardType.AWARD_TO_HERO);
		setTitle(ShopRuneInfoStrings.getShopItemInfo(task_award.shop_item_id).name);
		// The subtitle names the hero that owns the item, and drawAwards shows that hero's avatar
		// beside the single tile.
		setDescs(task_award.goal_barrack_item_id);
		drawAwards(task_award, task_award.goal_barrack_item_id);
	}


	//-------------------
	//4. награды

	public void init(AwardId award_id, byte award_level, TaskAwardShopItem task_award)
	{
		Dbg.logFormat("DlgAwardCommon.init( AwardId {0}, award_level {1}, ShopItemId {2}, items_cnt {3}, BarrackItemId {4} )",
		award_id, award_level, task_award.shop_item_id, task_award.items_cnt, task_award.goal_barrack_item_id);

		// Same single-tile hero layout as the shop-item overload, but the subtitle comes from the
		// task name for award_id and award_level.
		setAward(DlgAwardType.AWARD_TO_HERO);
		setTitle(ShopRuneInfoStrings.getShopItemInfo(task_award.shop_item_id).name);
		setDescs(award_id, award_level);
		drawAwards(task_award, task_award.goal_barrack_item_id);
	}

	public void init(AwardId award_id, byte award_level, AwardStaticInfo asi)
	{
		Dbg.logFormat("DlgAwardCommon.init( AwardId {0}, award_level {1}, awards_count {2} )", 
		award_id, award_level, asi.awards.Count);
		// Saved so that getAwards can claim through AwardsModel when the dialog closes.
		this.award_id = award_id;
		this.award_level = award_level;

		setAward(DlgAwardType.AWARD_TASK);
		setTitle(BaseS.CONGRATULATION);
		setDescs(award_id, award_level);
		drawAwards(asi.awards);
	}

	//! окно награды за IDLE и TIME MISSIONS
	public void init(TaskMissionDoneInfo m_state)
	{
		Dbg.logFormat("DlgAwardCommon.init( MissionId {0}, awards_count {1} )",
		m_state.getMissionId(), m_state.taskAwards.Count);

		setAward(DlgAwardType.TASK_MISSION);
		setTitle(BaseS.CONGRATULATION);
		setDescs(m_state.getMissionId());
		drawAwards(m_state.taskAwards);
	}

	//! награда за пройденую карту
	public void init(byte map_id, byte for_stars)
	{
		Dbg.logFormat("DlgAwardCommon.init( map_id {0}, for_stars {1} )", map_id, for_stars);
		// Saved for the MissionModel map claim on close. The awards shown depend on the same
		// map_id and for_stars.
		this.map_id = map_id;
		this.for_stars = for_stars;

		setAward(DlgAwardType.PASSED_MAP);
		setTitle(BaseS.CONGRATULATION);
		setDescs(map_id, MissionModel.passedPercentsMap(map_id));
		drawAwards(MissionModel.getMapPassedAwards(map_id, for_stars));
	}

	//! награда за пройденую миссию
	public void init(MissionId mission_idx, byte for_stars, int crystal_count)
	{
		Dbg.logFormat("DlgAwardCommon.init( MissionId {0}, for_stars {1}, crystal_count {2} )",
		mission_idx, for_stars, crystal_count);

		// Builds a one-element list holding only the crystal award. PASSED_MISSION has no case in
		// getAwards, so closing makes no claim.
		List<TaskAwardBase> awards = new List<TaskAwardBase>();
		awards.Add(AwardBaseUIFactory.getTaskAwardCrystal(crystal_count));

		setAward(DlgAwardType.PASSED_MISSION);
		setTitle(BaseS.CONGRATULATION);
		setDescs(mission_idx, for_stars);
		drawAwards(awards);
	}

	//! награда за пройденную карту крусейд
	public void init(NicePrize crusade_awards, byte last_crusade_mission_id)
	{
		Dbg.logFormat("DlgAwardCommon.init( awards_count {0}, last_crusade_mission_id {1} )",
		crusade_awards.task_awards.Count, last_crusade_mission_id);

		// Kept so that getAwards can pass the same prize object to CrusadeModel on close.
		this.crusade_awards = crusade_awards;

		setAward(DlgAwardType.CRUSADE_MAP);
		setTitle(BaseS.CONGRATULATION);
		setDescs(last_crusade_mission_id);
		drawAwards(crusade_awards.task_awards);
	}

	//! получен кусок инвикты
	public void init(InvictusArmorParts invictus_armor) 
	{
		Dbg.logFormat("DlgAwardCommon.init( InvictusArmorParts {0} )", invictus_armor);

		setAward(DlgAwardType.INVICTUS_ARMOR);
		setTitle(ShopRuneInfoStrings.nameInvictusArmorById(InvictusArmorModel.invictusArmorId(invictus_armor)));
		setDescs(InvictusArmorModel.lastPart(), GlobalCache.p_viewer.invictus_armor.maxPartCount);
		// The armor part appears as a single tile next to the HERO_WAR_MASTER avatar. Closing in
		// this mode calls AddDlgVictory instead of claiming an award.
		drawAwards(AwardBaseUIFactory.getTaskAwardInvictusArmorPart(invictus_armor),
			BarrackItemId.HERO_WAR_MASTER);
	}

	public void init(RateRank rate_rank, RankForRate old_rank, sbyte old_rank_lvl)
	{
		Dbg.logFormat("DlgAwardCommon.init( rank {0}, rank_lvl {1} )", rate_rank.rank, rate_rank.rank_lvl);

		// Rank mode draws the rank panel and spawns no award tiles.
		setAward(DlgAwardType.RANK_FOR_RATE);
		setTitle(DialogsS.DLG_AWARD_COMMON_DESC_RANK_FOR_RATE);
		setDescs(rate_rank, old_rank, old_rank_lvl);

		drawRateRank(rate_rank);
	}

	//private методы
	//Dlg

	void setAward(DlgAwardType dlg_award_type)
	{
		this.dlg_award_type = dlg_award_type;
	}

	/// <summary>
	/// Each setDescs overload writes txt_subtitle from a localized format, passing the tinted
	/// arguments with their gradients.
	/// </summary>
	void setDescs(MissionId mission_idx)
	{
		tk2dTextMeshExpands.textWith2Colors(txt_subtitle, DialogsS.DLG_AWARD_COMMON_DESC, 
			TextGradient.LIME, MissionNames.getMissionName(mission_idx, false));
	}

	void setDescs(BarrackItemId owner_id)
	{
		tk2dTextMeshExpands.textWith2Colors(txt_subtitle, DialogsS.DLG_AWARD_COMMON_DESC_AWARD_TO_HERO,
            TextGradient.LIME, HeroStrings.getHeroInfo(owner_id).name);
	}

	void setDescs(byte map_id, int percents_map)
	{
		tk2dTextMeshExpands.textWith3Colors(txt_subtitle, DialogsS.DLG_AWARD_COMMON_DESC_PASSED_MAP,
			TextGradient.LIME, MissionNames.getMapName(map_id), TextGradient.WAX, percents_map);
	}

	void setDescs(MissionId mission_idx, byte for_stars)
	{
		tk2dTextMeshExpands.textWith3Colors(txt_subtitle, DialogsS.DLG_AWARD_COMMON_DESC_PASSED_MISSION,
			TextGradient.LIME, MissionNames.getMissionName(mission_idx, false), TextGradient.WAX, for_stars);
	}

	void setDescs(byte last_crusade_mission_id)
	{
		tk2dTextMeshExpands.textWith3Colors(txt_subtitle, DialogsS.DLG_AWARD_COMMON_DESC_CRUSADE_MAP,
			TextGradient.LIME, last_crusade_mission_id, TextGradient.WAX, (byte)10);
	}

	void setDescs(AwardId award_id, byte award_level)
	{
		tk2dTextMeshExpands.textWith2Colors(txt_subtitle, DialogsS.DLG_AWARD_COMMON_DESC, 
			TextGradient.LIME, TaskAwardsStrings.getTaskName(award_id, award_level));
	}

	void setDescs(InvictusArmorParts last_part, byte max_part_count)
	{
		tk2dTextMeshExpands.textWith3Colors(txt_subtitle, DialogsS.DLG_AWARD_COMMON_DESC_INVICTUS_PART, 
			TextGradient.LIME, (byte)last_part, TextGradient.WAX, max_part_count);
	}

	void setDescs(RateRank rate_rank, RankForRate old_rank, sbyte old_rank_lvl)
	{
		// The change status is passed untinted as {0}; the rank name fills {1} in lime.
		string rank_name = RankForRateUI.getRankNameLvl(rate_rank);
		string rank_change_status = RankForRateUI.getRankChangeStatus(rate_rank, old_rank, old_rank_lvl);
		tk2dTextMeshExpands.textWith2Colors(txt_subtitle, "{0} {1}", 
			rank_change_status, TextGradient.LIME, rank_name);
	}


	void setDescs(string desc)
	{
		txt_subtitle.text = desc;
	}

	/// <summary>
	/// Spawns one tile under award_hero_root and keeps it in award_base_hero so that closeDlg can
	/// despawn it. The grid is left untouched.
	/// </summary>
	void drawAwards(TaskAwardBase award, BarrackItemId owner_id)
	{
		setAwardsMode(true);
        award_base_hero = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, award_hero_root).GetComponent<AwardBaseUI>();
		award_base_hero.initAward(award, 0);
		hero_ava_ui.initAva(owner_id);
	}

	void drawAwards(List<TaskAwardBase> task_awards)
	{
		setAwardsMode(false);
		// Only the list is reset here; earlier grid tiles are not despawned.
		// despawnItems(gl_award) removes them in closeDlg's finish step.
		award_base_list.Clear();
		this.task_awards = task_awards;

        foreach (TaskAwardBase award in task_awards)
        {
            Transform award_trans = spawnItem(ItemsUIIds.AWARD_BASE_ITEM, gl_award.transform).transform;
            AwardBaseUI award_ui = award_trans.GetComponent<AwardBaseUI>();
            award_ui.initAward(award, 0);
            award_base_list.Add(award_ui);
        }

		// Lays the grid out again and updates the scroll content length after all tiles exist.
		gl_award.updatePosAndContentLength(scroll, true);
	}

	void drawRateRank(RateRank rate_rank)
	{
		go_content_award.SetActive(false);
		go_content_rank.SetActive(true);
		rank_ui.initBig(rate_rank);
		tm_rank_desc.text = RankForRateUI.getRankDesc(rate_rank.rank);
		btn_ok.setName(BaseS.OK);
	}

	/// <summary>
	/// For example, true gives a 375-wide frame with the hero panel shown and the scroll hidden,
	/// while false gives 700 wide with the scroll shown. Both cases hide the rank panel.
	/// </summary>
	void setAwardsMode(bool award_to_hero)
	{
		go_content_award.SetActive(true);
		go_content_rank.SetActive(false);
		ss_frame.dimensions =
			new Vector2(award_to_hero ? FRAME_SIZE_X_1 : FRAME_SIZE_X_0, ss_frame.dimensions.y);
		scroll.gameObject.SetActive(!award_to_hero);
		award_hero.gameObject.SetActive(award_to_hero);
		btn_ok.setName(DialogsS.DLG_AWARD_COMMON_BTN_OK);
	}




	//DlgBase
    public override void closeDlg()
    {
        // The claim happens first, even on the path that later returns early.
        getAwards();

        if (do_during_close != null)
        {
            do_during_close();
            // Set to null so that a repeated close does not run the callback again.
            do_during_close = null;
        }
        if (award_base_hero != null)
        {
            despawnItem(award_base_hero.gameObject);
            award_base_hero = null;
        }
        // The hero-award hand-off is skipped while a reconnect is in progress.
        if (!NetworkErrorProcessor.isNowReconnect)
        {
            // When a shop-item award is handed off, this returns without base.closeDlg, leaving
            // task_awards and the mode unchanged.
            if (showAwardToHero())
                return;
        }
        task_awards.Clear();
        setAward(DlgAwardType.BASE);

        // частицы
		float wait_time = tweenAwards();

		// Despawns the grid tiles and then closes the dialog through the base class.
		System.Action finish = delegate 
		{
            despawnItems(gl_award);

            base.closeDlg();
		};
		
		// While the object is active, finish waits for the longest tween in a coroutine. If the
		// object is inactive and no tween runs, finish is called directly.
		if(wait_time > 0 || gameObject.activeSelf)
        {
			StartCoroutine(TweenUI.waitAndDo( wait_time, finish));
		}
		else
		{
			finish();
		}
    }

	//возвращает время анимации
	float tweenAwards()
	{
		float max_wait = 0f;
		for (int i = 0; i < award_base_list.Count; i++) 
		{
			if (!award_base_list[i].gameObject.activeInHierarchy)
				continue;

			float wait = award_base_list[i].tweenResources(0, 0.4f);
			if(wait > max_wait)
				max_wait = wait;
        }
		return max_wait;
	}

	void getAwards()
	{
		// BASE, AWARD_TO_HERO, TASK_MISSION, PASSED_MISSION and RANK_FOR_RATE have no case here,
		// so they claim nothing.
		switch (dlg_award_type) 
		{
            case DlgAwardType.AWARD_TASK: AwardsModel.getAward(award_id, award_level); break;
            case DlgAwardType.PASSED_MAP: MissionModel.getAwardMapPassed(map_id, for_stars); break;
            case DlgAwardType.CRUSADE_MAP: CrusadeModel.getAwardCrusade(crusade_awards); break;
            case DlgAwardType.INVICTUS_ARMOR: Managers.battleController().AddDlgVictory(); break;
		}
	}

    bool showAwardToHero()
    {
        // A dialog already in AWARD_TO_HERO mode never chains another hero-award dialog.
        if (dlg_award_type == DlgAwardType.AWARD_TO_HERO)
            return false;

        foreach (TaskAwardBase award in task_awards)
        {
            // Only the first shop-item award in the list triggers a hand-off on each close.
            if (award.task_award_type == TaskAwardType.TAT_SHOPITEM)
            {
                initParticles();
                Managers.dlgManager().addDlgAwardToHero(award as TaskAwardShopItem);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks up the particle object once. Toggling it off and then on restarts the effect each time
    /// it is called.
    /// </summary>
    void initParticles()
    {
        if (ui_particles == null)
        {
            ui_particles = transform.Find("UIParticles").gameObject;
        }

        ui_particles.SetActive(false);
        ui_particles.SetActive(true);
    }
}
