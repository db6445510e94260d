/*
 * Captures the hero open in the character edit panel and sends level or color-level cheats for it.
 * The fields stay -1 until onCharEditInit fires, and that only happens while the component is
 * enabled, because it subscribes in OnEnable and unsubscribes in OnDisable.
 */
using UnityEngine;

public class CheatCodesUnit : MonoBehaviour
{
    [HideInInspector] public int unit_lvl = -1;
    [HideInInspector] public int unit_color_lvl = -1;

    [Disable] public int unit_id = -1;

    private void OnEnable()
    {
        SkyViewEventManager.onCharEditInit += onCharEditInit;
    }

    private void OnDisable()
    {
        SkyViewEventManager.onCharEditInit -= onCharEditInit;
    }

    private void onCharEditInit()
    {
        UnitHero unit = Managers.charEditPanel().getUnit;
        unit_color_lvl = unit.colorLevel;
        unit_lvl = unit.level.level;
        unit_id = unit.basic_data.unit_user_id;
    }

    public void sendUnitLvlCheats()
    {
        // The second argument is always 0.
        CheatInfo cheat_info = new CheatInfo(CheatId.CHEAT_SET_HERO_LEVEL, 0, unit_id, unit_lvl);
        CheatCodes.sendCheats(cheat_info);
    }

    public void sendUnitColorLvlCheats()
    {
        CheatInfo cheat_info = new CheatInfo(CheatId.CHEAT_SET_HERO_COLOR_LEVEL, 0, unit_id, unit_color_lvl);
        CheatCodes.sendCheats(cheat_info);
    }
}
