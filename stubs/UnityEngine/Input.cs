// Stand-in for the Unity engine: Input (mouse, keys, touches), Touch, TouchPhase and KeyCode. Nothing is
// pressed; the screen is touched where the host says (SetTouches, stand-in only), and the mouse is where the
// last touch was, as a phone's touches move it.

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

		static Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount { get { return s_touches.Length; } }

		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_touches.Length)
				throw new System.ArgumentException("Index out of bounds.");
			return s_touches[index];
		}

		// Stand-in only: the touches on the screen from now on (none when called with nothing).
		public static void SetTouches(params Touch[] touches)
		{
			s_touches = (Touch[])touches.Clone();
			if (s_touches.Length > 0)
				mousePosition = s_touches[0].position;
		}

		public static bool anyKey { get { return false; } }

		public static bool GetMouseButton(int button) { return false; }

		public static bool GetMouseButtonDown(int button) { return false; }

		public static bool GetMouseButtonUp(int button) { return false; }

		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
