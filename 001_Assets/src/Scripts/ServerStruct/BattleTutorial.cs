/*
 * Holds a tutorial battle that reads no extra fields, so its location stays DARK_LOCATION1.
 */
using UnityEngine;

public class BattleTutorial : BattleBase
{
    public BattleLocationId background_id = BattleLocationId.DARK_LOCATION1;

    public override BattleLocationId battleLocationId()
    {
        return this.background_id;
    }
}
