/*
 * Sends one CHEAT_ADD_LEVEL request through CheatCodes.sendCheats when doLevelUp is called.
 */
using UnityEngine;

public class LevelUpUI : MonoBehaviour {

    public void doLevelUp() {
        CheatInfo ci = new CheatInfo(CheatId.CHEAT_ADD_LEVEL, 0, 1);
        CheatCodes.sendCheats(ci);
    }
}
