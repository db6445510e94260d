/*
 * Shows a rune tooltip with its name, rank, description and stats, plus avatars of heroes linked
 * to that rune. It follows the touch and closes when the touch ends. init fills the text and
 * stats, then setHeroAva picks the heroes. Owned heroes are shown if there are any; otherwise the
 * full list is shown. The frame grows by 55 for each extra row of seven avatars. Avatar views are
 * kept in avas and reused across calls, and new ones are spawned only when more are needed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TooltipRuneInfo : TooltipBase
{
	public GameObject hero_ava_lite_prefab;

	private tk2dSlicedSprite spr_main;

	private InsideAnchor ia_frame;

	private tk2dTextMesh tm_name;

	private tk2dTextMesh tm_rank;

	private tk2dTextMesh tm_no_stat;

	private tk2dTextMesh tm_title;

	private tk2dTextMesh tm_descr;

	private RuneItemUI rune_ui;

	private StatItemContent stats_cont;

	private tk2dTextMesh tm_h_title;

	private GridLayout gl_content;

	private List<HeroAvaLiteUI> avas = new List<HeroAvaLiteUI>();

	private Vector2 half_size = Vector2.zero;

	private const int X_AVA_COUNT = 7;

	private const int SIZE_AVA = 55;

	private const int SIZE_Y_BASE = 400;

	/// <summary>
	/// Item position used for anything that is not a rune. pos_rune below it is used for runes.
	/// </summary>
	private Vector3 pos_key = new Vector3(0f, -140f, 0f);

	private Vector3 pos_rune = new Vector3(-130f, -160f, 0f);

	private void Awake()
	{
		spr_main = base.transform.Find("ContentTip").GetComponent<tk2dSlicedSprite>();
		Transform transform = spr_main.transform.Find("Container");
		ia_frame = transform.GetComponent<InsideAnchor>();
		tm_name = transform.transform.Find("Title03/Name").GetComponent<tk2dTextMesh>();
		tm_rank = transform.transform.Find("Title03/Rank").GetComponent<tk2dTextMesh>();
		tm_no_stat = transform.transform.Find("Title03/NoStats").GetComponent<tk2dTextMesh>();
		tm_title = transform.transform.Find("ContentDescr/TitleDescr").GetComponent<tk2dTextMesh>();
		tm_descr = transform.transform.Find("ContentDescr/Descr").GetComponent<tk2dTextMesh>();
		rune_ui = transform.transform.Find("RuneItem").GetComponent<RuneItemUI>();
		stats_cont = transform.transform.Find("ContentStats").GetComponent<StatItemContent>();
		tm_h_title = transform.transform.Find("HeroTitle/TextTitle").GetComponent<tk2dTextMesh>();
		gl_content = transform.transform.Find("ContentHeroAva").GetComponent<GridLayout>();
		// Initial half size from the prefab. setHeroAva later changes only y.
		half_size = spr_main.dimensions / 2f;
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;
		onChangeLanguage();
	}

	public void init(RuneItem rune_item)
	{
		rune_ui.initRuneItem(rune_item, false);
		stats_cont.initStats(StatsController.getStatsExpanded(rune_item.stats), 0f);
		RuneInfoStrings runeItemInfo = ShopRuneInfoStrings.getRuneItemInfo(rune_item.rune_item_id);
		tm_name.scaledOneLineText(runeItemInfo.name);
		tm_rank.text = runeItemInfo.rank;
		tm_descr.text = runeItemInfo.descr;
		// The "no stats" label is shown only for rune parts.
		tm_no_stat.gameObject.SetActive(RuneModel.isPart(rune_item.rune_item_id));
		setRuneItemPos(!RuneModel.isRune(rune_item.rune_item_id));
		setHeroAva(rune_item);
	}

	private void setRuneItemPos(bool is_key)
	{
		rune_ui.transform.localPosition = ((!is_key) ? pos_rune : pos_key);
	}

	/// <summary>
	/// All avatars are hidden first. Height is 400 plus 55 per extra row of 7: 10 heroes give
	/// (10-1)/7=1 and a height of 455. An empty list gives -1/7, which C# truncates to 0, so the
	/// height stays 400.
	/// </summary>
	private void setHeroAva(RuneItem rune_item)
	{
		setAvasActive(false);
		List<BarrackItemId> list = RunesForHeroesInfo.getBarrackItemIdsForRunes(rune_item.rune_item_id);
		List<BarrackItemId> list2 = new List<BarrackItemId>();
		foreach (BarrackItemId item in list)
		{
			if (GlobalCache.p_viewer.findUnitByBarrackId(item) != null)
			{
				list2.Add(item);
			}
		}
		bool flag = list2.Count != 0;
		if (flag)
		{
			list = list2;
		}
		// The hero title is hidden when no hero is linked. Its text says whether the list is the
		// owned heroes or all of them.
		tm_h_title.gameObject.SetActive(list.Count != 0);
		tm_h_title.text = (flag ? DialogsS.TOOLTIP_RUNE_HERO_TITLE_1 : DialogsS.TOOLTIP_RUNE_HERO_TITLE_0);
		int num = 400;
		int num2 = (list.Count - 1) / 7;
		num += num2 * 55;
		spr_main.dimensions = new Vector2(spr_main.dimensions.x, num);
		// Keeps Update's touch clamping in step with the new height. The frame anchors are
		// refreshed at once.
		half_size.y = (float)num * 0.5f;
		ia_frame.forceUpdateAnchors();
		for (int i = 0; i < list.Count; i++)
		{
			if (avas.Count > i)
			{
				avas[i].gameObject.SetActive(true);
				avas[i].initAva(list[i]);
			}
			else
			{
				spawnAva().initAva(list[i]);
			}
		}
		gl_content.updatePos();
	}

	/// <summary>
	/// Spawned under the grid at 0.4 scale on the dialog sorting layer and added to the pool for
	/// later reuse.
	/// </summary>
	private HeroAvaLiteUI spawnAva()
	{
		GameObject gameObject = Object.Instantiate(hero_ava_lite_prefab, gl_content.transform);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		LayersManager.changeSortingLayer(gameObject, "DLGLayer5");
		HeroAvaLiteUI component = gameObject.GetComponent<HeroAvaLiteUI>();
		avas.Add(component);
		return component;
	}

	private void setAvasActive(bool is_active)
	{
		foreach (HeroAvaLiteUI ava in avas)
		{
			ava.gameObject.SetActive(is_active);
		}
	}

	/// <summary>
	/// The tooltip follows the held touch and closes through the tip manager on release.
	/// </summary>
	private void Update()
	{
		if (MyInput.isDown())
		{
			setPosition(MyInput.getPosition(), half_size, spr_main.transform);
		}
		else
		{
			Managers.tipManager().closeTip();
		}
	}

	/// <summary>
	/// The touch state is reset before the base close.
	/// </summary>
	public override void closeTip()
	{
		MyInput.resetTouch();
		base.closeTip();
	}

	private void onChangeLanguage()
	{
		tm_title.text = DialogsS.TOOLTIP_RUNE_DESCR;
		tm_no_stat.text = DialogsS.TOOLTIP_RUNE_NO_STATS;
	}
}
