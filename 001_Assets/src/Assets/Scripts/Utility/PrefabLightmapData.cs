using UnityEngine;

// The lighting a location prefab (a battle location, a missions map) was made with, kept on the prefab:
// setFogSetting gives the scene the fog of that location once it is loaded (the defaults are a new scene's).
public class PrefabLightmapData : MonoBehaviour
{
	public bool    fog = false;
	public Color   fog_color = Color.gray;
	public FogMode fog_mode = FogMode.ExponentialSquared;
	public float   fog_density = 0.01f;
	public float   fog_start_distance = 0f;
	public float   fog_end_distance = 300f;

	public void setFogSetting()
	{
		RenderSettings.fog              = fog;
		RenderSettings.fogColor         = fog_color;
		RenderSettings.fogMode          = fog_mode;
		RenderSettings.fogDensity       = fog_density;
		RenderSettings.fogStartDistance = fog_start_distance;
		RenderSettings.fogEndDistance   = fog_end_distance;
	}
}
