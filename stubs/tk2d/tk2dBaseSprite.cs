// Stand-in for 2D Toolkit (tk2d): the base of its sprites. It keeps the sprite id and name within its
// collection, colour, scale, flips and sorting layer, and draws nothing.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		LowerLeft,
		LowerCenter,
		LowerRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		UpperLeft,
		UpperCenter,
		UpperRight,
	}

	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId = 0;
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = new Vector3(1.0f, 1.0f, 1.0f);

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public bool FlipX
	{
		get { return _scale.x < 0; }
		set { _scale.x = value ? -Mathf.Abs(_scale.x) : Mathf.Abs(_scale.x); }
	}

	public bool FlipY
	{
		get { return _scale.y < 0; }
		set { _scale.y = value ? -Mathf.Abs(_scale.y) : Mathf.Abs(_scale.y); }
	}

	// The sorting layer of the sprite's renderer.
	public string SortingLayer
	{
		get { return GetComponent<Renderer>().sortingLayerName; }
		set { GetComponent<Renderer>().sortingLayerName = value; }
	}

	public int GetSpriteIdByName(string name)
	{
		return tk2dSpriteCollectionData.orNoCollection(collection).GetSpriteIdByName(name);
	}

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		SetSprite(GetSpriteIdByName(spriteName));
		return true;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		collection = newCollection;
		return SetSprite(spriteName);
	}

	public virtual void Build() { }
}
