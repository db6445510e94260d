/*
 * Client-side rules for a workshop that makes stones, each kind with a fixed time and a price in
 * either gold or crystals. initListeners routes server work events through handlers that first
 * update the viewer's works state and then raise matching client events. The can* methods check
 * free slots, money and work status against fixed tables. addStone, speedUpWork, getWorkResult and
 * openWorkshopSlot only forward the request to ServerWorks and return its result.
 * getStatesOpenWorkshopSlot combines every unmet slot requirement into one flags value.
 */
using System;

public class WorkshopModel
{
    /// <summary>
    /// Bits combine: NOT_ENOUGH_* and LIMITED_SLOTS can be set together, CAN_BUY_SLOT is used alone
    /// only when no other bit is set, and UNKNOWN (0) is the empty starting value.
    /// </summary>
    [Flags]
    public enum WorkShopSlotState : byte
    {
        UNKNOWN = 0,
        CAN_BUY_SLOT = 1,
        NOT_ENOUGH_CRYSTAL = 2,
        NOT_ENOUGH_GOLD = 4,
        NOT_ENOUGH_LEVEL = 8,
        LIMITED_SLOTS = 16
    }

    /// <summary>
    /// Each call adds the handlers again with +=, so calling it twice makes every event be handled
    /// twice.
    /// </summary>
    public static void initListeners()
    {
        ServerEventManagerWorks.onWorkAdded += onWorkAdded;
        ServerEventManagerWorks.onWorkSpeedUp += onWorkSpeedUp;
        ServerEventManagerWorks.onWorkResultGot += onWorkResultGot;
        ServerEventManagerWorks.onWorkshopSlotOpened += onWorkshopSlotOpened;
    }

    /// <summary>
    /// Only forwards the id; no local work state is changed here.
    /// </summary>
    private static void onWorkAdded(int work_id)
    {
        ClientEventManagerBase.invoke(ClientEventManagerWorks.onWorkAdded, work_id);
    }

    /// <summary>
    /// The local Work is updated before the client event is raised, so client listeners read the
    /// sped-up state.
    /// </summary>
    private static void onWorkSpeedUp(int work_id)
    {
        Work work = GlobalCache.p_viewer.works.getWork(work_id);
        work.speedUpWork();
        ClientEventManagerBase.invoke(ClientEventManagerWorks.onWorkSpeedUp, work_id);
    }

    private static void onWorkResultGot(int work_id)
    {
        Work work = GlobalCache.p_viewer.works.getWork(work_id);
        work.setWorkResultGot();
        ClientEventManagerBase.invoke(ClientEventManagerWorks.onWorkResultGot, work_id);
    }

    /// <summary>
    /// Same order: the slot count is raised before listeners are told.
    /// </summary>
    private static void onWorkshopSlotOpened()
    {
        GlobalCache.p_viewer.works.openWorkshopSlot();
        ClientEventManagerBase.invoke(ClientEventManagerWorks.onWorkshopSlotOpened);
    }

    /// <summary>
    /// Stone types not listed return 0.
    /// </summary>
    public static int neededTimeToDoStone(StoneType stone_type)
    {
        switch (stone_type)
        {
            case StoneType.STONE_TYPE_0: return 300;
            case StoneType.STONE_TYPE_1: return 600;
            case StoneType.STONE_TYPE_2: return 1200;
            case StoneType.STONE_TYPE_3: return 2400;
            case StoneType.STONE_TYPE_4: return 3600;
            case StoneType.STONE_TYPE_5: return 7200;
            case StoneType.STONE_TYPE_6: return 10800;
            case StoneType.STONE_TYPE_7: return 18000;
        }
        return 0;
    }

    /// <summary>
    /// Types 0 to 3 cost only gold and types 4 to 7 only crystals, so a crystal price above 0 picks
    /// the currency; an unlisted type falls to the gold side with price 0.
    /// </summary>
    public static bool isCrystalPrice(StoneType stone_type)
    {
        return neededCrystalsToDoStone(stone_type) > 0;
    }

