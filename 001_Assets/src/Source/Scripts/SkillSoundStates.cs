public enum SkillSoundStates
{
    spawn, 
    collision,
    spawn2,
    collision2,
    on_cast,
    on_transfer
}
