// Stand-in for the Unity engine: Transform (the object hierarchy: parent, children, Find by path, sibling
// order; local and world position, rotation and scale computed for real) and RectTransform (its UI values).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_local_position = Vector3.zero;
		Quaternion m_local_rotation = Quaternion.identity;
		Vector3 m_local_scale = Vector3.one;

		internal Transform() { }

		internal Transform[] childrenSnapshot()
		{
			lock (EngineLoop.s_lock)
				return m_children.ToArray();
		}

		// ---- hierarchy

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, m_parent))
				return;
			Vector3 world_position = position;
			Quaternion world_rotation = rotation;
			Vector3 world_scale = lossyScale;
			GameObject go = m_game_object;
			lock (EngineLoop.s_lock)
			{
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				m_parent = parent;
				if (parent != null)
					parent.m_children.Add(this);
			}
			// the asset flag only counts on a root: an object taken out of its parent is in the scene
			go.m_asset = false;
			if (parent == null)
				EngineLoop.addRoot(go);
			else
				EngineLoop.removeRoot(go);
			if (worldPositionStays)
			{
				position = world_position;
				rotation = world_rotation;
				Vector3 parent_scale = parent == null ? Vector3.one : parent.lossyScale;
				m_local_scale = new Vector3(divide(world_scale.x, parent_scale.x), divide(world_scale.y, parent_scale.y), divide(world_scale.z, parent_scale.z));
			}
			EngineLoop.refreshTree(go);
		}

		static float divide(float a, float b) { return b == 0f ? 0f : a / b; }

		public int childCount { get { lock (EngineLoop.s_lock) return m_children.Count; } }

		public Transform GetChild(int index) { lock (EngineLoop.s_lock) return m_children[index]; }

		public IEnumerator GetEnumerator() { return childrenSnapshot().GetEnumerator(); }

		// A direct child by name for each part of the path ("a/b/c"), inactive ones included.
		// On a placeholder a missing child is made (a placeholder too).
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform child = t.findChild(part);
				if (child == null)
				{
					if (!t.m_game_object.isPlaceholder)
						return null;
					child = t.addPlaceholderChild(part);
				}
				t = child;
			}
			return t;
		}

		// Find without making placeholders.
		internal Transform findExisting(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0)
					continue;
				t = t.findChild(part);
				if (t == null)
					return null;
			}
			return t;
		}

		Transform findChild(string name)
		{
			foreach (Transform child in childrenSnapshot())
				if (!child.m_destroyed && child.m_game_object.name == name)
					return child;
			return null;
		}

		// a new placeholder child, where Resources.placeholderValues puts it ("PATH/Transform.localPosition")
		internal Transform addPlaceholderChild(string name)
		{
			GameObject child = GameObject.createPlaceholder(name, true);
			child.m_transform.SetParent(this, false);
			object position;
			if (Placeholders.prefabValue(child.m_transform, "Transform.localPosition", out position))
				child.m_transform.localPosition = (Vector3)position;
			return child.m_transform;
		}

		// Adding a RectTransform to an object replaces its Transform, as Unity does.
		internal RectTransform becomeRectTransform()
		{
			RectTransform rect = new RectTransform();
			rect.m_game_object = m_game_object;
			rect.m_local_position = m_local_position;
			rect.m_local_rotation = m_local_rotation;
			rect.m_local_scale = m_local_scale;
			lock (EngineLoop.s_lock)
			{
				rect.m_parent = m_parent;
				if (m_parent != null)
					m_parent.m_children[m_parent.m_children.IndexOf(this)] = rect;
				rect.m_children.AddRange(m_children);
				foreach (Transform child in m_children)
					child.m_parent = rect;
				m_children.Clear();
				m_game_object.m_components[m_game_object.m_components.IndexOf(this)] = rect;
				m_game_object.m_transform = rect;
			}
			m_destroyed = true;
			return rect;
		}

		internal void copyLocalFrom(Transform original)
		{
			m_local_position = original.m_local_position;
			m_local_rotation = original.m_local_rotation;
			m_local_scale = original.m_local_scale;
		}

		// ---- local values

		public Vector3 localPosition { get { return m_local_position; } set { m_local_position = value; } }
		public Quaternion localRotation { get { return m_local_rotation; } set { m_local_rotation = value; } }
		public Vector3 localScale { get { return m_local_scale; } set { m_local_scale = value; } }

		public Vector3 localEulerAngles
		{
			get { return m_local_rotation.eulerAngles; }
			set { m_local_rotation = Quaternion.Euler(value); }
		}

		// ---- world values

		public Vector3 position
		{
			get { return m_parent == null ? m_local_position : m_parent.TransformPoint(m_local_position); }
			set { m_local_position = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_local_rotation : m_parent.rotation * m_local_rotation; }
			set { m_local_rotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return m_parent == null ? m_local_scale : Vector3.Scale(m_parent.lossyScale, m_local_scale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// ---- conversions between local and world space

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 in_parent = m_local_rotation * Vector3.Scale(m_local_scale, position) + m_local_position;
			return m_parent == null ? in_parent : m_parent.TransformPoint(in_parent);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 in_parent = m_parent == null ? position : m_parent.InverseTransformPoint(position);
			Vector3 unrotated = Quaternion.Inverse(m_local_rotation) * (in_parent - m_local_position);
			return new Vector3(divide(unrotated.x, m_local_scale.x), divide(unrotated.y, m_local_scale.y), divide(unrotated.z, m_local_scale.z));
		}

		// ---- moving

		public void Rotate(Vector3 eulers)
		{
			m_local_rotation = m_local_rotation * Quaternion.Euler(eulers);
		}
	}

	// The UI rectangle values; the rectangle is worked out from the anchors, size and pivot (no layout runs).
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition = Vector2.zero;
		// not set by the code: Unity's defaults, which the rect is worked out from
		internal Vector2 sizeDelta = new Vector2(100f, 100f);
		internal Vector2 pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		public enum Axis { Horizontal, Vertical }

		// Sets the size along the axis that the rect gets with its current anchors.
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			RectTransform parent_rect = m_parent as RectTransform;
			int i = (int)axis;
			float parent_size = parent_rect == null ? 0f : (i == 0 ? parent_rect.rect.width : parent_rect.rect.height);
			sizeDelta[i] = size - parent_size * (anchorMax[i] - anchorMin[i]);
		}

		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta;
				RectTransform parent_rect = m_parent as RectTransform;
				if (parent_rect != null)
				{
					Rect parent_area = parent_rect.rect;
					size = new Vector2(size.x + parent_area.width * (anchorMax.x - anchorMin.x), size.y + parent_area.height * (anchorMax.y - anchorMin.y));
				}
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}

		internal void copyRectFrom(RectTransform original)
		{
			anchorMin = original.anchorMin;
			anchorMax = original.anchorMax;
			anchoredPosition = original.anchoredPosition;
			sizeDelta = original.sizeDelta;
			pivot = original.pivot;
		}
	}
}
