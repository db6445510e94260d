// Stand-in for the Unity engine: the immediate-mode GUI and Gizmos, which draw nothing here (no button is ever clicked).
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}
}
