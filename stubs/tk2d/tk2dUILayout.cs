// Stand-in for 2D Toolkit (tk2d): a UI layout item that keeps its bounds.
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
	public Vector3 bMin = new Vector3(0, -1, 0);
	public Vector3 bMax = new Vector3(1, 0, 0);
}
