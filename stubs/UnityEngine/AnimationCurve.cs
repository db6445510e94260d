// Stand-in for the Unity engine: AnimationCurve. Curves are set in the prefabs and scenes, which are not in the
// repo, so a curve here has no keys and evaluates to 0, as Unity's empty curve does.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		public float Evaluate(float time)
		{
			return 0f;
		}
	}
}
