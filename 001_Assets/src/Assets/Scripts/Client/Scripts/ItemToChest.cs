/*
 * Sends the given user item from the current char-edit unit back to the chest; on success the
 * chest is refreshed and a sound plays, and on failure a tooltip is shown.
 */
using UnityEngine;


public class ItemToChest
{

    public static void onMoveToChest(UserItem user_i = null)
    {
        UnitHero unit = Managers.charEditPanel().getUnit;

        UserItem cur_ui = user_i;
        // A null item returns before anything is logged. An owner mismatch is only logged, and the
        // move is still attempted.
        if (cur_ui == null)
            return;
        Dbg.logFormat("UserItemPanel.onMoveToChest( cur_ui.user_item_id {0}, unit_id {1} == {2} )", 
                        cur_ui.user_item_id, cur_ui.unitOwner, unit.unitId);
        if (cur_ui.unitOwner != unit.unitId)
            Dbg.logErr("    cur_ui.unitOwner != unit.unitId");

        // Passes false where ItemToUnit passes true.
        if (InventoryModel.moveItem(cur_ui, false))
        {
            SkyViewEventManager.onRefreshChest();
            Managers.audioManager().playUI(SoundUIId.INSERT_ITEM);
        }
        else
            Managers.tipManager().AddTooltipMessage(CommonS.TOO_MANY_REQUESTS);

        return;
    }

}
