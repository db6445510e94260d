// Stand-in for the Unity engine: GameObject: its components (AddComponent/GetComponent* with Unity's
// look-up rules), active state with the life cycle it drives, tag and layer, SendMessage/BroadcastMessage by
// reflection, GameObject.Find. A placeholder GameObject (isPlaceholder, for prefabs and scene objects that
// are not in the repo) adds the components asked of it instead of answering null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal Transform m_transform;
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		// a root that is an asset (a loaded prefab), kept out of the scene until instantiated
		internal bool m_asset;
		// set while Instantiate builds a copy: no life cycle until the copy is whole
		internal bool m_building;
		// the root of a copy that Instantiate made
		internal bool m_copy;
		// a part of a prefab that Resources.placeholderChildren describes: of the game's scripts it holds only
		// the one Resources.placeholderScripts names for it
		internal bool m_described;

		// Stand-in only: this object stands for one that is not in the repo (a prefab or scene object).
		public bool isPlaceholder;

		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false, false) { }

		internal GameObject(string name, bool asset, bool building)
		{
			this.name = name;
			m_asset = asset;
			m_building = building;
			m_transform = new Transform();
			m_transform.m_game_object = this;
			m_components.Add(m_transform);
			if (!asset)
				EngineLoop.addRoot(this);
		}

		// A placeholder object: the stand-in's answer for a prefab or scene object that is not in the repo.
		internal static GameObject createPlaceholder(string name, bool asset)
		{
			GameObject go = new GameObject(name, asset, false);
			go.isPlaceholder = true;
			return go;
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_game_object.m_active)
						return false;
				return true;
			}
		}

		internal GameObject rootObject
		{
			get
			{
				Transform t = m_transform;
				while (t.m_parent != null)
					t = t.m_parent;
				return t.m_game_object;
			}
		}

		// in the scene (not an asset), not destroyed, and active: its behaviours get the life cycle
		internal bool isLive
		{
			get
			{
				if (m_destroyed || !activeInHierarchy)
					return false;
				GameObject root = rootObject;
				return !root.m_asset && !root.m_building;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value)
				return;
			m_active = value;
			EngineLoop.refreshTree(this);
		}

		// ---- components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// A script that the code adds to a copy of a prefab is not the prefab's: Unity leaves its fields blank.
		public Component AddComponent(Type componentType)
		{
			bool in_copy = false;
			for (Transform t = m_transform; t != null && !in_copy; t = t.m_parent)
				in_copy = t.m_game_object.m_copy;
			return addComponent(componentType, true, !in_copy);
		}

		internal Component addComponent(Type componentType, bool wake = true, bool fill = true)
		{
			if (m_destroyed)
				return null;
			foreach (RequireComponent requirement in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (requirement.m_Type0 != null && findComponent(requirement.m_Type0) == null)
					addComponent(requirement.m_Type0);
			if (componentType == typeof(RectTransform) && !(m_transform is RectTransform))
				return m_transform.becomeRectTransform();
			if (typeof(Transform).IsAssignableFrom(componentType))
				return m_transform;
			Component component = (Component)Activator.CreateInstance(componentType, true);
			attach(component);
			if (isPlaceholder && fill)
				Placeholders.fillFields(component);
			if (wake)
				EngineLoop.refreshComponent(component);
			return component;
		}

		internal void attach(Component component)
		{
			component.m_game_object = this;
			lock (EngineLoop.s_lock)
				m_components.Add(component);
			if (component is MonoBehaviour behaviour)
				EngineLoop.addBehaviour(behaviour);
		}

		internal Component[] componentsSnapshot()
		{
			lock (EngineLoop.s_lock)
				return m_components.ToArray();
		}

		internal Component findComponent(Type type)
		{
			foreach (Component component in componentsSnapshot())
				if (!component.m_destroyed && type.IsInstanceOfType(component))
					return component;
			return null;
		}

		// On a placeholder, a component asked for and missing is added to it (when it can be made).
		internal Component findOrAddComponent(Type type)
		{
			Component found = findComponent(type);
			if (found == null && isPlaceholder)
				found = Placeholders.addMissing(this, type);
			return found;
		}

		public T GetComponent<T>()
		{
			return (T)(object)findOrAddComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			List<T> results = new List<T>();
			foreach (Component component in componentsSnapshot())
				if (!component.m_destroyed && component is T)
					results.Add((T)(object)component);
			return results.ToArray();
		}

		// self first, then the children depth first; inactive objects only when asked
		void collectInChildren(Type type, bool includeInactive, bool first_only, List<Component> results)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component component in componentsSnapshot())
				if (!component.m_destroyed && type.IsInstanceOfType(component))
				{
					results.Add(component);
					if (first_only)
						return;
				}
			foreach (Transform child in m_transform.childrenSnapshot())
			{
				child.m_game_object.collectInChildren(type, includeInactive, first_only, results);
				if (first_only && results.Count > 0)
					return;
			}
		}

		Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> results = new List<Component>();
			collectInChildren(type, includeInactive, true, results);
			if (results.Count > 0)
				return results[0];
			return isPlaceholder ? Placeholders.addMissingInChild(this, type) : null;
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> results = new List<Component>();
			collectInChildren(type, includeInactive, false, results);
			if (results.Count == 0 && isPlaceholder && (includeInactive || activeInHierarchy))
			{
				Placeholders.addMissingListInChildren(this, type);
				collectInChildren(type, includeInactive, false, results);
			}
			return results.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> results = new List<T>();
			GetComponentsInChildren(includeInactive, results);
			return results.ToArray();
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			foreach (Component component in GetComponentsInChildren(typeof(T), includeInactive))
				results.Add((T)(object)component);
		}

		// self first, then the parents, active objects only
		Component GetComponentInParent(Type type)
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
				if (t.m_game_object.activeInHierarchy)
				{
					Component found = t.m_game_object.findComponent(type);
					if (found != null)
						return found;
				}
			return isPlaceholder ? Placeholders.addMissing(this, type) : null;
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		// ---- messages: every MonoBehaviour of the object that has the method gets it (not on inactive objects)

		bool sendToSelf(string methodName, object value, bool has_value)
		{
			if (!activeInHierarchy || m_destroyed)
				return false;
			bool received = false;
			foreach (Component component in componentsSnapshot())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour == null || behaviour.m_destroyed)
					continue;
				if (EngineLoop.sendMessage(behaviour, methodName, value, has_value))
					received = true;
			}
			return received;
		}

		static void requireReceiver(bool received, string methodName, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, true, options); }

		void SendMessage(string methodName, object value, bool has_value, SendMessageOptions options)
		{
			requireReceiver(sendToSelf(methodName, value, has_value), methodName, options);
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, true, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, false, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { BroadcastMessage(methodName, parameter, true, options); }

		void BroadcastMessage(string methodName, object value, bool has_value, SendMessageOptions options)
		{
			requireReceiver(broadcast(methodName, value, has_value), methodName, options);
		}

		bool broadcast(string methodName, object value, bool has_value)
		{
			bool received = sendToSelf(methodName, value, has_value);
			foreach (Transform child in m_transform.childrenSnapshot())
				if (child.m_game_object.broadcast(methodName, value, has_value))
					received = true;
			return received;
		}

		// ---- finding objects in the scene

		// By name among the active objects of the scene, or by path ("a/b/c", "/root/child") from the roots.
		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string root_name = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject root in EngineLoop.rootsSnapshot())
				{
					if (root.name != root_name || root.m_destroyed)
						continue;
					Transform found = slash < 0 ? root.m_transform : root.m_transform.findExisting(path.Substring(slash + 1));
					if (found != null && found.m_game_object.activeInHierarchy)
						return found.m_game_object;
				}
				return null;
			}
			foreach (GameObject root in EngineLoop.rootsSnapshot())
			{
				GameObject found = root.findActiveByName(name);
				if (found != null)
					return found;
			}
			return null;
		}

		GameObject findActiveByName(string name)
		{
			if (!m_active || m_destroyed)
				return null;
			if (this.name == name)
				return this;
			foreach (Transform child in m_transform.childrenSnapshot())
			{
				GameObject found = child.m_game_object.findActiveByName(name);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
