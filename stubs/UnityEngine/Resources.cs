// Stand-in for the Unity engine: Resources and TextAsset. Resources.Load gives the game's real data files
// (Resources/<path>.* beside the program, copied there by the game project) as TextAssets, and for what is not
// in the repo a placeholder: a prefab is a placeholder GameObject named after the path, kept out of the scene
// until instantiated; art and sounds are blank values of their type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;

		internal TextAsset(byte[] bytes) { m_bytes = bytes; }

		public byte[] bytes { get { return m_bytes; } }

		public string text
		{
			get
			{
				using (StreamReader reader = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true))
					return reader.ReadToEnd();
			}
		}

		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		// Stand-in only: what a prefab that is not in the repo holds where its name does not tell (the example
		// player, which plays the prefabs' part, fills these in): the script a placeholder of that name (or of a path
		// ending so, "PARENT/NAME") carries,
		// the children (paths) it is made with (the prefab and those children then hold, of the game's scripts, only
		// the one placeholderScripts names for each; a script's name: the children under the script),
		public static readonly Dictionary<string, Type> placeholderScripts = new Dictionary<string, Type>();
		public static readonly Dictionary<string, string[]> placeholderChildren = new Dictionary<string, string[]>();
		// the scripts its parts carry that no code asks for (child path, "" for the prefab itself; script; also on a copy
		// of an empty object of that name, a prefab not in the repo),
		public static readonly Dictionary<string, KeyValuePair<string, Type>[]> placeholderComponents = new Dictionary<string, KeyValuePair<string, Type>[]>();
		// the values its components' fields hold: "PREFAB/PATH/Component.field" -> value (PATH down to the component's
		// object; the names without "(Clone)"; "PREFAB/PATH/Transform.localPosition" places a placeholder child),
		public static readonly Dictionary<string, object> placeholderValues = new Dictionary<string, object>();
		// and how many items a list of its components holds where that is not the placeholders' few:
		// "PREFAB/Component.field" -> count (a list of values too: that many default values), and
		// "PART/Component" -> how many of a script's items a part (or the prefab it is in) holds (GetComponentsInChildren)
		public static readonly Dictionary<string, int> placeholderListCounts = new Dictionary<string, int>();
		// the other part of the prefab that a field points at: "PREFAB/PATH/Component.field" -> its path in PREFAB
		// (a field named here for some part points nowhere where it is not: a control's message target),
		public static readonly Dictionary<string, string> placeholderLinks = new Dictionary<string, string>();
		// and the scripts that sit on a UI rectangle in their prefabs: a placeholder given one is a RectTransform
		public static readonly HashSet<Type> placeholderRects = new HashSet<Type>();

		public static Object Load(string path) { return load(path, null); }

		// The same object for the same path, as Unity gives.
		static Object load(string path, Type type)
		{
			string key = path + "|" + (type == null ? "" : type.FullName);
			lock (s_loaded)
			{
				Object loaded;
				if (s_loaded.TryGetValue(key, out loaded) && loaded != null)
					return loaded;
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (type == null || type == typeof(Object) || type == typeof(TextAsset))
				{
					string file = findFile(path);
					if (file != null)
					{
						loaded = new TextAsset(File.ReadAllBytes(file));
						loaded.name = name;
					}
				}
				if (loaded == null)
					loaded = placeholderAsset(name, type ?? guessType(path));
				s_loaded[key] = loaded;
				return loaded;
			}
		}

		// An untyped load cannot say what it wants: from a folder of sounds it is a sound, else a prefab.
		static Type guessType(string path)
		{
			string lower = path.ToLowerInvariant();
			if (lower.Contains("sound") || lower.Contains("audio") || lower.Contains("music"))
				return typeof(Object).Assembly.GetType("UnityEngine.AudioClip") ?? typeof(GameObject);
			return typeof(GameObject);
		}

		// Resources/<path>.<any extension> under the program's folder, names matched without regard to case.
		static string findFile(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				if (!Directory.Exists(folder))
					return null;
				string next = null;
				foreach (string directory in Directory.GetDirectories(folder))
					if (string.Equals(Path.GetFileName(directory), parts[i], StringComparison.OrdinalIgnoreCase))
					{
						next = directory;
						break;
					}
				if (next == null)
					return null;
				folder = next;
			}
			if (!Directory.Exists(folder))
				return null;
			string[] files = Directory.GetFiles(folder);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
				if (string.Equals(Path.GetFileNameWithoutExtension(file), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)
					&& !file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
					return file;
			return null;
		}

		// A prefab or component asks for a placeholder GameObject (an asset: out of the scene), other engine
		// objects (textures, sounds, materials, ...) are blank values of their type.
		internal static Object placeholderAsset(string name, Type type)
		{
			if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = GameObject.createPlaceholder(name, true);
				string[] children;
				if (placeholderChildren.TryGetValue(name, out children))
				{
					go.m_described = true;
					foreach (string child in children)
						for (Transform t = go.m_transform.Find(child); t != go.m_transform; t = t.m_parent)
							t.m_game_object.m_described = true;
				}
				addComponents(go, name);
				if (type != null && typeof(Component).IsAssignableFrom(type))
					return go.findOrAddComponent(type);
				return go;
			}
			Object blank;
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				blank = (Object)Activator.CreateInstance(type, true);
			else
				blank = (Object)RuntimeHelpers.GetUninitializedObject(type);
			blank.name = name;
			return blank;
		}

		// The scripts that placeholderComponents names for the parts of the prefab of that name, added to go.
		internal static void addComponents(GameObject go, string name)
		{
			KeyValuePair<string, Type>[] components;
			if (placeholderComponents.TryGetValue(name, out components))
				foreach (KeyValuePair<string, Type> component in components)
					(component.Key.Length == 0 ? go.m_transform : go.m_transform.Find(component.Key)).m_game_object.findOrAddComponent(component.Value);
		}

		internal static void reset()
		{
			lock (s_loaded)
			{
				foreach (Object loaded in s_loaded.Values)
					if (!ReferenceEquals(loaded, null))
						EngineLoop.destroyNow(loaded is Component ? ((Component)loaded).gameObject : loaded);
				s_loaded.Clear();
			}
		}
	}
}
