// Stand-in for the Unity engine: Caching, the asset bundle cache. Bundles here are placeholders made on the
// spot, so every version counts as cached and there is nothing to clear.
namespace UnityEngine
{
	public static class Caching
	{
		public static bool IsVersionCached(string url, int version) { return true; }
		public static bool ClearCache() { return true; }
	}
}
