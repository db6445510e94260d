/*
 * Spawns a pooled UI particle under this object each time it is enabled and releases it on
 * disable, through a ParticleUIBase added in Awake; spawn_in_system_message selects the
 * SystemMessages sorting layer instead of DLGLayer0.
 */
using UnityEngine;

public class ParticleUIAutoStarter : MonoBehaviour
{
	public ParticleUIIds particle_ui_ids = ParticleUIIds.COUNT;

	public bool spawn_in_system_message;

	private ParticleUIBase particleUI;

	private void Awake()
	{
		particleUI = base.gameObject.AddComponent<ParticleUIBase>();
	}

	private void OnEnable()
	{
		string sorting_layer = "DLGLayer0";
		if (spawn_in_system_message)
		{
			sorting_layer = "SystemMessages";
		}
		if (particleUI != null)
		{
			particleUI.spawnParticle(particle_ui_ids, base.transform, sorting_layer);
		}
	}

	private void OnDisable()
	{
		particleUI.despawnParticle(0.001f);
	}
}
