// Stand-in for the Unity engine: AssetBundle. No bundle content is in the repo, so every asset asked of a
// bundle is a placeholder named after the asset (see Resources): a prefab is a placeholder GameObject kept out
// of the scene, other engine objects are blank values of their type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

		// Stand-in only: a bundle is made with its name (WWW.assetBundle makes them).
		public AssetBundle() { }

		public Object mainAsset { get { return LoadAsset(name, typeof(GameObject)); } }

		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

		// The same object for the same name, as Unity gives.
		public Object LoadAsset(string name, Type type)
		{
			string asset_name = Path.GetFileNameWithoutExtension(name);
			string key = asset_name + "|" + type.FullName;
			lock (m_assets)
			{
				Object asset;
				if (!m_assets.TryGetValue(key, out asset) || asset == null)
				{
					asset = Resources.placeholderAsset(asset_name, type);
					m_assets[key] = asset;
				}
				return asset;
			}
		}

		// With true the assets loaded from the bundle are destroyed too (their instances stay).
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				lock (m_assets)
				{
					foreach (Object asset in m_assets.Values)
						if (asset != null)
							EngineLoop.destroyNow(asset is Component ? ((Component)asset).gameObject : asset);
					m_assets.Clear();
				}
			m_destroyed = true;
		}
	}
}
