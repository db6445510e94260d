using System.Collections.Generic;
using UnityEngine;

// The brigade screen's panel: the scroll of the reserve heroes (the viewer's heroes out of the brigade and the
// heroes to buy) of the near or far row, the tabs between the rows, the button back to where the brigade was
// opened from, and the new hero's show.
public class BrigadePanelUI : MonoBehaviour
{
	private const float AVA_STEP = 110f;

	public tk2dUIScrollableArea scroll;
	public tk2dUIMask           mask;
	public GameObject           ava_prefab;
	public GameObject           content;
	public ButtonScript         btn_melee;
	public ButtonScript         btn_far;
	public ButtonScript         btn_fast_menu;
	public NewHeroUI            new_hero_ui;

	private List<Transform>     avas = new List<Transform>();
	private List<UnitHero>      scroll_units = new List<UnitHero>();
	private bool                is_melee_mode = true;
	private bool                was_awaked = false;

	private SceneLocationId     fast_menu_location = SceneLocationId.LOC_MISSIONS;
	private byte                boss_mission_id = 0;

	private BrigadePanelTutorial brigade_panel_tutorial = null;

	void Awake()
	{
		if (was_awaked)
			return;

		btn_melee.action_click += onBtnMelee;
		btn_far.action_click += onBtnFar;
		btn_fast_menu.action_click += onBtnFastMenu;

		ClientEventManagerBarracks.onUnitBought += onUnitBought;
		ClientEventManagerUnits.onViewerUnits += refillUnits;

		was_awaked = true;
	}

	void OnEnable()
	{
		Awake();
		refillUnits();
	}

	void OnDestroy()
	{
		ClientEventManagerBarracks.onUnitBought -= onUnitBought;
		ClientEventManagerUnits.onViewerUnits -= refillUnits;
	}

	public BrigadePanelTutorial tutorial()
	{
		if (brigade_panel_tutorial == null)
		{
			brigade_panel_tutorial = gameObject.AddComponent<BrigadePanelTutorial>();
		}
		return brigade_panel_tutorial;
	}

	public void onReconnectTutorial()
	{
		if (brigade_panel_tutorial != null)
		{
			brigade_panel_tutorial.onReconnect();
		}
	}

	#region where the brigade was opened from
	public void setFromMainCastle()
	{
		setFastMenu(SceneLocationId.LOC_MISSIONS);
	}

	public void setFromMission()
	{
		setFastMenu(SceneLocationId.LOC_MISSIONS);
	}

	public void setFromOfflineArena()
	{
		setFastMenu(SceneLocationId.LOC_ARENA_OFFLINE);
	}

	public void setFromBossBattle(byte mission_id)
	{
		boss_mission_id = mission_id;
		setFastMenu(SceneLocationId.LOC_BOSS);
	}

	private void setFastMenu(SceneLocationId location)
	{
		Dbg.logFormat("BrigadePanelUI.setFastMenu( {0} )", location);
		fast_menu_location = location;
	}

	public ButtonScript getBtnFastManu()
	{
		return btn_fast_menu;
	}

	void onBtnFastMenu()
	{
		Managers.scnManager().setViewScene(fast_menu_location, SceneLocationId.LOC_MAINMENU);
		if (fast_menu_location == SceneLocationId.LOC_BOSS && !Managers.dlgManager().anyDlgShown)
		{
			Managers.dlgManager().addDlgPrepareBossBattle(boss_mission_id);
		}
	}
	#endregion

	#region scroll of the reserve
	// the tab to the other row
	public ButtonScript getButtonFromScrollMode()
	{
		return is_melee_mode ? btn_far : btn_melee;
	}

	void onBtnMelee()
	{
		setScrollMode(true);
	}

	void onBtnFar()
	{
		setScrollMode(false);
	}

	private void setScrollMode(bool is_melee)
	{
		if (is_melee_mode == is_melee)
			return;

		is_melee_mode = is_melee;
		refillUnits();
		setScrollToBegin();
		UIEventManager.brigadeChangedTab();
	}

	public void refillUnitsMelee()
	{
		if (is_melee_mode)
			refillUnits();
	}

	public void refillUnitsFar()
	{
		if (!is_melee_mode)
			refillUnits();
	}

	// the viewer's heroes of the row out of the brigade, then the heroes of the row the viewer can buy
	private void refillUnits()
	{
		if (GlobalCache.p_viewer == null)
			return;

		scroll_units.Clear();
		scroll_units.AddRange(GlobalCache.p_viewer.allReservedUnits().FindAll(x => x.isMelee == is_melee_mode));
		foreach (BarrackItem bi in GlobalCache.allBarrackItemsAsList())
		{
			if (bi.canBeBoughtInBarrack && bi.isMelee == is_melee_mode && GlobalCache.p_viewer.findUnitByBarrackId(bi.barrack_item_id) == null)
			{
				scroll_units.Add(new UnitHero(bi));
			}
		}

		for (int i = 0; i < scroll_units.Count; i++)
		{
			if (i == avas.Count)
			{
				GameObject go = Instantiate(ava_prefab, scroll.contentContainer.transform, false);
				avas.Add(go.transform);
			}
			avas[i].localPosition = new Vector3(i * AVA_STEP, 0f, 0f);
			avas[i].gameObject.SetActive(true);
			avas[i].GetComponentInChildren<CharAvaUI>(true).init(scroll_units[i]);
		}
		for (int i = scroll_units.Count; i < avas.Count; i++)
		{
			avas[i].gameObject.SetActive(false);
		}

		scroll.ContentLength = scroll_units.Count * AVA_STEP;
	}

	public bool checkScrollHasUnit(BarrackItemId barrack_item_id)
	{
		return scroll_units.Exists(x => x.barrackItemId == barrack_item_id);
	}

	// the ava's index in the scroll; the scroll turns to the hero's row when the hero is in the other one
	public int getAvaIdxByBarrackItemId(BarrackItemId barrack_item_id)
	{
		if (!checkScrollHasUnit(barrack_item_id))
		{
			BarrackItem bi = GlobalCache.getBarrackItem(barrack_item_id);
			if (bi != null)
				setScrollMode(bi.isMelee);
		}
		return scroll_units.FindIndex(x => x.barrackItemId == barrack_item_id);
	}

	public Transform getAvaTransform(int ava_idx)
	{
		return avas[ava_idx];
	}

	public void setAllowScrolling(bool allow)
	{
		scroll.allowSwipeScrolling = allow;
	}

	public void setScrollToBegin()
	{
		scroll.Value = 0f;
	}
	#endregion

	#region new hero
	void onUnitBought(int unit_user_id)
	{
		UnitHero unit = GlobalCache.p_viewer.findUnit(unit_user_id);
		if (unit == null)
			return;

		if (unit.isMelee != is_melee_mode)
			setScrollMode(unit.isMelee);
		else
			refillUnits();

		int idx = scroll_units.FindIndex(x => x.unitId == unit_user_id);
		if (idx >= 0)
		{
			new_hero_ui.setNewHeroAva(avas[idx].GetComponentInChildren<CharAvaUI>(true));
		}
	}

	// while the new hero is shown, the panel and the brigade are hidden
	public void setBrigadeForNewHero()
	{
		content.SetActive(false);
		Managers.brigadeController().gameObject.SetActive(false);
	}

	public void revertBrigadeForDefault()
	{
		content.SetActive(true);
		Managers.brigadeController().gameObject.SetActive(true);
	}
	#endregion
}
