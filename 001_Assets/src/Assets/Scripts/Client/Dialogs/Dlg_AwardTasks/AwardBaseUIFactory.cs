// The awards that the client makes itself (mission prizes, post prizes, bank bonuses, tutorial gifts) for the award UIs.
public static class AwardBaseUIFactory {
    public static TaskAwardCrystal getTaskAwardCrystal(int crystals) {
        return new TaskAwardCrystal { task_award_type = TaskAwardType.TAT_CRYSTAL, award_crystal = crystals };
    }

    public static TaskAwardGold getTaskAwardGold(int gold) {
        return new TaskAwardGold { task_award_type = TaskAwardType.TAT_GOLD, award_gold = gold };
    }

    public static TaskAwardPotion getTaskAwardPotion(PotionType potion_type, byte items_cnt) {
        return new TaskAwardPotion { task_award_type = TaskAwardType.TAT_POTION, potion_type = potion_type, items_cnt = items_cnt };
    }

    public static TaskAwardRaidTickets getTaskAwardRaidTickets(int raid_tickets) {
        return new TaskAwardRaidTickets { task_award_type = TaskAwardType.TAT_RAID_TICKETS, award_raid_tickets = raid_tickets };
    }

    public static TaskAwardRuneItem getTaskAwardRuneItem(RuneItemId rune_item_id, ushort items_cnt) {
        return new TaskAwardRuneItem { task_award_type = TaskAwardType.TAT_RUNEITEM, rune_item_id = rune_item_id, items_cnt = items_cnt };
    }

    public static TaskAwardShopItem getTaskAwardShopItem(ShopItemId shop_item_id, byte items_cnt, BarrackItemId goal_barrack_item_id) {
        return new TaskAwardShopItem {
            task_award_type = TaskAwardType.TAT_SHOPITEM,
            shop_item_id = shop_item_id,
            items_cnt = items_cnt,
            goal_barrack_item_id = goal_barrack_item_id
        };
    }

    public static TaskAwardSoul getTaskAwardSoul(BarrackItemId soul_id, byte items_cnt) {
        return new TaskAwardSoul { task_award_type = TaskAwardType.TAT_SOUL, soul_id = soul_id, items_cnt = items_cnt };
    }

    // One part of the armor: the award holds no more than its kind; the part shown is the armor's last one.
    public static TaskAwardInvictusArmorPart getTaskAwardInvictusArmorPart(InvictusArmorParts invictus_armor_part) {
        return new TaskAwardInvictusArmorPart { task_award_type = TaskAwardType.TAT_INVICTUS_ARMOR_PART };
    }
}
