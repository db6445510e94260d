// Stand-in for the Unity engine: colliders, components that hold their shape and state (no physics runs here).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float height = 2f;
	}
}
