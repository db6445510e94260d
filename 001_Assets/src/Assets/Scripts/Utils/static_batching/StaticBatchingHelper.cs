using UnityEngine;

using System.Collections.Generic;

/// <summary>
/// Static batching helper. Helps to combine gameobjects in your scenes with one simple call.
/// </summary>
public class StaticBatchingHelper : MonoBehaviour
{
    private Transform[] go_transforms;
    private List<GameObject> gos_list = new List<GameObject>();

    /// <summary>
    /// Runs in Awake, so tagged objects must already be children of this object by then.
    /// </summary>
    private void Awake()
    {
        StaticBatchingCombine(gameObject);
    }

    /// <summary>
    /// Static batching combines all gameobjects tagged "Static" under the given game object.
    /// </summary>
    /// <param name="staticBatchRoot">Static batch root gameobject.</param>
    public void StaticBatchingCombine(GameObject staticBatchRoot)
    {
        // Includes the root itself and skips inactive children, since the default overload omits
        // them.
        go_transforms = staticBatchRoot.GetComponentsInChildren<Transform>();
     
        for (int i = 0; i < go_transforms.Length; i++)
        {
            if (go_transforms[i].gameObject.tag == "Static")
            {
                // Objects are marked static before combining, and only those tagged "Static" are
                // included.
                go_transforms[i].gameObject.isStatic = true;
                gos_list.Add(go_transforms[i].gameObject);
            }
        }

        GameObject[] gameobject_array = gos_list.ToArray();
        // Combines the collected objects with this root as the batch root.
        StaticBatchingUtility.Combine(gameobject_array, staticBatchRoot);
    }
}
