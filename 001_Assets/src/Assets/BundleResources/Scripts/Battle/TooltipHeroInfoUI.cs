/*
 * Shows a hero info tooltip in one of two layouts. The battle layout is filled from a BattleUnit
 * with stats, skills and items, and is anchored to the upper left or upper right depending on the
 * unit's team. The compact 358x370 layout is used for mission units and owned heroes, and it
 * follows the finger. Awake caches child views by fixed hierarchy paths, and every fill method
 * starts with reShow so that a pending hide is cancelled. The is_battle flag changes how Update
 * reacts to touch and how closing works: closeTip fades the battle layout out over 0.5s, while
 * dialog and tip events hide it at once through closeForcibly. A tutorial task can make one label
 * pulse with a red gradient until the battle tip closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TooltipHeroInfoUI : TooltipBase
{
	
	private tk2dSlicedSprite main_content_ss;

	private MyAnchor my_anchor;

	private AvaContentBase ava_content;

	private tk2dTextMesh hero_name_tm;

	private tk2dTextMesh cc_type;

	private CharacterClassNameUI ccnui;

	private tk2dTextMesh attack_type;

	private tk2dTextMesh attack_type_value;

	private tk2dTextMesh attack_zone;

	private tk2dTextMesh attack_zone_value;

	private tk2dTextMesh attack_tagets;

	private tk2dTextMesh attack_tagets_value;

	private tk2dTextMesh immunities;

	private tk2dTextMesh immunities_value;

	private GameObject go_content_chest;

	private GameObject skills_content;

	private GameObject stats_content;

	private tk2dTextMesh no_items_tm;

	private tk2dTextMesh no_skills_tm;

	private tk2dSlicedSprite stats_fon_ss;

	private StatItemContent stat_item_content;

	private Transform content_tra;

	/// <summary>
	/// Half of the compact content size, which Update passes to setPosition while the finger moves.
	/// It is set only in setContentSize, so it keeps the last compact value while the battle layout
	/// is shown.
	/// </summary>
	private Vector2 half_size = Vector2.zero;

	private ShopItemBattleUI[] si_battle_uis;

	private SkillItemBattleUI[] skill_item_uis;

	private InsideAnchor[] inside_anchors;

	private TweenUIColorGroup twcgui;

	/// <summary>
	/// Delayed hide started by closeTip in battle mode. reShow and closeForcibly stop it so that a
	/// late callback can't deactivate a tooltip that was reopened in the meantime.
	/// </summary>
	private Coroutine hide_corotine;

	/// <summary>
	/// True from setBattleUnit until the fade callback or closeForcibly clears it. It decides
	/// whether Update moves the tip with the touch and whether closing goes through closeBattleTip.
	/// </summary>
	private bool is_battle;

	private Coroutine glow_stat_coroutine;

	/// <summary>
	/// Label that is currently pulsing, kept so that stopGlowStat can reset its gradient to NONE.
	/// </summary>
	private tk2dTextMesh glow_text_mesh;

	/// <summary>
	/// Every Find path must exist in the prefab, because GetComponent on a null Find result throws.
	/// onChangeLanguage runs once here so the static labels are filled before the first show.
	/// </summary>
	private void Awake()
	{
		twcgui = GetComponent<TweenUIColorGroup>();
		main_content_ss = base.transform.Find("Content").GetComponent<tk2dSlicedSprite>();
		content_tra = main_content_ss.transform;
		my_anchor = main_content_ss.GetComponent<MyAnchor>();
		Transform transform = base.transform.Find("Content/Content");
		ava_content = transform.GetComponentInChildren<AvaContentBase>();
		hero_name_tm = transform.Find("Title03/TextTitle").GetComponent<tk2dTextMesh>();
		ccnui = transform.GetComponentInChildren<CharacterClassNameUI>();
		cc_type = transform.Find("ContentInfo/CharacterClassType").GetComponent<tk2dTextMesh>();
		attack_type = transform.Find("ContentInfo/AttackType").GetComponent<tk2dTextMesh>();
		attack_type_value = transform.Find("ContentInfo/AttackTypeValue").GetComponent<tk2dTextMesh>();
		attack_zone = transform.Find("ContentInfo/AttackZone").GetComponent<tk2dTextMesh>();
		attack_zone_value = transform.Find("ContentInfo/AttackZoneValue").GetComponent<tk2dTextMesh>();
		attack_tagets = transform.Find("ContentInfo/AttackTargets").GetComponent<tk2dTextMesh>();
		attack_tagets_value = transform.Find("ContentInfo/AttackTargetsValue").GetComponent<tk2dTextMesh>();
		immunities = transform.Find("ContentInfo/Immunities").GetComponent<tk2dTextMesh>();
		immunities_value = transform.Find("ContentInfo/ImmunitiesValue").GetComponent<tk2dTextMesh>();
		go_content_chest = transform.Find("ContentChest").gameObject;
		skills_content = transform.Find("ContentSkills").gameObject;
		stats_content = transform.Find("ContentStats").gameObject;
		no_items_tm = go_content_chest.transform.Find("TextMeshEmpty").GetComponent<tk2dTextMesh>();
		no_skills_tm = skills_content.transform.Find("TextMeshEmpty").GetComponent<tk2dTextMesh>();
		stats_fon_ss = stats_content.transform.Find("StatsFonAdd").GetComponent<tk2dSlicedSprite>();
		// Collected from the whole tooltip so that both layouts can re-run them after they change
		// the content sprite's size or anchor.
		inside_anchors = GetComponentsInChildren<InsideAnchor>();
		si_battle_uis = go_content_chest.GetComponentsInChildren<ShopItemBattleUI>();
		skill_item_uis = skills_content.GetComponentsInChildren<SkillItemBattleUI>();
		stat_item_content = stats_content.GetComponentInChildren<StatItemContent>();
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
	}

	/// <summary>
	/// base.closeTip runs for both layouts. In battle mode the panel hooks are released first, and
	/// then the object is set active before StartCoroutine, because Unity can't start a coroutine
	/// on an inactive GameObject. It fades to alpha 0 over 0.5s, and only the delayed callback
	/// deactivates the object and clears is_battle.
	/// </summary>
	public override void closeTip()
	{
		base.closeTip();
		MyInput.resetTouch();
		if (is_battle)
		{
			closeBattleTip();
			base.closeTip();
			base.gameObject.SetActive(true);
			twcgui.setGroupAlpha(0f, 0.5f, 0f);
			hide_corotine = StartCoroutine(TweenUI.waitAndDo(0.5f, delegate
			{
				base.gameObject.SetActive(false);
				is_battle = false;
			}));
		}
	}

	/// <summary>
	/// Shared by the fade close and the forced close. It stops any tutorial glow, detaches from the
	/// battle panel, turns off camera blur and reselects the last hero platform.
	/// </summary>
	private void closeBattleTip()
	{
		stopGlowStat();
		Managers.battlePanel().tooltipHeroInfo = null;
		Managers.mainCameraManager().setActiveBlur(false);
		HeroesBattlePlatform.setPlatformSelectLast();
	}

	/// <summary>
	/// Content height grows by 35 for every stat row beyond 14: 17 rows give 610x605, while 10 rows
	/// stay at 610x500.
	/// </summary>
	public void setBattleUnit(BattleUnit battle_unit, Auras auras)
	{
		reShow();
		is_battle = true;
		List<StatsExpanded> battleUnitStats = StatsController.getBattleUnitStats(battle_unit, auras);
		int num = stat_item_content.initStatsHeroTooltip(battleUnitStats, 0f);
		int num2 = num - 14;
		int num3 = ((num2 > 0) ? (num2 * 35) : 0);
		main_content_ss.dimensions = new Vector2(610f, 500f + (float)num3);
		stats_content.SetActive(true);
		skills_content.SetActive(true);
		setBattlePos(BattleModel.isInViewerTeam(battle_unit.teamIdx));
		ava_content.init(true, true);
		ava_content.updateStarsLevelAva(battle_unit.barrackItemId, battle_unit.level, battle_unit.color_level);
		hero_name_tm.text = HeroStrings.getHeroInfo(battle_unit.barrackItemId).name;
		BarrackItem barrackItem = GlobalCache.getBarrackItem(battle_unit.barrackItemId);
		// If the barrack item is missing, the fallback shows normal damage, melee, a single
		// target, no immunities and class NONE.
		if (barrackItem != null)
		{
			setBaseParams(barrackItem);
		}
		else
		{
			setBaseParams(AttackType.NormalDamage, true, false, new List<AttackType>(), CharacterClassId.NONE);
		}
		setChest(battle_unit);
		setSkills(battle_unit);
		// The stats background gets 35 per row after the first six. For example, 17 rows give a
		// height of 385.
		float stats_height = (float)(num - 6) * 35f;
		stats_fon_ss.dimensions = new Vector2(stats_fon_ss.dimensions.x, stats_height);
		// Blur is turned on only when the saved setting is exactly 1. closeBattleTip turns it off
		// again.
		if (LocalSave.blur_battle_camera == 1)
		{
			Managers.mainCameraManager().setActiveBlur(true);
		}
		checkTutorial();
	}

	/// <summary>
	/// Viewer-team units sit at the upper left with x offset +175, and enemies are mirrored at the
	/// upper right with -175. The avatar is rotated to match. The anchors are forced to update so
	/// that the layout follows the new anchor right away.
	/// </summary>
	private void setBattlePos(bool is_viewer)
	{
		my_anchor.enabled = true;
		if (is_viewer)
		{
			ava_content.rotateFromTeamIdx(TeamIdx.TEAM_IDX_FIRST);
			my_anchor.anchor = AnchorType.UpperLeft;
			main_content_ss.anchor = tk2dBaseSprite.Anchor.UpperLeft;
			my_anchor.x_offset = 175f;
			my_anchor.y_offset = 0f;
		}
		else
		{
			ava_content.rotateFromTeamIdx(TeamIdx.TEAM_IDX_SECOND);
			my_anchor.anchor = AnchorType.UpperRight;
			main_content_ss.anchor = tk2dBaseSprite.Anchor.UpperRight;
			my_anchor.x_offset = -175f;
			my_anchor.y_offset = 0f;
		}
		my_anchor.forceUpdateAnchors();
		Array.ForEach(inside_anchors, delegate(InsideAnchor x)
		{
			x.forceUpdateAnchors();
		});
	}

	/// <summary>
	/// Equipped items come first, then active magic items, one per slot. With 3 items, 1 magic item
	/// and 6 slots, slots 0 to 3 are filled and slots 4 and 5 are hidden. Items beyond the slot
	/// count are not shown.
	/// </summary>
	private void setChest(BattleUnit battle_unit)
	{
		List<UserItemForBattle> list = new List<UserItemForBattle>();
		list.AddRange(battle_unit.items_holder.getItems());
		list.AddRange(battle_unit.items_holder.getActiveMagicItems());
		int count = list.Count;
		for (int i = 0; i < si_battle_uis.Length; i++)
		{
			ShopItemBattleUI shopItemBattleUI = si_battle_uis[i];
			if (i >= count)
			{
				shopItemBattleUI.gameObject.SetActive(false);
				continue;
			}
			shopItemBattleUI.init(list[i], battle_unit);
		}
		no_items_tm.gameObject.SetActive(count == 0);
	}

	/// <summary>
	/// Cancels a pending hide from an earlier closeTip and resets the colour group. It must run
	/// before any refill.
	/// </summary>
	private void reShow()
	{
		this.myStopCoroutine(ref hide_corotine);
		twcgui.setGroupAlpha(-1f, 0f, 0f);
	}

	/// <summary>
	/// Events are received only while the tooltip is active, and OnDisable removes them.
	/// </summary>
	private void OnEnable()
	{
		UIEventManager.tipOpened += tipOpened;
		SkyViewEventManager.closeDlg += closeDlg;
		SkyViewEventManager.onAddDlg += onAddDlg;
	}

	private void OnDisable()
	{
		UIEventManager.tipOpened -= tipOpened;
		SkyViewEventManager.closeDlg -= closeDlg;
		SkyViewEventManager.onAddDlg -= onAddDlg;
	}

	private void onAddDlg()
	{
		closeForcibly();
	}

	/// <summary>
	/// Closes only when the tip manager reports that this hero tooltip is not the one being opened.
	/// </summary>
	private void tipOpened()
	{
		if (!Managers.tipManager().isTooltipHeroInfoOpened)
		{
			closeForcibly();
		}
	}

	private void closeDlg(DlgBase dlg_base)
	{
		closeForcibly();
	}

	/// <summary>
	/// Hides at once without the fade. It does nothing in the compact layout, where Update closes
	/// the tip on release.
	/// </summary>
	private void closeForcibly()
	{
		if (is_battle)
		{
			closeBattleTip();
			base.gameObject.SetActive(false);
			this.myStopCoroutine(ref hide_corotine);
			is_battle = false;
		}
	}

	/// <summary>
	/// Mission units have no item data here, so every slot is hidden and the "no items" text is
	/// shown.
	/// </summary>
	public void setMissionUnit(MissionUnit mission_unit)
	{
		setContentSize();
		ava_content.updateStarsLevelAva(mission_unit.barrack_item_id, mission_unit.level, mission_unit.color_level);
		hero_name_tm.text = HeroStrings.getHeroInfo(mission_unit.barrack_item_id).name;
		BarrackItem barrackItem = GlobalCache.getBarrackItem(mission_unit.barrack_item_id);
		if (barrackItem != null)
		{
			setBaseParams(barrackItem);
		}
		else
		{
			setBaseParams(AttackType.NormalDamage, true, false, new List<AttackType>(), CharacterClassId.NONE);
		}
		no_items_tm.gameObject.SetActive(true);
		Array.ForEach(si_battle_uis, delegate(ShopItemBattleUI x)
		{
			x.gameObject.SetActive(false);
		});
	}

	public void setUnitHero(UnitHero unit_hero)
	{
		setContentSize();
		ava_content.updateStarsLevelAva(unit_hero.barrackItemId, unit_hero.getLevel, unit_hero.colorLevel);
		hero_name_tm.text = HeroStrings.getHeroInfo(unit_hero.barrackItemId).name;
		setBaseParams(unit_hero.barrackItem);
		setChest(unit_hero.items_holder.getInventoryItems());
	}

	/// <summary>
	/// Compact layout. half_size becomes 179x185, and MyAnchor is disabled so that the position
	/// comes only from setPosition in Update.
	/// </summary>
	private void setContentSize()
	{
		reShow();
		main_content_ss.dimensions = new Vector2(358f, 370f);
		stats_content.SetActive(false);
		skills_content.SetActive(false);
		half_size = main_content_ss.dimensions * 0.5f;
		my_anchor.enabled = false;
		main_content_ss.anchor = tk2dBaseSprite.Anchor.MiddleCenter;
		Array.ForEach(inside_anchors, delegate(InsideAnchor x)
		{
			x.forceUpdateAnchors();
		});
		ava_content.init(true, true);
	}

	/// <summary>
	/// While the touch is held, the compact tip follows it and the battle tip stays anchored. On
	/// release the compact tip closes. The battle tip closes only at one touch or fewer, so it
	/// stays open while another finger is still down.
	/// </summary>
	private void Update()
	{
		if (MyInput.isDown())
		{
			if (!is_battle)
			{
				setPosition(MyInput.getPosition(), half_size, content_tra);
			}
		}
		else if (!is_battle || Input.touchCount <= 1)
		{
			Managers.tipManager().closeTip();
		}
	}

	private void setChest(List<UserItem> user_items)
	{
		int count = user_items.Count;
		for (int i = 0; i < si_battle_uis.Length; i++)
		{
			ShopItemBattleUI shopItemBattleUI = si_battle_uis[i];
			if (i >= count)
			{
				shopItemBattleUI.gameObject.SetActive(false);
			}
			else
			{
				shopItemBattleUI.init(user_items[i]);
			}
		}
		no_items_tm.gameObject.SetActive(count == 0);
	}

	/// <summary>
	/// Slots are filled in this order: active skills, then passive skills, then aura skills. Unused
	/// slots are hidden, and the empty label shows only when there are no skills.
	/// </summary>
	private void setSkills(BattleUnit battle_unit)
	{
		List<BattleSkillBase> list = new List<BattleSkillBase>();
		list.AddRange(battle_unit.skills.activeSkills);
		list.AddRange(battle_unit.skills.passiveSkills);
		list.AddRange(battle_unit.skills.auraSkills);
		int count = list.Count;
		for (int i = 0; i < skill_item_uis.Length; i++)
		{
			SkillItemBattleUI skillItemBattleUI = skill_item_uis[i];
			if (i >= count)
			{
				skillItemBattleUI.gameObject.SetActive(false);
			}
			else
			{
				skillItemBattleUI.initSkillItem(list[i], battle_unit, true);
			}
		}
		no_skills_tm.gameObject.SetActive(count == 0);
	}

	private void setBaseParams(BarrackItem bi)
	{
		setBaseParams(bi.attackType, bi.isMelee, bi.isMultiple, bi.unitImmunities, bi.character_class_id);
	}

	/// <summary>
	/// A melee unit shows the "near" zone text and any other unit shows "all". A multiple-target
	/// unit shows "all enemies" and any other unit shows "one enemy".
	/// </summary>
	private void setBaseParams(AttackType attack_type, bool is_meele, bool is_multiple, List<AttackType> unit_immunities, CharacterClassId ccid)
	{
		ccnui.setCharacterClass(ccid);
		attack_type_value.scaledOneLineText(string.Format(HeroStrings.getHeroAttackType(attack_type)));
		attack_zone_value.scaledOneLineText(string.Format(is_meele ? CharEditS.UNIT_KILL_NEAR : CharEditS.UNIT_KILL_ALL));
		attack_tagets_value.scaledOneLineText(string.Format(is_multiple ? CharEditS.UNIT_ENEMY_TARGET_ALL : CharEditS.UNIT_ENEMY_TARGET_ONE));
		immunities_value.scaledOneLineText(EffectController.getAllImmunities(unit_immunities));
	}

	private void onChangeLanguage()
	{
		cc_type.scaledOneLineText(CharEditS.CHARACTER_CLASS_LABEL);
		attack_type.scaledOneLineText(CharEditS.ATTACK_TYPE_LABEL);
		attack_zone.scaledOneLineText(CharEditS.UNIT_KILL_ZONE);
		attack_tagets.scaledOneLineText(CharEditS.UNIT_ENEMY_TARGET_LABEL);
		immunities.scaledOneLineText(CharEditS.IMMUNITIES_LABEL);
		no_items_tm.text = DialogsS.TOOLTIP_HERO_NO_ITEMS;
		no_skills_tm.text = DialogsS.TOOLTIP_HERO_NO_SKILLS;
	}

	/// <summary>
	/// Only the first matching help task applies: task 0 pulses the immunities value and task 1
	/// pulses the SPEED stat title.
	/// </summary>
	private void checkTutorial()
	{
		if (Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_0))
		{
			glowStatImmunities();
		}
		else if (Managers.helpManager().isHelpTask(HelpManager.HelpTask.HELP_TASK_BATTLE_SHOW_AVA_1))
		{
			glowStat(StatsType.SPEED);
		}
	}

	private void glowStatImmunities()
	{
		glowStat(immunities_value, TextGradient.RED);
	}

	/// <summary>
	/// The stat type's numeric value is cast to a byte and used as the row index in the stat
	/// content.
	/// </summary>
	private void glowStat(StatsType stats_type)
	{
		glowStat(stat_item_content.getStatItemByIdx((byte)stats_type).tkTitle, TextGradient.RED);
	}

	/// <summary>
	/// Acts only after a glow has been started. It stops the pulse and sets the label's gradient
	/// back to NONE.
	/// </summary>
	private void stopGlowStat()
	{
		if (!(glow_text_mesh == null))
		{
			this.myStopCoroutine(ref glow_stat_coroutine);
			glow_text_mesh.textureGradient = (int)TextGradient.NONE;
		}
	}

	/// <summary>
	/// Stops the previous pulse coroutine first, so that only one pulse coroutine runs at a time.
	/// </summary>
	private void glowStat(tk2dTextMesh text_mesh, TextGradient tg_glow)
	{
		glow_text_mesh = text_mesh;
		this.myStopCoroutine(ref glow_stat_coroutine);
		glow_stat_coroutine = StartCoroutine(TweenUI.tweenGradientText(glow_text_mesh, tg_glow));
	}
}
