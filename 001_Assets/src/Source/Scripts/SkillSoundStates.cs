/// <summary>
/// Four sound slots numbered 0 to 3; on_cast and on_transfer share the values of spawn and spawn2.
/// </summary>
public enum SkillSoundStates
{
    spawn, 
    collision,
    spawn2,
    collision2,
    on_cast = spawn,
    on_transfer = spawn2
}
