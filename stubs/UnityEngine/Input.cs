// Stand-in for the Unity engine: Input (mouse, keys, touches), Touch, TouchPhase and KeyCode. No key is
// pressed; the screen is touched where the host says (SetTouches, stand-in only), and, as on a phone, the
// first touch is the mouse: its button 0 goes down in the frame the touch begins, is held while it lasts and
// goes up in the frame it ends, and the mouse is where the last touch was.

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
		// the frames in which button 0 goes down and up: the next frame after the host's change of the touches
		static int s_down_frame = -1;
		static int s_up_frame = -1;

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
			if (s_touches.Length == 0 && touches.Length > 0)
				s_down_frame = Time.frameCount + 1;
			else if (s_touches.Length > 0 && touches.Length == 0)
				s_up_frame = Time.frameCount + 1;
			s_touches = (Touch[])touches.Clone();
			if (s_touches.Length > 0)
				mousePosition = s_touches[0].position;
		}

		public static bool anyKey { get { return false; } }

		public static bool GetMouseButton(int button) { return button == 0 && s_touches.Length > 0; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == s_down_frame; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == s_up_frame; }

		public static bool GetKeyDown(KeyCode key) { return false; }
	}
}
