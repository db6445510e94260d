/*
 * Sends the chosen cheat with up to two space-separated integers taken from cheat_value; tokens
 * after the second are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheatCodesForMe : MonoBehaviour
{
    public CheatId cheat_type;
    public string cheat_value = "0";

    public void sendCheats()
    {
        List<string> values = new List<string>(cheat_value.Split(' '));

        ulong value_1 = 0;
        int value_2 = -1;
        int value_3 = -1;

        if (values.Count > 0)
        {
            // TryParse writes 0 on failure, so a token that is not a number gives 0, not -1; "5
            // 12" gives 5 and 12, and "7" leaves value_3 at -1.
            int.TryParse(values[0], out value_2);
        }

        if (values.Count > 1)
        {
            int.TryParse(values[1], out value_3);
        }

        CheatInfo cheat_info = new CheatInfo(cheat_type, value_1, value_2, value_3);
        CheatCodes.sendCheats(cheat_info);
    }       
}
