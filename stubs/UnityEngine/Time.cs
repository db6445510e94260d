// Stand-in for the Unity engine: Time, advanced by EngineLoop one frame at a time (loop time, not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }

		public static float timeScale { get; set; } = 1f;

		internal static void reset()
		{
			time = 0f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
