using System;
using UnityEngine;

// A hero to choose in the dialog of giving an item to another hero: the hero's ava, and its frame when chosen.
// A hero that cannot take the item says why instead.
public class UnitSelectUI : MonoBehaviour
{
	public event Action<UnitSelectUI> onSelect;

	private AvaContentBase  ava;
	private GameObject      go_selected;
	private tk2dUIItem      ui_item;
	private bool            was_awaked = false;

	private UnitHero        unit;
	private UserItem        user_item;
	private bool            can_change;

	public int unitId
	{
		get { return unit.unitId; }
	}

	void Awake()
	{
		if (was_awaked)
			return;

		ava = GetComponentInChildren<AvaContentBase>(true);
		go_selected = transform.Find("Selected").gameObject;
		ui_item = GetComponent<tk2dUIItem>();
		ui_item.OnClick += onClick;

		was_awaked = true;
	}

	public void setBarrackItemId(UnitHero unit, UserItem user_item, bool can_change)
	{
		Awake();

		this.unit = unit;
		this.user_item = user_item;
		this.can_change = can_change;

		ava.init(true, true);
		ava.updateStarsLevelAva(unit.barrackItemId, unit.getLevel, unit.colorLevel);
		ava.setAvaColor(can_change);
		unselect();
	}

	public void unselect()
	{
		go_selected.SetActive(false);
	}

	void onClick()
	{
		if (!can_change)
		{
			string why = unit.getLevel < user_item.si.req_level ? DialogsS.DLG_CHANGE_OWNER_TIP_NO_LEVEL : DialogsS.DLG_CHANGE_OWNER_TIP_HAS_MAGIC;
			Managers.tipManager().AddTooltipInfo(why, ui_item, 0f);
			return;
		}

		Managers.audioManager().playUI(SoundUIId.CLICK_HERO_01);
		go_selected.SetActive(true);
		if (onSelect != null)
			onSelect(this);
	}
}
