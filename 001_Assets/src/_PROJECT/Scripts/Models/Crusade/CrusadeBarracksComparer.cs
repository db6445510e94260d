/*
 * Orders crusade heroes with every alive unit ahead of every dead one and, within each group, by
 * descending totalPower. Whether a unit is alive comes from CrusadeModel's cached crusade state.
 * One shared instance is created lazily behind a lock.
 */
using System.Collections.Generic;

public class CrusadeBarracksComparer : IComparer<UnitHero>
{
    private CrusadeBarracksComparer()
    {
    }

    /// <summary>
    /// volatile together with the second null check inside the lock makes sure only one instance is
    /// created and published.
    /// </summary>
    private static volatile CrusadeBarracksComparer instance;
	private static object lock_instance_object = new object();

    public static CrusadeBarracksComparer Instance
    {
        get
        {
            if (instance == null)
            {
                lock (lock_instance_object)
                {
                    if (instance == null)
                    {
                        instance = new CrusadeBarracksComparer();
                    }
                }
            }
            return instance;
        }
    }

    public int Compare(UnitHero u1, UnitHero u2)
    {
        return compareByAlive(u1, u2);
    }

    private int compareByAlive(UnitHero u1, UnitHero u2)
    {
        bool u1_alive = CrusadeModel.isUnitStateAlive(u1);
        bool u2_alive = CrusadeModel.isUnitStateAlive(u2);
        // An alive unit sorts first whatever its power: an alive unit with 100 power comes before
        // a dead one with 500.
        if (!u2_alive && u1_alive)
            return -1;
        else if (!u1_alive && u2_alive)
            return 1;

        // both units alive or both units dead
        return compareByPower(u1, u2);
    }

    private int compareByPower(UnitHero u1, UnitHero u2)
    {
        // Higher power sorts first: 300 against 200 returns -1; equal power returns 0.
        if (u1.totalPower > u2.totalPower)
            return -1;

        if (u1.totalPower < u2.totalPower)
            return 1;

        return 0;
    }
}
