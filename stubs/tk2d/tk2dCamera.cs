// Stand-in for 2D Toolkit (tk2d): the 2D camera. It shows the native resolution's height (divided by the zoom)
// at the screen's aspect, centred on the camera, with an orthographic Unity camera; it draws nothing.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera inst;

	public int nativeResolutionWidth = 960;
	public int nativeResolutionHeight = 640;

	[SerializeField] float zoomFactor = 1.0f;

	public static tk2dCamera Instance
	{
		get
		{
			if (!inst)
			{
				inst = FindObjectOfType<tk2dCamera>();
			}
			return inst;
		}
	}

	public float ZoomFactor
	{
		get { return zoomFactor; }
		set { zoomFactor = value; }
	}

	// The camera that sees the whole screen: orthographic, showing the screen extents.
	public Camera ScreenCamera
	{
		get { return updateCamera(); }
	}

	// The part of the world the screen shows, in the 2D camera's units.
	public Rect ScreenExtents
	{
		get
		{
			float height = nativeResolutionHeight / zoomFactor;
			float width = Screen.height > 0 ? height * Screen.width / Screen.height : nativeResolutionWidth / zoomFactor;
			return new Rect(-width / 2, -height / 2, width, height);
		}
	}

	void Awake()
	{
		if (!inst)
		{
			inst = this;
		}
		updateCamera();
	}

	Camera updateCamera()
	{
		Camera camera = GetComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = ScreenExtents.height / 2;
		return camera;
	}
}
