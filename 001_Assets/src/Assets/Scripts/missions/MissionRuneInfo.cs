/*
 * Value holder pairing a rune with its current drop chance and remaining available count; being a
 * struct, it is copied on assignment.
 */
using UnityEngine;

public struct MissionRuneInfo
{
    public RuneItemId rune_item_id;
    public int cur_chance;
    public ushort cur_cnt_available;

    public MissionRuneInfo(RuneItemId rune_item_id, int cur_chance, ushort cur_cnt_available)
    {
        this.rune_item_id = rune_item_id;
        this.cur_chance = cur_chance;
        this.cur_cnt_available = cur_cnt_available;
    }

}
