// Stand-in for the Unity engine: Caching, the asset bundle cache. A bundle version counts as cached once
// WWW.LoadFromCacheOrDownload has downloaded it whole in this run; ClearCache forgets them all.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Caching
	{
		static readonly HashSet<string> s_cached = new HashSet<string>();

		public static bool IsVersionCached(string url, int version)
		{
			lock (s_cached)
				return s_cached.Contains(version + "|" + url);
		}

		public static bool ClearCache()
		{
			lock (s_cached)
				s_cached.Clear();
			return true;
		}

		internal static void add(string url, int version)
		{
			lock (s_cached)
				s_cached.Add(version + "|" + url);
		}
	}
}
