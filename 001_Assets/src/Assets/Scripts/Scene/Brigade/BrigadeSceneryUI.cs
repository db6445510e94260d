using UnityEngine;

// The scenery of the brigade screen (the hall the brigade stands in), loaded once from its bundle; it is also
// the background of the hero info screen.
public class BrigadeSceneryUI : MonoBehaviour
{
	private GameObject go_scenery = null;
	private bool is_loading = false;

	private bool isMesh3DLoaded
	{
		get { return go_scenery != null; }
	}

	public void loadSceneryIfNeed()
	{
		if (isMesh3DLoaded || is_loading)
			return;

		is_loading = true;
		Managers.loaderManager().loadScene(SceneLocationId.LOC_BRIGADE, callback, LoadingTipS.TITLE_SCENERY);
	}

	void callback(AssetBundle asset_bundle)
	{
		is_loading = false;

		GameObject go = asset_bundle.mainAsset as GameObject;
		go_scenery = Instantiate(go);
		go_scenery.transform.SetParent(transform, false);

		Managers.loaderManager().stopUpdateLoadProgress();
		Managers.blockedGUI().unblockLoading();
	}

	public void setBrigadeForSceneBrigade()
	{
		setSceneryActive();
	}

	public void setBrigadeForSceneHeroInfo()
	{
		loadSceneryIfNeed();
		setSceneryActive();
	}

	private void setSceneryActive()
	{
		if (go_scenery != null)
		{
			go_scenery.SetActive(true);
		}
	}
}
