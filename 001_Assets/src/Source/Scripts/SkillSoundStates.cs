public enum SkillSoundStates
{
    spawn, 
    collision,
    spawn2,
    collision2
}
