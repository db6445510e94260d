// Stand-in for 2D Toolkit (tk2d): the UI manager. It raises OnInputUpdate each frame and names the UI camera.
using System;
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;

	public event Action OnInputUpdate;

	public static tk2dUIManager Instance
	{
		get
		{
			if (!instance)
			{
				instance = FindObjectOfType<tk2dUIManager>();
				if (!instance)
				{
					instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
				}
			}
			return instance;
		}
	}

	public Camera GetUICameraForControl(GameObject go)
	{
		return uiCamera();
	}

	// The camera that sees the UI: the 2D camera's, else the main one.
	internal static Camera uiCamera()
	{
		tk2dCamera camera_2d = tk2dCamera.Instance;
		return camera_2d != null ? camera_2d.ScreenCamera : Camera.main;
	}

	void Awake()
	{
		if (!instance)
		{
			instance = this;
		}
	}

	void Update()
	{
		if (OnInputUpdate != null)
		{
			OnInputUpdate();
		}
	}
}
