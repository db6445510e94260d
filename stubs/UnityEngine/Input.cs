// Stand-in for the Unity engine: Input (mouse, keys, touches), Touch, TouchPhase and KeyCode. Nothing is
// pressed or touched here.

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

		public static int touchCount { get { return 0; } }

		public static Touch[] touches { get { return new Touch[0]; } }

		public static Touch GetTouch(int index)
		{
			throw new System.ArgumentException("Index out of bounds.");
		}

		public static bool anyKey { get { return false; } }

		public static bool GetMouseButton(int button) { return false; }

		public static bool GetMouseButtonDown(int button) { return false; }

		public static bool GetMouseButtonUp(int button) { return false; }

		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
