// Stand-in for the Unity engine: Input (mouse, keys, touches), Touch, TouchPhase and KeyCode. Nothing is
// pressed or touched unless a host or test sets it with the stand-in-only setters SetMouse, SetKey and SetTouches.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// A button or key that went down or up; the change is reported by Get*Down/Get*Up during the
		// frame (Time.frameCount) in which it is first asked about.
		class Press
		{
			public bool held;
			public bool changed;
			public int seen_frame = -1;

			public void set(bool down)
			{
				if (held == down)
					return;
				held = down;
				changed = true;
				seen_frame = -1;
			}

			bool changedThisFrame()
			{
				if (!changed)
					return false;
				if (seen_frame == -1)
					seen_frame = Time.frameCount;
				if (seen_frame == Time.frameCount)
					return true;
				changed = false;
				return false;
			}

			public bool down { get { return changedThisFrame() && held; } }
			public bool up { get { return changedThisFrame() && !held; } }
		}

		static readonly object s_lock = new object();
		static readonly Press[] s_mouse = new Press[] { new Press(), new Press(), new Press() };
		static readonly Dictionary<KeyCode, Press> s_keys = new Dictionary<KeyCode, Press>();
		static Touch[] s_touches = new Touch[0];

		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount
		{
			get { lock (s_lock) return s_touches.Length; }
		}

		public static Touch[] touches
		{
			get { lock (s_lock) return (Touch[])s_touches.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			lock (s_lock)
				return s_touches[index];
		}

		public static bool anyKey
		{
			get
			{
				lock (s_lock)
				{
					foreach (Press p in s_mouse)
					{
						if (p.held)
							return true;
					}
					foreach (Press p in s_keys.Values)
					{
						if (p.held)
							return true;
					}
					return false;
				}
			}
		}

		public static bool GetMouseButton(int button)
		{
			lock (s_lock)
				return s_mouse[button].held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			lock (s_lock)
				return s_mouse[button].down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			lock (s_lock)
				return s_mouse[button].up;
		}

		public static bool GetKey(KeyCode key)
		{
			lock (s_lock)
				return keyPress(key).held;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			lock (s_lock)
				return keyPress(key).down;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			lock (s_lock)
				return keyPress(key).up;
		}

		static Press keyPress(KeyCode key)
		{
			Press p;
			if (!s_keys.TryGetValue(key, out p))
			{
				p = new Press();
				s_keys[key] = p;
			}
			return p;
		}

		// Stand-in only: moves the mouse and sets whether its left button (0) is held.
		public static void SetMouse(Vector3 position, bool leftButtonHeld)
		{
			lock (s_lock)
			{
				mousePosition = position;
				s_mouse[0].set(leftButtonHeld);
			}
		}

		// Stand-in only: presses (true) or releases (false) a key.
		public static void SetKey(KeyCode key, bool held)
		{
			lock (s_lock)
				keyPress(key).set(held);
		}

		// Stand-in only: the touches on the screen from now on (none when called with nothing).
		public static void SetTouches(params Touch[] touches)
		{
			lock (s_lock)
				s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}
	}
}
