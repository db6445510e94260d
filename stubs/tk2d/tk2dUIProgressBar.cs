// Stand-in for 2D Toolkit (tk2d): a progress bar that keeps its value (0..1) and draws nothing.
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent = 0;

	// The sprite that shows the progress as a part of a circle.
	public tk2dBaseSprite radialSpriteBar;

	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp(value, 0f, 1f); }
	}
}
