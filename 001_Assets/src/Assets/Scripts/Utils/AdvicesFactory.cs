/// <summary>
/// Supplies advice strings for the defeat screen and for loading tips. The stats overload of
/// defeatAdvice draws a weighted random advice number, using a smaller pool for poor or low-level
/// players, and the int overload maps that number to a DialogsS string. gameAdvice does the same
/// with a uniform draw over LoadingTipS entries. Both lookups store the number they were given in
/// last_defeat_advice or last_game_advice. The Next and Prev methods step one from that stored
/// value with wraparound, so browsing continues from whatever advice was shown last.
/// </summary>
public static class AdvicesFactory
{
    /// <summary>
    /// Highest defeat advice number with its own case; stepping past it wraps to 0.
    /// </summary>
    static int MAX_ID_ADVICE_DEFEAT = 18;
    /// <summary>
    /// Highest game advice number; gameAdvice(int) has cases 0 through 33.
    /// </summary>
    static int MAX_ID_ADVICE_GAME = 33;

    /// <summary>
    /// Both start at 0, so the first getNext call made before any lookup returns advice 1.
    /// </summary>
    static int last_defeat_advice = 0;
    static int last_game_advice = 0;

    public static string defeatAdvice(short person_level, byte heroes_count, int gold_money, int crystal_money)
    {
        Dbg.logFormat("defeatAdvice( person_level {0}, heroes_count {1}, gold_money {2}, crystal_money {3} )", person_level, heroes_count, gold_money, crystal_money);

        // Players with under 200 gold and under 10 crystals, or below level 7, get the limited
        // pool, so the general pool below is reached only at level 7 or higher.
        if ((gold_money < 200 && crystal_money < 10)
             || person_level < 7)
        {
            // Range(1, 11) yields 1 to 10: advice 1, 2, 4 and 5 each get two values (20%), while
            // advice 3 and 6 get one each (10%).
            int random_number = UnityEngine.Random.Range(1, 11);
            Dbg.logFormat("updateDefeatAdvice( {0} )   limited", random_number);

            switch (random_number)
            {
                case 1:
                case 2:
                    return defeatAdvice(1);
                case 3:
                case 4:
                    return defeatAdvice(2);
                case 5:
                    return defeatAdvice(3);
                case 6:
                case 7:
                    return defeatAdvice(4);
                case 8:
                case 9:
                    return defeatAdvice(5);
                default:
                    return defeatAdvice(6);
            };
        }

        // Range(1, 28) yields 1 to 27; for example values 17 to 19 give advice 4 with a 3 in 27
        // chance, and advice 3 is never picked here.
        int random_number2 = UnityEngine.Random.Range(1, 28);
        Dbg.logFormat("updateDefeatAdvice( {0} )", random_number2);

        switch (random_number2)
        {
            case 1:
                return defeatAdvice(0);
            case 2:
                return defeatAdvice(8);
            case 3:
                return defeatAdvice(10);
            case 4:
                return defeatAdvice(11);
            case 5:
                return defeatAdvice(13);
            case 6:
                return defeatAdvice(14);
            case 7:
                return defeatAdvice(15);
            case 8:
                return defeatAdvice(16);
            case 9:
                return defeatAdvice(1);
            case 10:
                return defeatAdvice(2);
            case 11:
            case 12:
                return defeatAdvice(6);
            case 13:
            case 14:
                return defeatAdvice(9);
            case 15:
            case 16:
                return defeatAdvice(12);
            case 17:
            case 18:
            case 19:
                return defeatAdvice(4);
            case 20:
            case 21:
                return defeatAdvice(17);
            case 22:
            case 23:
                return defeatAdvice(5);
            case 24:
                return defeatAdvice(18);
            default:
                // Covers 25, 26 and 27; since levels below 7 took the limited branch, levels 7 to
                // 9 get advice 6 and level 10 and up get advice 7.
                return person_level < 10 ? defeatAdvice(6) : defeatAdvice(7);
        };
    }

