/*
 * Hero sublevel cap: 250 up to level 1, 1000000000 from level 100, otherwise the LevelBase formula
 * (level 5 gives 1000).
 */
using UnityEngine;

public class HeroLevel : LevelBase
{

    public HeroLevel()
    {

    }

    public override int getMaxSubLevel()
    {
        if (this.level <= 1) { return 250; }
        if (this.level >= 100) { return 1000000000; }

        return this.getSubLevel_Helper(this.level, 1.7f, 0.1f, 30, 100, 0);
    }

}