    public static int neededGoldToDoStone(StoneType stone_type)
    {
        switch (stone_type)
        {
            case StoneType.STONE_TYPE_0: return 20;
            case StoneType.STONE_TYPE_1: return 30;
            case StoneType.STONE_TYPE_2: return 50;
            case StoneType.STONE_TYPE_3: return 70;
            case StoneType.STONE_TYPE_4: return 0;
            case StoneType.STONE_TYPE_5: return 0;
            case StoneType.STONE_TYPE_6: return 0;
            case StoneType.STONE_TYPE_7: return 0;
        }
        return 0;
    }

    public static int neededCrystalsToDoStone(StoneType stone_type)
    {
        switch (stone_type)
        {
            case StoneType.STONE_TYPE_0: return 0;
            case StoneType.STONE_TYPE_1: return 0;
            case StoneType.STONE_TYPE_2: return 0;
            case StoneType.STONE_TYPE_3: return 0;
            case StoneType.STONE_TYPE_4: return 1;
            case StoneType.STONE_TYPE_5: return 2;
            case StoneType.STONE_TYPE_6: return 3;
            case StoneType.STONE_TYPE_7: return 5;
        }
        return 0;
    }

    /// <summary>
    /// The three slot tables are keyed by the number of slots already owned: owning 3, the next
    /// costs 15 crystals, 500 gold and level 15. Counts outside 2 to 7 fall through to large
    /// fallback values.
    /// </summary>
    public static int neededCrystalsForOpenWorkshopSlot(byte cur_workshop_slots)
    {
        switch (cur_workshop_slots)
        {
            case 2: return 5;
            case 3: return 15;
            case 4: return 50;
            case 5: return 100;
            case 6: return 200;
            case 7: return 400;
        }
        return 1000000;
    }

    public static int neededGoldForOpenWorkshopSlot(byte cur_workshop_slots)
    {
        switch (cur_workshop_slots)
        {
            case 2: return 100;
            case 3: return 500;
            case 4: return 3000;
            case 5: return 12000;
            case 6: return 50000;
            case 7: return 200000;
        }
        return 1000000;
    }

    public static short neededLvlForOpenWorkshopSlot(byte cur_workshop_slots)
    {
        switch (cur_workshop_slots)
        {
            case 2: return 7;
            case 3: return 15;
            case 4: return 25;
            case 5: return 35;
            case 6: return 45;
            case 7: return 55;
        }
        return 10000;
    }

    /// <summary>
    /// A free slot is checked first, then only the stone's one currency for count stones: 4 of
    /// STONE_TYPE_5 need 8 crystals, 4 of STONE_TYPE_2 need 200 gold.
    /// </summary>
    public static bool canAddWork(StoneType stone_type, byte count)
    {
        HumanPerson hp = GlobalCache.p_viewer;

        if (!hp.works.hasFreeWorkshopSlots())
            return false;

        if (isCrystalPrice(stone_type))
        {
            if (!hp.hasCrystalMoney(neededCrystalsToDoStone(stone_type) * count, false))
                return false;
        }
        else
            if (!hp.hasGoldMoney(neededGoldToDoStone(stone_type) * count, false))
                return false;

        return true;
    }

    /// <summary>
    /// Both amounts must be covered at once, plus a free slot.
    /// </summary>
    public static bool canAddWork(int need_gold, int need_crystal)
    {
        HumanPerson hp = GlobalCache.p_viewer;

        if (!hp.works.hasFreeWorkshopSlots())
            return false;

        if (!hp.hasGoldMoney(need_gold, false)) return false;
        if (!hp.hasCrystalMoney(need_crystal, false)) return false;

        return true;
    }

    /// <summary>
    /// Local Work changes are applied in the handlers above, not here.
    /// </summary>
    public static bool addStone(StoneType stone_type, byte stones_count)
    {
        bool result = ServerWorks.addWork(stone_type, stones_count);
        return result;
    }

    /// <summary>
    /// Only a work that is neither collected nor done can be sped up, and only if the viewer holds
    /// the crystals that crystalsToSpeedUpWork asks for.
    /// </summary>
    public static bool canSpeedUpWork(Work work)
    {
        HumanPerson hp = GlobalCache.p_viewer;

        if (work == null)
            return false;

        if (work.isWorkResultGot())
            return false;

        if (work.isDone())
            return false;

        int needed_crystals = work.crystalsToSpeedUpWork();
        if (!hp.hasCrystalMoney(needed_crystals, false))
            return false;

        return true;
    }

