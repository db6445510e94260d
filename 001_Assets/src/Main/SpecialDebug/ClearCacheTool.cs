/*
 * Static debug actions that write a log line; clearCache then empties Unity's Caching store.
 */
using UnityEngine;

public class ClearCacheTool : MonoBehaviour
{
    public static void clearCache()
    {
        Dbg.log("ClearCacheTool.clearCache()", true);
        Caching.ClearCache();
    }

    public static void unloadUnusedAssets()
    {
        Dbg.log("ClearCacheTool.unloadUnusedAssets()", true);
    }
}
