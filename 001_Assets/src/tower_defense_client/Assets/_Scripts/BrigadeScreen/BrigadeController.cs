using System;
using System.Collections.Generic;
using UnityEngine;

// The brigade scene: the places of the brigade (near row N1..N3, far row F1..F2) and of the reserve, each with
// its HeroBrigade, filled with the viewer's heroes by their places; the highlights of the places while a hero
// is dragged.
public class BrigadeController : MonoBehaviour
{
	private static UnitPos[] MELEE_POSITIONS = { UnitPos.POS_N1, UnitPos.POS_N2, UnitPos.POS_N3 };
	private static UnitPos[] FAR_POSITIONS   = { UnitPos.POS_F1, UnitPos.POS_F2 };

	public GameObject directional_light;
	public GameObject char_ava_prefab;

	private Dictionary<UnitPos, HeroBrigade> hero_brigades = null;

	// the HeroBrigade of each place: those of the scene, and the place objects named after the places
	private Dictionary<UnitPos, HeroBrigade> heroBrigades
	{
		get
		{
			if (hero_brigades == null)
			{
				hero_brigades = new Dictionary<UnitPos, HeroBrigade>();
				foreach (HeroBrigade hb in GetComponentsInChildren<HeroBrigade>(true))
				{
					hero_brigades[hb.pos_in_brigade] = hb;
				}
				addMissing(MELEE_POSITIONS);
				addMissing(FAR_POSITIONS);
				addMissing(new UnitPos[] { UnitPos.POS_RESERVE });
			}
			return hero_brigades;
		}
	}

	private void addMissing(UnitPos[] positions)
	{
		foreach (UnitPos pos in positions)
		{
			if (hero_brigades.ContainsKey(pos))
				continue;

			Transform inner_obj = transform.Find(pos + "/InnerObj");
			if (inner_obj == null)
			{
				Dbg.logErr("BrigadeController: no place {0}", pos);
				continue;
			}
			HeroBrigade hb = inner_obj.GetComponent<HeroBrigade>();
			hb.pos_in_brigade = pos;
			hero_brigades[pos] = hb;
		}
	}

	void OnEnable()
	{
		fillBrigade();
	}

	// the viewer's brigade heroes on their places
	private void fillBrigade()
	{
		if (GlobalCache.p_viewer == null)
			return;

		foreach (KeyValuePair<UnitPos, HeroBrigade> pair in heroBrigades)
		{
			if (pair.Key == UnitPos.POS_RESERVE)
				continue;
			pair.Value.init(GlobalCache.p_viewer.findUnitByPosition(pair.Key));
		}
	}

	public HeroBrigade getInstanceHeroFromBrigade(UnitPos unit_pos)
	{
		HeroBrigade hb = null;
		heroBrigades.TryGetValue(unit_pos, out hb);
		return hb;
	}

	public HeroBrigade getHeroBrigadeZapas()
	{
		return getInstanceHeroFromBrigade(UnitPos.POS_RESERVE);
	}

	public bool hasUnitHeroInPos(UnitPos unit_pos, BarrackItemId barrack_item_id)
	{
		HeroBrigade hb = getInstanceHeroFromBrigade(unit_pos);
		return hb != null && hb.hasUnitHero(barrack_item_id);
	}

	// a hero taken from the reserve scroll: the reserve place gets it and the hero is dragged from there
	public void initHeroFromZapas(UnitHero unit)
	{
		HeroBrigade zapas = getHeroBrigadeZapas();
		zapas.init(unit);
		zapas.setWasDown();
	}

	// the ava that follows the finger while a brigade hero is dragged
	public GameObject createCharAvaFromHeroBrigade()
	{
		return Instantiate(char_ava_prefab);
	}

	// HeroBrigade swapped its place with another: the places know their new HeroBrigade
	public void swapHeroBrigades(UnitPos pos_0, UnitPos pos_1)
	{
		HeroBrigade hb_0 = getInstanceHeroFromBrigade(pos_0);
		HeroBrigade hb_1 = getInstanceHeroFromBrigade(pos_1);
		heroBrigades[pos_0] = hb_1;
		heroBrigades[pos_1] = hb_0;
	}

	public void highLightPos(UnitPos unit_pos, bool enable)
	{
		getInstanceHeroFromBrigade(unit_pos).rapidHighLight(enable);
	}

	public void highLightNearBrigadeUnits(bool enable)
	{
		forEachHeroBrigade(MELEE_POSITIONS, hb => hb.highLight(enable));
	}

	public void highLightFarBrigadeUnits(bool enable)
	{
		forEachHeroBrigade(FAR_POSITIONS, hb => hb.highLight(enable));
	}

	public void crossLightMeleeUnits(bool enable)
	{
		forEachHeroBrigade(MELEE_POSITIONS, hb => hb.crossLight(enable));
	}

	public void crossLightFarUnits(bool enable)
	{
		forEachHeroBrigade(FAR_POSITIONS, hb => hb.crossLight(enable));
	}

	public void crossLightAllBrigadeUnits(bool enable)
	{
		crossLightMeleeUnits(enable);
		crossLightFarUnits(enable);
	}

	public void enableTriggerCollidersMelee(bool enable)
	{
		forEachHeroBrigade(MELEE_POSITIONS, hb => hb.enableTriggerCollider(enable));
	}

	public void enableTriggerCollidersFar(bool enable)
	{
		forEachHeroBrigade(FAR_POSITIONS, hb => hb.enableTriggerCollider(enable));
	}

	public void pausePlatformIconsMelee(bool pause)
	{
		forEachHeroBrigade(MELEE_POSITIONS, hb => hb.pausePlatformIcons(pause));
	}

	public void pausePlatformIconsFar(bool pause)
	{
		forEachHeroBrigade(FAR_POSITIONS, hb => hb.pausePlatformIcons(pause));
	}

	public void setActiveSignIconAllBrigadeUnits(bool enable, bool is_melee)
	{
		forEachHeroBrigade(is_melee ? MELEE_POSITIONS : FAR_POSITIONS, hb => hb.setActiveSignIcon(enable));
	}

	public void setBlockDragClickAll(bool blocked_drag, bool blocked_click)
	{
		foreach (HeroBrigade hb in heroBrigades.Values)
			hb.setBlockDragClick(blocked_drag, blocked_click);
	}

	private void forEachHeroBrigade(UnitPos[] positions, Action<HeroBrigade> action)
	{
		foreach (UnitPos pos in positions)
		{
			HeroBrigade hb = getInstanceHeroFromBrigade(pos);
			if (hb != null)
				action(hb);
		}
	}
}
