/*
 * Forwards Unity mouse events on this object's collider to a Clicked3DItemBase: press, release,
 * and a release over the same collider as a click. Events are ignored until initCollider sets a
 * target.
 */
using UnityEngine;


public class EmulationColliderUI : MonoBehaviour
{
    Clicked3DItemBase target;

    public void initCollider(Clicked3DItemBase main_menu_item_base)
    {
        target = main_menu_item_base;
    }

    void OnMouseDown()
    {
        if (target != null)
        {
            target.onColliderDown();   
        }
    }

    void OnMouseUp()
    {
        if (target != null)
        {
            target.onColliderUp();   
        }
    }

    void OnMouseUpAsButton()
    {
        if (target != null)
        {
            target.onColliderClick();   
        }
    }
}
