using UnityEngine;

// The platform of the boss in a boss battle (its shadow, glow and appearance particle as on any platform).
public class BossPlatform : BattlePlatform
{
}
