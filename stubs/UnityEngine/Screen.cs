// Stand-in for the Unity engine: Screen (size, dpi, safe area, sleep timeout) of a phone held in landscape, and SleepTimeout.
namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		static int s_width = 960;
		static int s_height = 640;

		// Settable here so that a host or test can pick the screen size (stand-in only).
		public static int width { get { return s_width; } set { s_width = value; } }
		public static int height { get { return s_height; } set { s_height = value; } }

		public static float dpi { get; set; } = 320f;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static Rect safeArea
		{
			get { return new Rect(0f, 0f, s_width, s_height); }
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_width = width;
			s_height = height;
			fullScreen = fullscreen;
		}
	}
}
