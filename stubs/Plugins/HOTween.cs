// Stand-in for HOTween (Holoville.HOTween), the tweening library. The game imports its namespace
// (ProgressLoading.cs) but starts no tween with it, so the namespace holds only this placeholder.
namespace Holoville.HOTween
{
	internal static class HOTweenPlaceholder
	{
	}
}
