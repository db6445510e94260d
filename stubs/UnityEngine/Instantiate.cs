// Stand-in for the Unity engine: how Instantiate copies objects: a GameObject with its whole tree, every
// component, and the components' serialized fields (Unity's rules: public or [SerializeField], not
// [NonSerialized]; the engine's own components keep all their values), with references inside the copied tree
// pointed at the copies.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		// nested [Serializable] values are copied this deep, as Unity's serializer does
		const int max_value_depth = 10;

		internal static Object instantiate(Object original, Transform parent, bool world_space, bool has_position, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (go == null && component == null)
			{
				Object copy = original.memberwiseCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? component.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = cloneNode(source, map, pairs);
			clone.name = source.name + "(Clone)";
			clone.m_copy = true;
			// a copy of an empty object (no component but its Transform, no child) stands for a prefab not in the repo
			bool of_placeholder = source.m_components.Count == 1 && source.m_transform.m_children.Count == 0;
			clone.isPlaceholder |= of_placeholder;
			foreach (KeyValuePair<Component, Component> pair in pairs)
				copyFields(pair.Key, pair.Value, map);
			if (of_placeholder)
				Resources.addComponents(clone, source.name);

			Transform clone_transform = clone.m_transform;
			if (parent == null || world_space)
			{
				clone_transform.localPosition = source.m_transform.position;
				clone_transform.localRotation = source.m_transform.rotation;
			}
			clone.m_asset = false;
			if (parent == null)
				EngineLoop.addRoot(clone);
			else
				clone_transform.SetParent(parent, world_space);
			if (has_position)
			{
				clone_transform.position = position;
				clone_transform.rotation = rotation;
			}
			clone.m_building = false;
			EngineLoop.wake(clone, () => EngineLoop.refreshTree(clone));
			return go != null ? clone : (Object)map[component];
		}

		static GameObject cloneNode(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(source.name, true, true);
			copy.m_active = source.m_active;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isStatic = source.isStatic;
			copy.isPlaceholder = source.isPlaceholder;
			copy.m_described = source.m_described;
			map[source] = copy;

			RectTransform source_rect = source.m_transform as RectTransform;
			if (source_rect != null)
				copy.m_transform.becomeRectTransform().copyRectFrom(source_rect);
			copy.m_transform.copyLocalFrom(source.m_transform);
			map[source.m_transform] = copy.m_transform;

			foreach (Component component in source.componentsSnapshot())
			{
				if (component.m_destroyed || component is Transform)
					continue;
				Component component_copy = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.attach(component_copy);
				map[component] = component_copy;
				pairs.Add(new KeyValuePair<Component, Component>(component, component_copy));
			}

			foreach (Transform child in source.m_transform.childrenSnapshot())
			{
				if (child.m_destroyed)
					continue;
				GameObject child_copy = cloneNode(child.m_game_object, map, pairs);
				lock (EngineLoop.s_lock)
				{
					child_copy.m_transform.m_parent = copy.m_transform;
					copy.m_transform.m_children.Add(child_copy.m_transform);
				}
				child_copy.m_asset = false;
				child_copy.m_building = false;
			}
			return copy;
		}

		static void copyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			Behaviour behaviour = source as Behaviour;
			if (behaviour != null)
				((Behaviour)copy).setEnabledQuietly(behaviour.enabled);
			foreach (FieldInfo field in copiedFields(source.GetType()))
				field.SetValue(copy, copyValue(field.GetValue(source), map, 0));
		}

		static object copyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null)
				return null;
			Object engine_object = value as Object;
			if (engine_object != null)
			{
				object mapped;
				return map.TryGetValue(engine_object, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsValueType || type == typeof(string) || depth >= max_value_depth)
				return value;
			Array array = value as Array;
			if (array != null)
			{
				if (array.Rank != 1)
					return value;
				Array array_copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					array_copy.SetValue(copyValue(array.GetValue(i), map, depth + 1), i);
				return array_copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list_copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list_copy.Add(copyValue(item, map, depth + 1));
				return list_copy;
			}
			if (isSerializableClass(type))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo field in serializedFields(type))
					field.SetValue(copy, copyValue(field.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}

		static bool isSerializableClass(Type type)
		{
			return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type)
				&& type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(type);
		}

		// the field types that Unity's serializer keeps
		static bool isSerializableType(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
				return true;
			if (typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return type.GetArrayRank() == 1 && !type.GetElementType().IsArray && isSerializableType(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return isSerializableType(type.GetGenericArguments()[0]);
			return isSerializableClass(type) && !type.IsGenericType;
		}

		static readonly ConcurrentDictionary<Type, FieldInfo[]> s_serialized = new ConcurrentDictionary<Type, FieldInfo[]>();
		static readonly ConcurrentDictionary<Type, FieldInfo[]> s_copied = new ConcurrentDictionary<Type, FieldInfo[]>();

		static bool isEngineBase(Type type)
		{
			return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(object);
		}

		// The serialized fields of the game's own types: public or [SerializeField], not [NonSerialized].
		internal static FieldInfo[] serializedFields(Type type)
		{
			return s_serialized.GetOrAdd(type, t =>
			{
				List<FieldInfo> fields = new List<FieldInfo>();
				for (Type level = t; level != null && !isEngineBase(level); level = level.BaseType)
				{
					if (level.Assembly == typeof(Object).Assembly)
						continue;
					foreach (FieldInfo field in level.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly && !field.IsLiteral
							&& isSerializableType(field.FieldType))
							fields.Add(field);
				}
				return fields.ToArray();
			});
		}

		// What Instantiate copies: every field of the engine's own components, the serialized ones of the rest.
		static FieldInfo[] copiedFields(Type type)
		{
			return s_copied.GetOrAdd(type, t =>
			{
				List<FieldInfo> fields = new List<FieldInfo>(serializedFields(t));
				for (Type level = t; level != null && !isEngineBase(level); level = level.BaseType)
					if (level.Assembly == typeof(Object).Assembly)
						foreach (FieldInfo field in level.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
							if (!field.IsLiteral)
								fields.Add(field);
				return fields.ToArray();
			});
		}
	}
}
