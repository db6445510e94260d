/*
 * Brigade tab: resets every avatar slot, puts each unit that is in the brigade into the slot given
 * by its brigade position, and shows the sum of their totalPower as team power.
 */
using UnityEngine;
using ClientDataStructures;
using System;

public class ViewAnotherPersonBrigadePart : MonoBehaviour
{
    PowerStatsUI power_stats;
    /// <summary>
    /// Placeholder; the avaContent getter replaces it with the child components the first time its
    /// first slot is null.
    /// </summary>
    AvaContentPrepareBattle[] ava_content = new AvaContentPrepareBattle[4];

    public void init(HumanPerson person)
    {
        ulong power = 0;
        // Resetting every slot first leaves slots without a brigade unit inactive.
        Array.ForEach(avaContent, x => { x.setNotActive(); });
        int len = person.units.Count;
        for (int i = 0; i < len; ++i)
        {
            var unit = person.units[i];

            if (unit == null) continue;
            if (!unit.inBrigade) continue; // отправим в резерв

            sbyte place_in_brigade = (sbyte)unit.basic_data.posInBrigade;
            var ava = avaContent[(int)place_in_brigade];

            ava.initUnitHero(unit, false, false);
            // Sums power as ulong over brigade units only; null and reserve units are skipped.
            power += unit.totalPower;
        }

        powerStats.initPowerStats(DialogsS.DLG_PREPARE_BATTLE_TEAM_POWER_TITLE, string.Format("{0}", power));
    }

    AvaContentPrepareBattle[] avaContent
    {
        get
        {
            if (ava_content[0] == null)
                ava_content = GetComponentsInChildren<AvaContentPrepareBattle>();
            return ava_content;
        }
    }

    PowerStatsUI powerStats
    {
        get
        {
            if (power_stats == null)
                power_stats = GetComponentInChildren<PowerStatsUI>();
            return power_stats;
        }
    }
}
