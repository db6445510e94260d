/*
 * Task record that reads the needed rune and count, the awards and the shop prize from the task
 * mission definition. Flag bit 0x04 backs isTaskGot. isAwardGot reuses the shared
 * passed-at-least-once bit, which is what MissionsMapDoneInfo counts toward map progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskMissionDoneInfo : MissionDoneInfo
{
    private const byte IS_TASK_GOT = 0x04;

    public TaskMissionDoneInfo(MissionBase mb) : base(mb)
    {

    }

    public byte neededCount { 
        get { 
            return (this.mb as TaskMission).needed_count; 
        } 
    }

    public RuneItemId neededRuneItemId { 
        get { 
            return (this.mb as TaskMission).needed_rune_id; 
        } 
    }

    public List<TaskAwardBase> taskAwards { 
        get { 
            return (this.mb as TaskMission).task_awards; 
        } 
    }

    public bool hasShopItemAward {
        get {
            return !((this.mb as TaskMission).prize_item_id == ShopItemId.NO_SHOPITEM_ID);
        }
    }

    public bool isTaskGot { get { return this.isFlagSet(IS_TASK_GOT); } }
    public bool isAwardGot { get { return this.isPassedAtLeastOnce; } }
}
