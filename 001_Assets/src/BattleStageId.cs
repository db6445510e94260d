/// <summary>
/// Byte stage numbers one to four, where zero means no stage.
/// </summary>
public enum BattleStageId : byte {
        BATTLE_STAGE_NONE = 0,
        BATTLE_STAGE_FIRST = 1,
        BATTLE_STAGE_SECOND = 2,
        BATTLE_STAGE_THIRD = 3,
        BATTLE_STAGE_FOURTH = 4
}
