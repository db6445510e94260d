// Stand-in for the Unity engine: LayerMask, the layer-name table and bit masks of layers.
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; the project's own layers (set in the editor, not in the repo) get the
		// next free user layer (8..31) the first time their name is asked for.
		static readonly string[] s_names = new string[32] {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };
		static readonly object s_lock = new object();

		int m_Mask;

		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			lock (s_lock)
			{
				for (int i = 0; i < s_names.Length; i++)
				{
					if (s_names[i] == layerName)
						return i;
				}
				for (int i = 8; i < s_names.Length; i++)
				{
					if (s_names[i].Length == 0)
					{
						s_names[i] = layerName;
						return i;
					}
				}
			}
			return -1;
		}

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= s_names.Length)
				return "";
			lock (s_lock)
				return s_names[layer];
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer != -1)
					mask |= 1 << layer;
			}
			return mask;
		}
	}
}
