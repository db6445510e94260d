// Stand-in for the Unity engine: ParticleSystem, a component that emits nothing here but holds the settings the
// game sets (scaling mode, shape module), with the ParticleSystemShapeType and ParticleSystemScalingMode enums.
namespace UnityEngine
{
	public enum ParticleSystemShapeType
	{
		Cone = 4,
		SkinnedMeshRenderer = 14,
	}

	public enum ParticleSystemScalingMode
	{
		Hierarchy = 0,
		Local = 1,
		Shape = 2,
	}

	public class ParticleSystem : Component
	{
		bool m_shape_enabled = true;
		ParticleSystemShapeType m_shape_type = ParticleSystemShapeType.Cone;
		SkinnedMeshRenderer m_shape_skinned_mesh_renderer;

		public ParticleSystemScalingMode scalingMode = ParticleSystemScalingMode.Local;

		public ShapeModule shape { get { return new ShapeModule(this); } }

		// As in Unity, a module is a handle: setting its values changes the particle system.
		public struct ShapeModule
		{
			readonly ParticleSystem m_system;

			internal ShapeModule(ParticleSystem system)
			{
				m_system = system;
			}

			public bool enabled
			{
				get { return m_system.m_shape_enabled; }
				set { m_system.m_shape_enabled = value; }
			}

			public ParticleSystemShapeType shapeType
			{
				get { return m_system.m_shape_type; }
				set { m_system.m_shape_type = value; }
			}

			public SkinnedMeshRenderer skinnedMeshRenderer
			{
				get { return m_system.m_shape_skinned_mesh_renderer; }
				set { m_system.m_shape_skinned_mesh_renderer = value; }
			}
		}
	}
}