    public static string defeatAdvice(int advice_number)
    {
        // Recorded before the switch, so an out-of-range number is stored as given even though it
        // shows the case 0 text.
        last_defeat_advice = advice_number;

        switch (advice_number)
        {
            case 0:
                return DialogsS.ADVICE_DEFEAT_SHOPITEMS_SLOTS;
            case 1:
                return DialogsS.ADVICE_DEFEAT_AMULETS;
            case 2:
                return DialogsS.ADVICE_DEFEAT_SKILLS;
            case 3:
                return DialogsS.ADVICE_DEFEAT_HEROES_ORDER;
            case 4:
                return DialogsS.ADVICE_DEFEAT_PREV_MISSIONS;
            case 5:
                return DialogsS.ADVICE_DEFEAT_PREV_MISSIONS3;
            case 6:
                return DialogsS.ADVICE_DEFEAT_SHOPITEMS;
            case 7:
                return DialogsS.ADVICE_DEFEAT_SHOPITEMS_LEVELS;
            case 8:
                return DialogsS.ADVICE_DEFEAT_BUY_SHOPITEMS;
            case 9:
                return DialogsS.ADVICE_DEFEAT_USE_ELIXIR_AND_ROLL;
            case 10:
                return DialogsS.ADVICE_DEFEAT_FAST_BATTLE;
            case 11:
                return DialogsS.ADVICE_DEFEAT_ACCURACY;
            case 12:
                return DialogsS.ADVICE_DEFEAT_HEALTH;
            case 13:
                return DialogsS.ADVICE_DEFEAT_DAMAGE;
            case 14:
                return DialogsS.ADVICE_DEFEAT_INITIATIVE;
            case 15:
                return DialogsS.ADVICE_DEFEAT_MAGIC_ITEMS;
            case 16:
                return DialogsS.ADVICE_DEFEAT_COMPLEX_ITEMS;
            case 17:
                return DialogsS.ADVICE_DEFEAT_PREV_MISSIONS2;
            case 18:
                return DialogsS.ADVICE_DEFEAT_MAKE_HEROES_STRONG;
            default:
                return DialogsS.ADVICE_DEFEAT_SHOPITEMS_SLOTS;
        }
    }

    public static string getNextDefeatAdvice()
    {
        // From 18 this wraps to 0; a stored number above 18 also goes to 0.
        int next_id = last_defeat_advice + 1;
        if (next_id > MAX_ID_ADVICE_DEFEAT)
        {
            next_id = 0;
        }

        return defeatAdvice(next_id);
    }

    public static string getPrevDefeatAdvice()
    {
        // From 0 this wraps to 18; a stored number above 19 only steps down by one and lands on
        // the default text.
        int next_id = last_defeat_advice - 1;
        if (next_id < 0)
        {
            next_id = MAX_ID_ADVICE_DEFEAT;
        }

        return defeatAdvice(next_id);
    }

    public static string getNextGameAdvice()
    {
        // Wraps from 33 to 0, the same way the defeat cycle does.
        int next_id = last_game_advice + 1;
        if (next_id > MAX_ID_ADVICE_GAME)
        {
            next_id = 0;
        }

        return gameAdvice(next_id);
    }

    public static string getPrevGameAdvice()
    {
        // From 0 this wraps to 33.
        int next_id = last_game_advice - 1;
        if (next_id < 0)
        {
            next_id = MAX_ID_ADVICE_GAME;
        }

        return gameAdvice(next_id);
    }

    public static string gameAdvice()
    {
        // The integer Range excludes 34, so each case from 0 to 33 is equally likely.
        int advice_id = UnityEngine.Random.Range(0, 34);
        return gameAdvice(advice_id);
    }

    static string gameAdvice(int advice_number)
    {
        // Recorded before the lookup so Next and Prev continue from here; any number outside 0 to
        // 33 shows ADVICE_00.
        last_game_advice = advice_number;

        switch (advice_number)
        {
            case 0:
                return LoadingTipS.ADVICE_00;
            case 1:
                return LoadingTipS.ADVICE_01;
            case 2:
                return LoadingTipS.ADVICE_02;
            case 3:
                return LoadingTipS.ADVICE_03;
            case 4:
                return LoadingTipS.ADVICE_04;
            case 5:
                return LoadingTipS.ADVICE_05;
            case 6:
                return LoadingTipS.ADVICE_06;
            case 7:
                return LoadingTipS.ADVICE_07;
            case 8:
                return LoadingTipS.ADVICE_08;
            case 9:
                return LoadingTipS.ADVICE_09;
            case 10:
                return LoadingTipS.ADVICE_10;
            case 11:
                return LoadingTipS.ADVICE_11;
            case 12:
                return LoadingTipS.ADVICE_12;
            case 13:
                return LoadingTipS.ADVICE_13;
            case 14:
                return LoadingTipS.ADVICE_14;
            case 15:
                return LoadingTipS.ADVICE_15;
            case 16:
                return LoadingTipS.ADVICE_16;
            case 17:
                return LoadingTipS.ADVICE_17;
            case 18:
                return LoadingTipS.ADVICE_18;
            case 19:
                return LoadingTipS.ADVICE_19;
            case 20:
                return LoadingTipS.ADVICE_20;
            case 21:
                return LoadingTipS.ADVICE_21;
            case 22:
                return LoadingTipS.ADVICE_22;
            case 23:
                return LoadingTipS.ADVICE_23;
            case 24:
                return LoadingTipS.ADVICE_24;
            case 25:
                return LoadingTipS.ADVICE_25;
            case 26:
                return LoadingTipS.ADVICE_26;
            case 27:
                return LoadingTipS.ADVICE_27;
            case 28:
                return LoadingTipS.ADVICE_28;
            case 29:
                return LoadingTipS.ADVICE_29;
            case 30:
                return LoadingTipS.ADVICE_30;
            case 31:
                return LoadingTipS.ADVICE_31;
            case 32:
                return LoadingTipS.ADVICE_32;
            case 33:
                return LoadingTipS.ADVICE_33;

            default:
                return LoadingTipS.ADVICE_00;
        }
    }
}
