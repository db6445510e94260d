/*
 * Player sublevel cap: 100 up to level 1, 1000000000 from level 100, otherwise the LevelBase
 * formula (level 20 gives 8700).
 */
using UnityEngine;

public class PlayerLevel : LevelBase
{

    public PlayerLevel()
    {

    }

    public override int getMaxSubLevel()
    {
        if (this.level <= 1) { return 100; }
        if (this.level >= 100) { return 1000000000; }

        return this.getSubLevel_Helper(this.level, 1.75f, 0.1f, 25, 100, 300);
    }

}
