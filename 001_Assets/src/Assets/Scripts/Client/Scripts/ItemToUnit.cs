/*
 * Equips a user item on a unit, which defaults to the current char-edit unit. The dialog variant
 * checks, in order, for a free slot, a matching class, a single consumable and enough dark energy
 * for invictus armor. It shows a tooltip for the first check that fails and moves the item only if
 * all pass. The variant without dialogs skips these checks. Both end in doMove, which rejects
 * negative item ids, requires canUnitWearItem, moves the item, then refreshes the chest and plays
 * a sound, or shows a tooltip if the move fails.
 */
using UnityEngine;


public class ItemToUnit
{

    public static void onMoveToUnitWithErrorDialogs(UserItem user_i, UnitHero unit_hero = null)
    {
        if (unit_hero == null)
            unit_hero = Managers.charEditPanel().getUnit;

        // If the panel has no unit either, nothing happens and no message is shown.
        if (unit_hero != null)
        {
            Dbg.logFormat("ItemToUnit.onMoveToUnitWithErrorDialogs( cur_ui {0}, unit {1} )", user_i.user_item_id, unit_hero.barrackItemId);

            if (!unit_hero.items_holder.hasFreeSlots)
                Managers.tipManager().AddTooltipMessage(CharEditS.NO_OPEN_SLOTS);
            else if (!ShopModel.canHasShopItemByClass(user_i.si, unit_hero.barrackItem))
                Managers.tipManager().AddTooltipMessage(CharEditS.NEED_ANOTHER_CHARACTER_CLASS);
            else if(user_i.si.oneTimeUse && unit_hero.items_holder.hasConsumableItem)
                Managers.tipManager().AddTooltipMessage(CharEditS.SINGLE_CONSUMABLE_ITEM);
            else if (user_i.isInvictusArmor &&
                    !GlobalCache.p_viewer.invictus_armor.hasDarkEnergyToEquip)
            {
                // The message is formatted with the amount of dark energy needed to equip.
                Managers.tipManager().AddTooltipMessage(string.Format(CharEditS.DONT_HAVE_DARK_ENEGRY_TO_EQUIP,
                    GlobalCache.p_viewer.invictus_armor.needDarkEnergyToEquip));
            }
            else
                ItemToUnit.doMove(user_i, unit_hero);
        }
    }


    public static void onMoveToUnitWithoutErrorDialogs(UserItem user_i, UnitHero unit_hero = null)
    {
        if (unit_hero == null)
            unit_hero = Managers.charEditPanel().getUnit;

        ItemToUnit.doMove(user_i, unit_hero);
    }



    private static void doMove(UserItem cur_ui, UnitHero unit)
    {
        // A negative id is logged with a stack trace and the item is not moved.
        if (cur_ui.user_item_id < 0)
        {
            Dbg.logErr("ItemToUnit.doMove( cur_ui {0}, unit {1} )   not valid cur_ui.user_item_id!",
                        cur_ui.user_item_id, unit.barrackItemId);
            Dbg.logStackTrace();
            return;
        }

        // When the unit cannot wear items, the call returns without any message.
        if (InventoryModel.canUnitWearItem(unit))
        {
            if (InventoryModel.moveItem(cur_ui, true))
            {
                SkyViewEventManager.onRefreshChest();
                Managers.audioManager().playUI(SoundUIId.INSERT_ITEM);
            }
            else
                Managers.tipManager().AddTooltipMessage(CommonS.TOO_MANY_REQUESTS);
        }
        return;
    }
}
