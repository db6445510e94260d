/*
 * Extension methods on MonoBehaviour for stopping a stored coroutine and for spawning and
 * despawning UI items through PoolManager.itemsPool. The pool helpers do not use the MonoBehaviour
 * argument; it only gives them extension-call syntax.
 */
using UnityEngine;

public static class MonoBehaviourExpands
{
    /// <summary>
    /// The ref parameter sets the caller's field to null, so a second call returns early.
    /// </summary>
    public static void myStopCoroutine(this MonoBehaviour mb, ref Coroutine coroutine)
    {
        if (coroutine == null)
        {
            return;
        }

        mb.StopCoroutine(coroutine);
        coroutine = null;
    }

    public static GameObject mySpawnItem(this MonoBehaviour mb, ItemsUIIds items_ui_ids, Transform root, string sorting_layer_name)
    {
        GameObject go = PoolManager.itemsPool.Spawn(items_ui_ids, Vector3.zero, Quaternion.identity, root);
        LayersManager.changeSortingLayer(go, sorting_layer_name);
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void myDespawnItems(this MonoBehaviour mb, GridLayout grid_layout)
    {
        foreach (var child_item in grid_layout.child_list)
        {
            if (child_item != null)
            {
                myDespawnItem(mb, child_item.gameObject);
            }
        }

        // Children go back to the pool first, then the grid's list is cleared.
        grid_layout.clearChildren();
    }

    public static void myDespawnItem(this MonoBehaviour mb, GameObject go_item)
    {
        if (go_item == null)
        {
            return;
        }

        PoolManager.itemsPool.Despawn(go_item);
    }
}
