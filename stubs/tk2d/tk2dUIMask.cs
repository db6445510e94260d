// Stand-in for 2D Toolkit (tk2d): a UI mask that keeps its size and masks nothing.
using UnityEngine;

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1, 1);

	public void Build() { }
}
