// Stand-in for the Unity engine: the editor's UnityEditor.AnimatedValues namespace, which a game file imports without
// using any of its types.
namespace UnityEditor.AnimatedValues
{
	// Placeholder so that the namespace exists; nothing uses it.
	internal static class NamespacePlaceholder
	{
	}
}
