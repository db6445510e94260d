// Stand-in for the Unity engine: placeholders for what is not in the repo (scenes, prefabs): a component added
// to a placeholder object gets placeholder children for its unset serialized GameObject/Component fields, and
// for the elements of its unset lists and arrays of them (a few, as a prefab's filled-in lists), other lists,
// arrays and strings empty (as Unity's deserialization gives), and a component asked of a placeholder
// is added to it (for a base class, the script whose name begins the object's name, or the one Resources.placeholderScripts
// names); asked in its children, to a child named after the component, and all of them, to list_count such children
// for the game's own scripts (a list of items). A part of a prefab that Resources.placeholderChildren describes holds,
// of the game's scripts, only the one Resources.placeholderScripts names for it, and Resources.placeholderValues
// gives the values its fields hold.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class Placeholders
	{
		// how many levels of components fill their fields with further placeholders
		const int max_depth = 4;
		// how many placeholder elements a list or array of objects gets
		const int list_count = 8;

		// the component types being filled up the chain, so that no type fills itself again
		[ThreadStatic] static List<Type> s_filling;

		static readonly ConcurrentDictionary<Type, Type[]> s_candidates = new ConcurrentDictionary<Type, Type[]>();
		static Type[] s_component_types;
		static int s_assembly_count;

		static bool canMake(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters
				&& type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}

		// every component type that can be made, in the assemblies that use the engine
		static Type[] componentTypes()
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			lock (s_candidates)
			{
				if (s_component_types != null && s_assembly_count == assemblies.Length)
					return s_component_types;
				string engine_name = typeof(Object).Assembly.GetName().Name;
				List<Type> found = new List<Type>();
				foreach (Assembly assembly in assemblies)
				{
					if (assembly.IsDynamic)
						continue;
					bool uses_engine = assembly == typeof(Object).Assembly;
					foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
						if (reference.Name == engine_name)
							uses_engine = true;
					if (!uses_engine)
						continue;
					Type[] types;
					try { types = assembly.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type candidate in types)
						if (candidate != null && canMake(candidate))
							found.Add(candidate);
				}
				s_candidates.Clear();
				s_assembly_count = assemblies.Length;
				s_component_types = found.ToArray();
				return s_component_types;
			}
		}

		// the components that are a type, nearest first (same assembly, fewest steps down, then by name)
		static Type[] candidates(Type type)
		{
			Type[] all = componentTypes();
			return s_candidates.GetOrAdd(type, t =>
			{
				List<Type> found = new List<Type>();
				foreach (Type candidate in all)
					if (t.IsAssignableFrom(candidate))
						found.Add(candidate);
				found.Sort((a, b) =>
				{
					int by_rank = rank(a, t).CompareTo(rank(b, t));
					return by_rank != 0 ? by_rank : string.CompareOrdinal(a.FullName, b.FullName);
				});
				return found.ToArray();
			});
		}

		static int rank(Type candidate, Type type)
		{
			int steps = 0;
			for (Type t = candidate; t != null && t != type; t = t.BaseType)
				steps++;
			return (candidate.Assembly == type.Assembly ? 0 : 1000) + steps;
		}

		static string simpleName(string name)
		{
			StringBuilder simple = new StringBuilder();
			foreach (char c in name.Replace("(Clone)", ""))
				if (char.IsLetterOrDigit(c))
					simple.Append(char.ToLowerInvariant(c));
			return simple.ToString();
		}

		// The component that a placeholder object asked for a type gets. The prefab would say which script it
		// carries; without it, the one whose name begins the object's name ("DLGSettingLit" -> DlgSetting) is
		// taken, else the type itself, else (an abstract class or an interface) its nearest concrete component.
		// The prefab's word is Resources.placeholderScripts' for the object's name or, for an object at, for the end of
		// its path ("PARENT/NAME").
		internal static Type concreteType(Type type, string object_name, Transform at = null)
		{
			Type script;
			string key = object_name.Replace("(Clone)", "");
			for (Transform t = at; ; t = t.m_parent)
			{
				if (Resources.placeholderScripts.TryGetValue(key, out script) && type.IsAssignableFrom(script))
					return script;
				if (t == null || t.m_parent == null)
					break;
				key = t.m_parent.m_game_object.name.Replace("(Clone)", "") + "/" + key;
			}
			Type[] found = candidates(type);
			string wanted = simpleName(object_name);
			Type best = null;
			int best_length = 2;
			foreach (Type candidate in found)
			{
				string candidate_name = simpleName(candidate.Name);
				if (candidate_name.Length > best_length && wanted.StartsWith(candidate_name, StringComparison.Ordinal))
				{
					best = candidate;
					best_length = candidate_name.Length;
				}
			}
			if (best != null)
				return best;
			if (canMake(type))
				return type;
			return found.Length > 0 ? found[0] : null;
		}

		// A component that a placeholder makes stands for one that the prefab held all along: in a copy of a
		// prefab, it was woken when the copy was made, so it has had its Awake even where it is hidden now; made
		// while the copy is being woken, it wakes in its turn, after the one whose Awake asked for it.
		static Component made(GameObject go, Type type)
		{
			// the children that the prefab holds under a script of this kind, which its Awake looks up by name
			string[] children;
			if (Resources.placeholderChildren.TryGetValue(type.Name, out children))
				foreach (string child in children)
					go.m_transform.Find(child);
			if (Resources.placeholderRects.Contains(type))
				go.addComponent(typeof(RectTransform));
			Component component = EngineLoop.addWhileWaking(go, type);
			if (component == null)
				EngineLoop.wake(go, () => awakenInCopy(component = go.addComponent(type)));
			return component;
		}

		internal static void awakenInCopy(Component component)
		{
			GameObject go = component.gameObject;
			if (component is MonoBehaviour behaviour && !go.activeInHierarchy && !go.rootObject.m_building)
				for (Transform t = go.m_transform; t != null; t = t.m_parent)
					if (t.m_game_object.m_copy)
					{
						EngineLoop.awaken(behaviour);
						break;
					}
		}

		// an engine or UI plug-in component (a renderer, a collider, a sprite), not one of the game's scripts
		static bool isPart(Type type)
		{
			return type.Assembly == typeof(Object).Assembly || type.Assembly.GetName().Name == "tk2d";
		}

		// whether the object can hold the component: a described part of a prefab holds, of the game's scripts,
		// only the one placeholderScripts names for it
		static bool holds(GameObject go, Type concrete)
		{
			Type script;
			return !go.m_described || isPart(concrete)
				|| Resources.placeholderScripts.TryGetValue(go.name.Replace("(Clone)", ""), out script) && script == concrete;
		}

		// What a placeholder answers when a component is missing: the component, added to it.
		internal static Component addMissing(GameObject go, Type type)
		{
			Type concrete = concreteType(type, go.name, go.m_transform);
			return concrete == null || !holds(go, concrete) ? null : made(go, concrete);
		}

		// What a placeholder answers when no child has the component: the component, on a child named after it
		// (a prefab keeps it on a part of its own, which the code may hide without hiding the whole).
		internal static Component addMissingInChild(GameObject go, Type type)
		{
			Type concrete = concreteType(type, go.name, go.m_transform);
			if (concrete == null || !holds(go, concrete))
				return null;
			GameObject part = (go.m_transform.findExisting(concrete.Name) ?? go.m_transform.addPlaceholderChild(concrete.Name)).m_game_object;
			return part.findComponent(concrete) ?? made(part, concrete);
		}

		// What a placeholder answers when no child has the components: the game's own scripts are a prefab's list
		// of items, list_count of them (or as many as Resources.placeholderListCounts gives for "OBJECT/Component")
		// on children named after the component; an engine or UI plug-in component
		// (a renderer, a collider, a sprite) is a part, one on a child named after it.
		internal static void addMissingListInChildren(GameObject go, Type type)
		{
			Type concrete = concreteType(type, go.name, go.m_transform);
			if (concrete == null || !holds(go, concrete))
				return;
			if (isPart(concrete))
			{
				addMissingInChild(go, type);
				return;
			}
			// the copies of a prefab that carries the script (Resources.placeholderScripts) are the list
			bool copies = false;
			foreach (Transform child in go.m_transform.childrenSnapshot())
			{
				Type script;
				if (Resources.placeholderScripts.TryGetValue(child.name.Replace("(Clone)", ""), out script) && concrete.IsAssignableFrom(script))
				{
					made(child.m_game_object, script);
					copies = true;
				}
			}
			int count = tableCount(go.m_transform, concrete.Name) ?? list_count;
			for (int i = 0; i < count && !copies; i++)
				made(go.m_transform.addPlaceholderChild(concrete.Name + "[" + i + "]").m_game_object, concrete);
		}

		internal static void fillFields(Component component)
		{
			if (component is Transform)
				return;
			if (s_filling == null)
				s_filling = new List<Type>();
			if (s_filling.Count >= max_depth)
				return;
			s_filling.Add(component.GetType());
			try
			{
				foreach (FieldInfo field in Cloner.serializedFields(component.GetType()))
				{
					object value;
					if (prefabValue(component, field, out value))
						field.SetValue(component, value);
					else
						fillField(component, field);
				}
			}
			finally
			{
				s_filling.RemoveAt(s_filling.Count - 1);
			}
		}

		static void fillField(Component component, FieldInfo field)
		{
			Type type = field.FieldType;
			object value = field.GetValue(component);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if ((Object)value != null)
					return;
				object made = isLink(component, field.Name) ? linked(component, type, field.Name) : placeholder(component, type, field.Name);
				if (made != null)
					field.SetValue(component, made);
				return;
			}
			Type element = type.IsArray && type.GetArrayRank() == 1 ? type.GetElementType()
				: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			// a list that the code starts empty holds what the prefab holds where Resources.placeholderListCounts says
			int? counted = element == null ? null : tableCount(component.transform, component.GetType().Name + "." + field.Name);
			if (value != null && !(counted != null && ((System.Collections.IList)value).Count == 0))
				return;
			if (element != null && (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element)))
			{
				// a list of objects that the code leaves unset is filled in the prefab: list_count placeholders
				int count = counted ?? list_count;
				Array items = Array.CreateInstance(element, count);
				for (int i = 0; i < count; i++)
					items.SetValue(placeholder(component, element, field.Name + "[" + i + "]"), i);
				field.SetValue(component, type.IsArray ? items : Activator.CreateInstance(type, items));
				return;
			}
			if (type == typeof(string))
				field.SetValue(component, "");
			else if (element != null)
			{
				// other lists: empty, or as many default values as the table says (a prefab's positions, say)
				Array items = Array.CreateInstance(element, counted ?? 0);
				field.SetValue(component, type.IsArray ? items : Activator.CreateInstance(type, items));
			}
		}

		// the value that Resources.placeholderValues gives the field in the prefab the component is in
		static bool prefabValue(Component component, FieldInfo field, out object value)
		{
			return prefabValue(component.transform, component.GetType().Name + "." + field.Name, out value);
		}

		// the value of "Component.member" of the object at t in the prefab it is in
		internal static bool prefabValue(Transform start, string key, out object value)
		{
			Transform prefab;
			return pathEntry(Resources.placeholderValues, start, key, out value, out prefab);
		}

		// The entry of a Resources table for "PREFAB/PATH/" + key, PATH down from PREFAB (the prefab or scene part
		// that the object at start is in) to that object, and the object PREFAB names.
		static bool pathEntry<T>(Dictionary<string, T> table, Transform start, string key, out T value, out Transform prefab)
		{
			for (prefab = start; prefab != null; prefab = prefab.m_parent)
			{
				key = prefab.m_game_object.name.Replace("(Clone)", "") + "/" + key;
				if (table.TryGetValue(key, out value))
					return true;
			}
			value = default(T);
			return false;
		}

		// The count that Resources.placeholderListCounts gives for "OBJECT/" + what; null when none.
		static int? tableCount(Transform from, string what)
		{
			int count;
			return tableEntry(Resources.placeholderListCounts, from, what, out count) ? count : (int?)null;
		}

		// The entry of a Resources table for "OBJECT/" + what, OBJECT being the object from or one above it (the
		// prefab or scene part it is in).
		static bool tableEntry<T>(Dictionary<string, T> table, Transform from, string what, out T value)
		{
			string key = "/" + what;
			for (Transform found = from; found != null; found = found.m_parent)
				if (table.TryGetValue(found.m_game_object.name.Replace("(Clone)", "") + key, out value))
					return true;
			value = default(T);
			return false;
		}

		// Whether Resources.placeholderLinks names the field for some part: a field that the prefabs set only where
		// they link it (a control's message target), empty elsewhere.
		static bool isLink(Component component, string field_name)
		{
			string what = "/" + component.GetType().Name + "." + field_name;
			foreach (string key in Resources.placeholderLinks.Keys)
				if (key.EndsWith(what, StringComparison.Ordinal))
					return true;
			return false;
		}

		// The other part of the prefab that the field points at, where Resources.placeholderLinks names it (its path
		// from the prefab), or null.
		static object linked(Component component, Type type, string field_name)
		{
			string path;
			Transform prefab;
			if (!pathEntry(Resources.placeholderLinks, component.transform, component.GetType().Name + "." + field_name, out path, out prefab))
				return null;
			GameObject go = prefab.Find(path).gameObject;
			return type == typeof(GameObject) ? go : (object)go.findOrAddComponent(type);
		}

		// The child object of that name, or its component of that type (null when none can be made).
		static object placeholder(Component component, Type type, string name)
		{
			if (type == typeof(GameObject))
				return child(component, name).gameObject;
			Type concrete = concreteType(type, name);
			if (concrete == null || s_filling.Contains(concrete))
				return null;
			GameObject go = child(component, name).gameObject;
			return go.findComponent(concrete) ?? made(go, concrete);
		}

		// the child named after the field: the one there, or a new placeholder
		static Transform child(Component component, string name)
		{
			Transform parent = component.transform;
			return parent.findExisting(name) ?? parent.addPlaceholderChild(name);
		}
	}
}
