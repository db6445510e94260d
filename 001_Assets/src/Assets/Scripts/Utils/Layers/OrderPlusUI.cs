/*
 * At Start, raises the sorting order of this object's renderers once by plus_count.
 */
using UnityEngine;

public class OrderPlusUI : MonoBehaviour 
{
    public int plus_count = 1;

    public bool is_in_awake = true;

    void Start()
    {
        LayersManager.plusPlusSortingOrder(this.gameObject, this.plus_count);
    }

}
