/*
 * Static helpers that apply a sorting layer, sorting order or layer to a GameObject and all its
 * descendants, inactive ones included.
 */
using UnityEngine;

public class LayersManager : MonoBehaviour
{
    /// <summary>
    /// Установка нового sorting layer для game_object.
    /// </summary>
    public static void changeSortingLayer(GameObject game_object, string sorting_layer_name)
    {
        // The true argument includes inactive children. The search also covers game_object itself.
        Renderer[] renderer_list = game_object.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer_temp in renderer_list)
        {
            renderer_temp.sortingLayerName = sorting_layer_name;
        }
    }

    /// <summary>
    /// Увеличние sorting order
    /// </summary>
    public static void plusPlusSortingOrder(GameObject game_object, int plus_count = 1)
    {
        Renderer[] renderer_list = game_object.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer_temp in renderer_list)
        {
            // The change is relative, so repeated calls add up. An order of 5 with plus_count 2
            // becomes 7.
            renderer_temp.sortingOrder += plus_count;
        }
    }

    /// <summary>
    /// Установка sorting order.
    /// </summary>
    public static void setSortingOrder(GameObject game_object, int order = 1)
    {
        Renderer[] renderer_list = game_object.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer_temp in renderer_list)
        {
            renderer_temp.sortingOrder = order;
        }
    }

    /// <summary>
    /// Уменьшение sorting order
    /// </summary>
    public static void minusMinusSortingOrder(GameObject game_object, int mines_count = 1)
    {
        // Passing the negated count reuses the add. An order of 5 with mines_count 1 becomes 4.
        LayersManager.plusPlusSortingOrder(game_object, -mines_count);
    }

    /// <summary>
    /// Установка нового layer для game_object.
    /// </summary>
    public static void changeLayer(GameObject game_object, string layer_name)
    {
        // NameToLayer returns -1 for an unknown name, and that value is passed on unchanged.
        int layer = LayerMask.NameToLayer(layer_name);
        LayersManager.changeLayer(game_object, layer);
    }

    /// <summary>
    /// Установка нового layer для game_object.
    /// </summary>
    public static void changeLayer(GameObject game_object, int layer_id)
    {
        // Only this overload checks for null. The other helpers dereference game_object directly.
        if (game_object == null)
        {
            return;
        }
        // Transforms are collected so that every GameObject is reached, including those without a
        // Renderer.
        Transform[] child_list = game_object.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in child_list)
        {
            child.gameObject.layer = layer_id;
        }
    }
}
