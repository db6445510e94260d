// Stand-in for the Unity engine: the geometry values Rect, Ray, Plane and Bounds, computed for real.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		float m_XMin;
		float m_YMin;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height)
		{
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public Vector2 center { get { return new Vector2(m_XMin + m_Width / 2f, m_YMin + m_Height / 2f); } }

		public float xMin { get { return m_XMin; } }
		public float yMin { get { return m_YMin; } }
		public float xMax { get { return m_XMin + m_Width; } }
		public float yMax { get { return m_YMin + m_Height; } }


		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
		public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}

		public override string ToString()
		{
			return string.Format("Origin: {0}, Dir: {1}", m_Origin, m_Direction);
		}
	}

	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = inNormal.normalized;
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			m_Normal = Vector3.Normalize(Vector3.Cross(b - a, c - a));
			m_Distance = -Vector3.Dot(m_Normal, a);
		}

		// Where the ray meets the plane: true with the distance along the ray when it meets it in front
		// of its origin; false (with the distance, negative, or 0 when parallel) otherwise.
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal);
			float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Math.Abs(vdot) < float.Epsilon)
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}
	}

	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }


		public override string ToString()
		{
			return string.Format("Center: {0}, Extents: {1}", m_Center, m_Extents);
		}
	}
}
