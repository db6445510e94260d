// Stand-in for the Unity engine: QualitySettings, LightmapSettings/LightmapData and StaticBatchingUtility,
// holding the values the game sets (nothing is rendered here).
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int s_level = 2;

		public static void SetQualityLevel(int index)
		{
			s_level = index;
		}
	}

	public class LightmapData
	{
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public static class StaticBatchingUtility
	{
		// Nothing to batch: the objects stay as they are.
		public static void Combine(GameObject[] gos, GameObject staticBatchingRoot)
		{
		}
	}
}

namespace UnityEngine
{
	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3,
	}

	// The scene's fog, held only (nothing is rendered here).
	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance = 0f;
		public static float fogEndDistance = 300f;
	}
}
