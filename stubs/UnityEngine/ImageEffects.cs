// Stand-in for the Unity engine: its standard assets' UnityStandardAssets.ImageEffects, the camera image effects the
// game uses, as components that hold their values (no image is processed here).
namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : UnityEngine.MonoBehaviour
	{
		public float saturation = 1f;
	}
}
