// Stand-in for 2D Toolkit (tk2d): a tiled sprite that keeps its dimensions and draws nothing.
using UnityEngine;

public class tk2dTiledSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50.0f, 50.0f);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}
}
