// Stand-in for 2D Toolkit (tk2d): the UI's frame time, taken from Unity's Time.
using UnityEngine;

public static class tk2dUITime
{
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
