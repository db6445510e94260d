/*
 * Builds the text describing what a given VIP level offers. get clears one static StringBuilder
 * and appends a level-specific list of formatted lines through add, each prefixed with a newline.
 * It then returns the result as a string. The numbers come from Vip for that same level and the
 * format strings from UtilsS. The helpers useTextFormat, vipMaxSlots, vipGemChest and
 * vipCrystalChest pair each count with a word that CommonUIFuncs picks for that count.
 */
using System.Text;

public static class VipTextOpportunitiesFactory
{
    /// <summary>
    /// One builder is reused by every call; ToString copies each result out, so strings returned
    /// earlier are not changed by later calls.
    /// </summary>
    static StringBuilder sb = new StringBuilder();

    public static string get(byte cur_vip_level)
    {
        // Clears the previous call's text; without this, lines from every earlier call would
        // accumulate.
        sb.Remove(0, sb.Length);

        // Only levels 1 to 15 have cases; level 0 or any level above 15 adds no lines and returns
        // an empty result.
        switch (cur_vip_level)
        {
            // Each case lists its perks in display order, so reordering the add calls reorders the
            // lines on screen.
            case 1:
                add(vipCrystalChest(cur_vip_level));
                add(vipGemChest(cur_vip_level));
                // Skill points, crystal percentage and additional energy pass a single value to
                // string.Format, while per-day counts go through useTextFormat, which adds a
                // matching word as a second argument.
                add(string.Format(UtilsS.VIP_MAX_SKILLS_POINTS, Vip.maxSkillPoints(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 2:
                add(vipMaxSlots(cur_vip_level));
                add(vipCrystalChest(cur_vip_level));
                add(vipGemChest(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_MAX_ENERGY_PURCHASE, Vip.maxEnergyPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 3:
                add(useTextFormat(UtilsS.VIP_SKILL_POINTS_PURCHASES, Vip.maxSkillPointsPurchasesPerDay(cur_vip_level)));
                add(vipMaxSlots(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_MAX_ENERGY_PURCHASE, Vip.maxEnergyPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 4:
                // Level 4 is the first level that lists the paid offline arena count.
                add(useTextFormat(UtilsS.VIP_MAX_PAID_OFFLINE_ARENA, Vip.maxPaidArenaOfflineBattlesPerDay(cur_vip_level)));
                add(vipCrystalChest(cur_vip_level));
                add(vipGemChest(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_SKILL_POINTS_PURCHASES, Vip.maxSkillPointsPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 5:
                add(string.Format(UtilsS.VIP_MAX_SKILLS_POINTS, Vip.maxSkillPoints(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ENERGY_PURCHASE, Vip.maxEnergyPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_SKILL_POINTS_PURCHASES, Vip.maxSkillPointsPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 6:
                add(vipMaxSlots(cur_vip_level));
                add(vipCrystalChest(cur_vip_level));
                add(vipGemChest(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_SKILL_POINTS_PURCHASES, Vip.maxSkillPointsPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 7:
                add(useTextFormat(UtilsS.VIP_MAX_PAID_OFFLINE_ARENA, Vip.maxPaidArenaOfflineBattlesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_MAX_SKILLS_POINTS, Vip.maxSkillPoints(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ENERGY_PURCHASE, Vip.maxEnergyPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_SKILL_POINTS_PURCHASES, Vip.maxSkillPointsPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 8:
                // Level 8 is the only level with the additional energy line.
                add(string.Format(UtilsS.VIP_ADDITIONAL_ENERGY, Vip.additionalEnergy(cur_vip_level)));
                add(vipMaxSlots(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_SKILL_POINTS_PURCHASES, Vip.maxSkillPointsPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            // Levels 9, 11 and 13 share identical lines; the shown numbers can still differ
            // because each Vip call receives the actual level.
            case 9:
            case 11:
            case 13:
                // Crusade limits appear only at levels 9, 11, 13 and 15.
                add(useTextFormat(UtilsS.VIP_MAX_CRUSADES, Vip.maxCrusadesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_PAID_OFFLINE_ARENA, Vip.maxPaidArenaOfflineBattlesPerDay(cur_vip_level)));
                add(vipCrystalChest(cur_vip_level));
                add(vipGemChest(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            case 10:
                add(useTextFormat(UtilsS.VIP_MAX_PAID_OFFLINE_ARENA, Vip.maxPaidArenaOfflineBattlesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_MAX_SKILLS_POINTS, Vip.maxSkillPoints(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ENERGY_PURCHASE, Vip.maxEnergyPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_SKILL_POINTS_PURCHASES, Vip.maxSkillPointsPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            // Levels 12 and 14 share one list of seven lines.
            case 12:
            case 14:
                add(vipMaxSlots(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_MAX_PAID_OFFLINE_ARENA, Vip.maxPaidArenaOfflineBattlesPerDay(cur_vip_level)));
                add(vipCrystalChest(cur_vip_level));
                add(vipGemChest(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_MAX_ENERGY_PURCHASE, Vip.maxEnergyPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;

            // Level 15 has the longest list, eight lines, combining the crusade, slot, arena,
            // chest and energy perks.
            case 15:
                add(useTextFormat(UtilsS.VIP_MAX_CRUSADES, Vip.maxCrusadesPerDay(cur_vip_level)));
                add(vipMaxSlots(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_MAX_PAID_OFFLINE_ARENA, Vip.maxPaidArenaOfflineBattlesPerDay(cur_vip_level)));
                add(vipCrystalChest(cur_vip_level));
                add(vipGemChest(cur_vip_level));
                add(useTextFormat(UtilsS.VIP_MAX_ENERGY_PURCHASE, Vip.maxEnergyPurchasesPerDay(cur_vip_level)));
                add(useTextFormat(UtilsS.VIP_MAX_ALCHEMIES, Vip.maxAlchemiesPerDay(cur_vip_level)));
                add(string.Format(UtilsS.VIP_ADD_CRYSTALS_PERCENTAGE, Vip.additionalCrystallsPercentage(cur_vip_level)));
                break;
        };

        return sb.ToString();
    }

    static void add(string str)
    {
        // The newline is prepended, so the result starts with one and has none at the end; level 1
        // gives "\nA\nB\nC\nD\nE" for its five lines.
        sb.Append('\n' + str);
    }

    static string useTextFormat(string text, byte value)
    {
        // {0} receives the count and {1} the word CommonUIFuncs.timesTxt returns for it, so the
        // format string decides where each appears.
        return string.Format(text, value, CommonUIFuncs.timesTxt(value));
    }

    static string vipMaxSlots(byte cur_vip_level)
    {
        // Same two-argument pattern: the maximum stones per slot, plus the word gemsTxt gives for
        // that number.
        byte v = Vip.maxStonesPerSlot(cur_vip_level);
        return string.Format(UtilsS.VIP_MAX_SLOTS, v, CommonUIFuncs.gemsTxt(v));
    }

    static string vipGemChest(byte cur_vip_level)
    {
        // The daily gem chest limit and its word from gemChestTxt fill {0} and {1} of
        // VIP_GEM_CHEST.
        byte v = Vip.maxGemChestsPerDay(cur_vip_level);
        return string.Format(UtilsS.VIP_GEM_CHEST, v, CommonUIFuncs.gemChestTxt(v));
    }

    static string vipCrystalChest(byte cur_vip_level)
    {
        // Same for crystal chests, with crystalsChestTxt supplying the word.
        byte v = Vip.maxCrystalChestsPerDay(cur_vip_level);
        return string.Format(UtilsS.VIP_CRYSTAL_CHEST, v, CommonUIFuncs.crystalsChestTxt(v));
    }
}
