using System.Collections.Generic;
using UnityEngine;

// The trail of a hero's weapon in battle: while it emits, the weapon's positions of the last moments make the
// trail, a line through them drawn by its own object under the particles' root.
public class WeaponTrail : MonoBehaviour
{
	private struct TrailSection
	{
		public Vector3 point;
		public float   time;
	}

	public float    time         = 0.3f;
	public float    min_distance = 0.1f;
	public Material material;

	private bool               emit = false;
	private GameObject         trail_object = null;
	private LineRenderer       trail_renderer = null;
	private List<TrailSection> sections = new List<TrailSection>();

	public bool Emit
	{
		get { return emit; }
		set
		{
			emit = value;
			if (trail_renderer != null)
				trail_renderer.enabled = value;
		}
	}

	public void createTrailObject(string owner_name, Transform root)
	{
		if (trail_object == null)
		{
			trail_object = new GameObject(owner_name + "_WeaponTrail");
			trail_renderer = trail_object.AddComponent<LineRenderer>();
			trail_renderer.sharedMaterial = material;
		}
		trail_object.transform.SetParent(root, false);
		trail_renderer.enabled = emit;
		sections.Clear();
	}

	void LateUpdate()
	{
		float now = Time.time;
		sections.RemoveAll(x => now - x.time > time);
		if (trail_renderer != null)
		{
			trail_renderer.positionCount = sections.Count;
			for (int i = 0; i < sections.Count; i++)
				trail_renderer.SetPosition(i, sections[i].point);
		}

		if (!emit)
			return;

		Vector3 position = transform.position;
		if (sections.Count > 0 && Vector3.Distance(sections[sections.Count - 1].point, position) < min_distance)
			return;

		TrailSection section = new TrailSection();
		section.point  = position;
		section.time   = now;
		sections.Add(section);
	}

	void OnDestroy()
	{
		if (trail_object != null)
			Destroy(trail_object);
	}
}
