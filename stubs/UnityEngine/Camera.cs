// Stand-in for the Unity engine: Camera, a component that draws nothing but holds its settings and maps
// between screen and world points for real (perspective or orthographic, full-screen viewport).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = false;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public Color backgroundColor = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0.0196078438f);

		// The first enabled camera tagged MainCamera, else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (!camera.enabled)
						continue;
					if (camera.gameObject != null && camera.gameObject.tag == "MainCamera")
						return camera;
					if (first == null)
						first = camera;
				}
				return first;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		Vector3 cameraPosition { get { return transform == null ? Vector3.zero : transform.position; } }
		Quaternion cameraRotation { get { return transform == null ? Quaternion.identity : transform.rotation; } }

		// Half the size of the view at distance depth from the camera, in world units.
		Vector2 halfExtents(float depth)
		{
			float half_height = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(half_height * aspect, half_height);
		}

		// position: x, y in pixels from the bottom left; z the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = halfExtents(position.z);
			float ndc_x = pixelWidth == 0 ? 0f : position.x / pixelWidth * 2f - 1f;
			float ndc_y = pixelHeight == 0 ? 0f : position.y / pixelHeight * 2f - 1f;
			Vector3 local = new Vector3(ndc_x * half.x, ndc_y * half.y, position.z);
			return cameraPosition + cameraRotation * local;
		}

		// Gives x, y in pixels from the bottom left and z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(cameraRotation) * (position - cameraPosition);
			Vector2 half = halfExtents(local.z);
			float ndc_x = half.x == 0f ? 0f : local.x / half.x;
			float ndc_y = half.y == 0f ? 0f : local.y / half.y;
			return new Vector3((ndc_x + 1f) * 0.5f * pixelWidth, (ndc_y + 1f) * 0.5f * pixelHeight, local.z);
		}

		// The ray from the near plane through the screen point (pixels from the bottom left).
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? cameraRotation * Vector3.forward : origin - cameraPosition;
			return new Ray(origin, direction);
		}
	}
}
