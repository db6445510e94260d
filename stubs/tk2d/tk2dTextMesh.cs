// Stand-in for 2D Toolkit (tk2d): a text mesh. It keeps its text, colour, scale, anchor and layout settings,
// so what a screen shows can be read back, and draws nothing.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	// Size of one character of the font, in the text's own units (before its scale): the font itself is not here.
	const float CHAR_WIDTH = 6.0f;
	const float LINE_HEIGHT = 12.0f;

	[SerializeField] string _text = "";
	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;
	[SerializeField] TextAnchor _anchor = TextAnchor.LowerLeft;
	[SerializeField] int _textureGradient = 0;
	[SerializeField] bool _inlineStyling = false;
	[SerializeField] int _wordWrapWidth = 0;

	float original_scale;
	bool has_original_scale;

	public string text
	{
		get { return _text; }
		set { _text = value; }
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

	// The scale the text had when this was first asked: the scale that fitting the text to its width starts from.
	public float originalScale
	{
		get
		{
			if (!has_original_scale)
			{
				original_scale = _scale.x;
				has_original_scale = true;
			}
			return original_scale;
		}
	}

	public TextAnchor anchor
	{
		get { return _anchor; }
		set { _anchor = value; }
	}

	public int textureGradient
	{
		get { return _textureGradient; }
		set { _textureGradient = value; }
	}

	public bool inlineStyling
	{
		get { return _inlineStyling; }
		set { _inlineStyling = value; }
	}

	public int wordWrapWidth
	{
		get { return _wordWrapWidth; }
		set { _wordWrapWidth = value; }
	}

	// The sorting layer of the text's renderer.
	public string SortingLayer
	{
		get { return GetComponent<Renderer>().sortingLayerName; }
		set { GetComponent<Renderer>().sortingLayerName = value; }
	}

	// Bounds the string would take with the current scale and anchor: each character one width, each line one height.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? string.Empty).Split('\n');
		int max_chars = 0;
		foreach (string line in lines)
		{
			max_chars = Mathf.Max(max_chars, line.Length);
		}

		float width = max_chars * CHAR_WIDTH * Mathf.Abs(_scale.x);
		float height = lines.Length * LINE_HEIGHT * Mathf.Abs(_scale.y);

		float center_x;
		switch (_anchor)
		{
			case TextAnchor.UpperLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.LowerLeft:
				center_x = width / 2;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				center_x = -width / 2;
				break;
			default:
				center_x = 0;
				break;
		}

		float center_y;
		switch (_anchor)
		{
			case TextAnchor.UpperLeft:
			case TextAnchor.UpperCenter:
			case TextAnchor.UpperRight:
				center_y = -height / 2;
				break;
			case TextAnchor.LowerLeft:
			case TextAnchor.LowerCenter:
			case TextAnchor.LowerRight:
				center_y = height / 2;
				break;
			default:
				center_y = 0;
				break;
		}

		return new Bounds(new Vector3(center_x, center_y, 0), new Vector3(width, height, 0));
	}
}
