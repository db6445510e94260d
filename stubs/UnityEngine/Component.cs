// Stand-in for the Unity engine: Component (what is attached to a GameObject, with the GameObject's lookups
// forwarded) and Behaviour (a component that can be enabled), plus SendMessageOptions.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public class Component : Object
	{
		internal GameObject m_game_object;

		public GameObject gameObject { get { return m_game_object; } }
		public Transform transform { get { return m_game_object == null ? null : m_game_object.transform; } }

		internal override string getName() { return m_game_object == null ? base.getName() : m_game_object.name; }
		internal override void setName(string value)
		{
			if (m_game_object == null)
				base.setName(value);
			else
				m_game_object.name = value;
		}

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void GetComponentsInChildren<T>(List<T> results) { gameObject.GetComponentsInChildren<T>(results); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObject.GetComponentsInChildren<T>(includeInactive, result); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { gameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				onEnabledChanged();
			}
		}

		internal virtual void onEnabledChanged() { }

		// Instantiate sets the copy's state before it has a life cycle.
		internal void setEnabledQuietly(bool value) { m_enabled = value; }
	}
}
