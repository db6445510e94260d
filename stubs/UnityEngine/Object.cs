// Stand-in for the Unity engine: Object, the base of every engine object: names, Unity's null semantics for
// destroyed objects, Destroy/DestroyImmediate, Instantiate (copies the object tree and component fields),
// FindObjectOfType(s).
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		static int s_next_id;

		internal int m_instance_id = Interlocked.Increment(ref s_next_id);
		internal bool m_destroyed;
		string m_name = "";

		public string name { get { return getName(); } set { setName(value); } }

		internal virtual string getName() { return m_name; }
		internal virtual void setName(string value) { m_name = value ?? ""; }

		// a copy of the object as it is (Instantiate of an object that is not a GameObject or component)
		internal Object memberwiseCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_instance_id = Interlocked.Increment(ref s_next_id);
			return copy;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Unity's null: a destroyed object compares equal to null and is false as a bool.
		static bool compare(Object a, Object b)
		{
			bool a_null = ReferenceEquals(a, null);
			bool b_null = ReferenceEquals(b, null);
			if (a_null && b_null)
				return true;
			if (b_null)
				return a.m_destroyed;
			if (a_null)
				return b.m_destroyed;
			return ReferenceEquals(a, b);
		}

		public static implicit operator bool(Object exists) { return !compare(exists, null); }
		public static bool operator ==(Object x, Object y) { return compare(x, y); }
		public static bool operator !=(Object x, Object y) { return !compare(x, y); }

		public override bool Equals(object other)
		{
			Object other_object = other as Object;
			if (other_object == null && other != null && !(other is Object))
				return false;
			return compare(this, other_object);
		}

		public override int GetHashCode() { return m_instance_id; }

		// Destruction: requested now, carried out by the frame loop at the end of the frame (or after t seconds).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed)
				return;
			EngineLoop.requestDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed)
				return;
			EngineLoop.destroyNow(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.instantiate(original, null, false, true, position, rotation);
		}

		// Under parent keeping the original's local values (or its world ones with instantiateInWorldSpace).
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
		{
			return (T)Cloner.instantiate(original, parent, instantiateInWorldSpace, false, Vector3.zero, Quaternion.identity);
		}

		// Only objects in the scene that are active in the hierarchy, as Unity does.
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object found in EngineLoop.findObjects(type, true))
				return found;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineLoop.findObjects(type, false).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = EngineLoop.findObjects(typeof(T), false);
			T[] result = new T[found.Count];
			for (int i = 0; i < found.Count; i++)
				result[i] = (T)found[i];
			return result;
		}
	}
}