    public static bool speedUpWork(int work_id)
    {
        bool result = ServerWorks.speedUpWork(work_id);
        return result;
    }

    /// <summary>
    /// A result is collectable once: the work must exist, be done and not yet collected.
    /// </summary>
    public static bool canGetWorkResult(int work_id)
    {
        HumanPerson hp = GlobalCache.p_viewer;
        Work work = hp.works.getWork(work_id);

        if (work == null)
            return false;

        if (work.isWorkResultGot())
            return false;

        if (!work.isDone())
            return false;

        return true;
    }

    public static bool getWorkResult(int work_id)
    {
        bool result = ServerWorks.getWorkResult(work_id);
        return result;
    }

    /// <summary>
    /// Picks the stone's single currency and binds the viewer's matching money check as a delegate,
    /// capped by the VIP stones-per-slot limit.
    /// </summary>
    public static byte calcAvailableStonesToBuy(StoneType stone_type)
    {
        byte max_stones_per_slot = GlobalCache.p_viewer.vip_info.maxStonesPerSlot();

        if (isCrystalPrice(stone_type))
        {
            int price_one_stone = neededCrystalsToDoStone(stone_type);
            return calcAvailableStonesToBuy(price_one_stone, max_stones_per_slot, GlobalCache.p_viewer.hasCrystalMoney);
        }

        int price = neededGoldToDoStone(stone_type);
        return calcAvailableStonesToBuy(price, max_stones_per_slot, GlobalCache.p_viewer.hasGoldMoney);
    }

    /// <summary>
    /// Counts down from max_stones and returns the first affordable count. Example: max 5, price 2,
    /// 7 crystals: 10 no, 8 no, 6 yes, returns 3. If nothing is affordable, or max_stones is 0, it
    /// returns 1, so a result of 1 does not by itself mean one stone is affordable.
    /// </summary>
    private static byte calcAvailableStonesToBuy(int price, byte max_stones, Func<int, bool, bool> has_money)
    {
        for (byte stones_count = max_stones; stones_count > 0; --stones_count)
        {
            int need_money = price * stones_count;

            if (has_money(need_money, false))
                return stones_count;
        }
        return 1;
    }

    /// <summary>
    /// True only when getStatesOpenWorkshopSlot set no requirement flag.
    /// </summary>
    public static bool canOpenWorkshopSlot()
    {
        return getStatesOpenWorkshopSlot() == WorkShopSlotState.CAN_BUY_SLOT;
    }

    /// <summary>
    /// Every check runs even after one fails, so the caller sees all missing requirements. Example:
    /// 3 slots, level under 15, at least 15 crystals but under 500 gold gives NOT_ENOUGH_LEVEL |
    /// NOT_ENOUGH_GOLD = 12.
    /// </summary>
    public static WorkShopSlotState getStatesOpenWorkshopSlot()
    {
        HumanPerson hp = GlobalCache.p_viewer;

        byte cur_workshop_slots = hp.works.workshop_slots;

        WorkShopSlotState state = WorkShopSlotState.UNKNOWN;

        // From 6 slots up the slot is reported as limited, whatever the viewer's money and level.
        if (cur_workshop_slots >= 6)
            state |= WorkShopSlotState.LIMITED_SLOTS;

        if (!hp.hasNeededLevel(neededLvlForOpenWorkshopSlot(cur_workshop_slots)))
            state |= WorkShopSlotState.NOT_ENOUGH_LEVEL;

        if (!hp.hasCrystalMoney(neededCrystalsForOpenWorkshopSlot(cur_workshop_slots), false))
            state |= WorkShopSlotState.NOT_ENOUGH_CRYSTAL;

        if (!hp.hasGoldMoney(neededGoldForOpenWorkshopSlot(cur_workshop_slots), false))
            state |= WorkShopSlotState.NOT_ENOUGH_GOLD;

        if (state == WorkShopSlotState.UNKNOWN)
            state = WorkShopSlotState.CAN_BUY_SLOT;

        return state;
    }

    public static bool openWorkshopSlot()
    {
        bool result = ServerWorks.openWorkshopSlot();
        return result;
    }
}
