/*
 * Static delegate fields that other code subscribes to with += and raises when unit data changes:
 * purchase, level, energy, skill points, runes, color level, units given as presents, items, and
 * the daily purchase counters. Each field starts as an empty delegate, so raising it with no
 * subscribers does nothing instead of throwing a null reference.
 */
using UnityEngine;

public class ServerEventManagerUnits {
    public delegate void OnViewerUnits();
    public static OnViewerUnits onViewerUnits = delegate { return; };

    public delegate void OnUnitBought(int unit_user_id);
    public static OnUnitBought onUnitBought = delegate { return; };

    public delegate void OnUnitLevel(int unit_user_id);
    public static OnUnitLevel onUnitLevel = delegate { return; };

    public delegate void OnSkillPointsInfo();
    public static OnSkillPointsInfo onSkillPointsInfo = delegate { return; };

    public delegate void OnUnitEnergy(int unit_user_id);
    public static OnUnitEnergy onUnitEnergy = delegate { return; };

    /// <summary>
    /// Carries the unit's user id and, as a byte, the index of the rune set that received the rune.
    /// </summary>
    public delegate void OnRuneIsInserted(int unit_user_id, byte runeset_idx);
    public static OnRuneIsInserted onRuneIsInserted = delegate { return; };

    public delegate void OnColorLevelWasUp(int unit_user_id);
    public static OnColorLevelWasUp onColorLevelWasUp = delegate { return; };

    public delegate void OnUnitColorLevel(int unit_user_id);
    public static OnUnitColorLevel onUnitColorLevel = delegate { return; };

    public delegate void OnUnitAsPresent(int unit_user_id);
    public static OnUnitAsPresent onUnitAsPresent = delegate { return; };

    public delegate void OnUnitItems(int unit_user_id);
    public static OnUnitItems onUnitItems = delegate { return; };

    /// <summary>
    /// The two daily counters pass the day's purchase count as a short rather than a unit id.
    /// </summary>
    public delegate void OnEnergyPurchasesPerDay(short energy_purchases_per_day);
    public static OnEnergyPurchasesPerDay onEnergyPurchasesPerDay = delegate { return; };

    public delegate void OnSkillPointsPurchasesPerDay(short skill_points_purchases_per_day);
    public static OnSkillPointsPurchasesPerDay onSkillPointsPurchasesPerDay = delegate { return; };
}
