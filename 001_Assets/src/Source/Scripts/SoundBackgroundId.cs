/// <summary>
/// Background music ids run from 1 (MAIN) to 6 (DEFEAT); the two victory names reuse 5 and 6.
/// </summary>
public enum SoundBackgroundId : int
{
    NO_SOUND_ID = 0,
    MAIN,
    MISSIONS,
    ARENA,
    BATTLE,
    TRIUMPH,
    DEFEAT,
    VICTORY_PLAYER_TEAM = TRIUMPH,
    VICTORY_PLAYER_IDLE = DEFEAT
}
