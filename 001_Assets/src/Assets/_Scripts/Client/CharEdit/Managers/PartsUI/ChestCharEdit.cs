using UnityEngine;
using System.Collections.Generic;

// The inventory tab of the hero: the hero's items in the inventory slots, the free slots empty.
public class ChestCharEdit : MonoBehaviour
{
    ItemsPartTutorial                        items_part_tutorial;

    public void refreshChestChar(UnitHero unit)
    {
        InventoryUI[] inventory_obj = Managers.charEditPanel().animator.inventory_animator.inventory_obj;
        List<UserItem> user_items = unit.items_holder.getInventoryItems();

        for (int i = 0; i < inventory_obj.Length; i++)
        {
            if (i < user_items.Count)
                inventory_obj[i].dress(user_items[i], unit.level.level);
            else
                inventory_obj[i].empty();
        }
    }

    //TUTORIAL
    public ItemsPartTutorial tutorial()
    {
        if (items_part_tutorial == null)
            items_part_tutorial = gameObject.AddComponent<ItemsPartTutorial>();

        return items_part_tutorial;
    }

    public void removeTutorial()
    {
        if (items_part_tutorial == null)
            return;

        items_part_tutorial.enabled = false;

        Destroy(items_part_tutorial);

        items_part_tutorial = null;
    }
}
