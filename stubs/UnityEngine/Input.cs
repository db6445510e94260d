// Stand-in for the Unity engine: Input (mouse, keys, touches), Touch, TouchPhase and KeyCode. Nothing is
// pressed here; the screen is touched where a host sets its touches (SetTouches, stand-in only).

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
		public static bool touchSupported { get { return true; } }
		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition { get { return Vector3.zero; } }

		static readonly object s_lock = new object();
		static Touch[] s_touches = new Touch[0];

		public static int touchCount { get { lock (s_lock) return s_touches.Length; } }

		public static Touch[] touches { get { lock (s_lock) return (Touch[])s_touches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			lock (s_lock)
			{
				if (index < 0 || index >= s_touches.Length)
					throw new System.ArgumentException("Index out of bounds.");
				return s_touches[index];
			}
		}

		// Stand-in only: the touches on the screen from now on (none when called with nothing).
		public static void SetTouches(params Touch[] touches)
		{
			lock (s_lock)
				s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}

		public static bool anyKey { get { return false; } }

		public static bool GetMouseButton(int button) { return false; }

		public static bool GetMouseButtonDown(int button) { return false; }

		public static bool GetMouseButtonUp(int button) { return false; }

		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
