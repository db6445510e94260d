/*
 * Shows one hero's soul panel. Every soul avatar is set to the hero's barrackItemId, and each stat
 * button is interactive only when UnitsModel allows raising that stat by a soul. The soul count is
 * printed below. Awake, which setUnitHero also runs lazily, finds the children and subscribes to
 * stat-up and language events.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulsPartUI : MonoBehaviour
{
	List<SoulAvaUI>                          soul_avas = new List<SoulAvaUI>();
	List<ParamsUperBySoulUI>                 uper_by_soul_list = new List<ParamsUperBySoulUI>();

	ButtonScript                             btn_find_souls;
	tk2dTextMesh                             txt_find_soul;
	tk2dTextMesh                             txt_souls;

	UnitHero                                 unit;

	bool                                     was_awaked = false;

	void Awake()
	{
        if (was_awaked)
	        return;

		GetComponentsInChildren<SoulAvaUI>(soul_avas);
		GetComponentsInChildren<ParamsUperBySoulUI>(uper_by_soul_list);

		btn_find_souls = transform.Find("SoulContent/FindContent/ButtonFindSoul").GetComponentInChildren<ButtonScript>();
		txt_find_soul = transform.Find("SoulContent/FindContent/FindSoulLabel").GetComponentInChildren<tk2dTextMesh>();
		txt_souls = transform.Find("SoulContent/UpperContent/HeroSoul/SoulCount").GetComponentInChildren<tk2dTextMesh>();

		btn_find_souls.action_click += onFindSoulClick;
		UIEventManager.heroInfoUpStatBySoul += heroInfoUpStatBySoul;
		SkyViewEventManager.onChangeLanguage += onChangeLanguage;

        // Sets the texts once at startup; after that they change on each language change.
        onChangeLanguage();

		was_awaked = true;
	}

	void heroInfoUpStatBySoul(StatsType stats_type)
	{
		// Redraws with the stored hero so the count and button states reflect the raised stat; the
		// stat type is not used.
		setUnitHero(unit);
	}

	void onChangeLanguage()
	{
		btn_find_souls.setName(CharEditS.BUTTON_FIND_SOULS);
		txt_find_soul.text = CharEditS.SOUL_LABEL;
	}

	public void setUnitHero(UnitHero unit)
	{
        if (!was_awaked)
            Awake();

		this.unit = unit;

		foreach (var item in soul_avas)
		{
			item.initAva(unit.barrackItemId);
		}

		int souls_count = SoulModel.soulsCount(unit.barrackItemId);

        foreach (var item in uper_by_soul_list)
        {
            item.setButtonInteractive(UnitsModel.canUpParamBySoul(unit, item.stats_type));
        }

		// For 3 souls this prints "x3"; the gradient index is 0 when there is at least one soul
		// and 7 otherwise.
		txt_souls.text = string.Format("x{0}", souls_count);
		txt_souls.textureGradient = souls_count > 0 ? 0 : 7;
	}

	void onFindSoulClick()
	{
        // Uses the stored hero, so setUnitHero must have run first.
        Managers.dlgManager().addDlgFindSoul(unit.barrackItemId);
	}
}
