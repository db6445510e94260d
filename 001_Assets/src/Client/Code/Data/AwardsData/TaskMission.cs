/*
 * Reads a task mission's requirements and prizes after the shared mission fields, then registers
 * its prize runes with GlobalCache and turns the prizes into a task_awards list.
 */
using System.Collections.Generic;

public class TaskMission : MissionBase { 
    public RuneItemId needed_rune_id;
    public byte     needed_count;
    public byte     crystals;
    public short    gold;    
    public ShopItemId  prize_item_id;
    public short    prize_unique;
    public RunesIdsInMission prize_runes = new RunesIdsInMission();
    public readonly List<TaskAwardBase> task_awards = new List<TaskAwardBase>();

    public TaskMission() {
    }

    public override void fromBytes(MyBinaryReader bytes) {
        base.fromBytes(bytes);
        needed_rune_id = (RuneItemId)bytes.ReadUInt16();
        needed_count = bytes.ReadByte();
        // The three rune prize ids sit between needed_count and crystals in the stream, so this
        // call must stay at this point.
        prize_runes.fromBytes(bytes);
        crystals = bytes.ReadByte();
        gold = bytes.ReadInt16();
        prize_item_id = (ShopItemId)bytes.ReadUInt16();
        prize_unique = bytes.ReadInt16();

        addRunesLocations();
        createTaskAwards();
    }
    
    private void addRunesLocations() {
        // Registers each of the three slots, empty ones included, as a location of that rune for
        // this mission.
        foreach (RuneItemId rune_id in prize_runes.rune_ids) {
            GlobalCache.addRuneLocation(rune_id, getMissionId());
        }
    }
    
    private void createTaskAwards() {
        // Clearing first keeps a second fromBytes call from doubling the list; awards are added as
        // shop item, gold, crystals, then each non-empty rune with count 1.
        task_awards.Clear();

        if (prize_item_id != 0) {
            task_awards.Add(AwardBaseUIFactory.getTaskAwardShopItem(prize_item_id, 1, BarrackItemId.NO_HERO_ID));
        }
        if (gold > 0) {
            task_awards.Add(AwardBaseUIFactory.getTaskAwardGold(gold));
        }
        if (crystals > 0) {
            task_awards.Add(AwardBaseUIFactory.getTaskAwardCrystal(crystals));
        }

        foreach (RuneItemId rune_id in prize_runes.rune_ids) {
            if (rune_id != RuneItemId.NO_RUNEITEM_ID) {
                task_awards.Add(AwardBaseUIFactory.getTaskAwardRuneItem(rune_id, 1));
            }
        }
    }
}
