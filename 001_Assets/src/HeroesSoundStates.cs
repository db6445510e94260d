/// <summary>
/// Eight implicit sound states from zero, where UNIT_DAMAGED and CRIT_DAMAGED alias attack_hit and
/// attack_crit.
/// </summary>
public enum HeroesSoundStates
{
  	prepare,
    attack_start,
    attack_start_fly,
    attack_hit,
    attack_crit,
    celebrate,
    damage,
    death,
    UNIT_DAMAGED = attack_hit,
    CRIT_DAMAGED = attack_crit
}
