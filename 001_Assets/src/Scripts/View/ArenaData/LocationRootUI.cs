/*
 * Keeps one 3D battle location under this object. setLocation either reuses the current location
 * or destroys it and asks the loader manager for the arena or battle bundle. The bundle callback
 * then instantiates the named prefab, and the GameObject callback finishes setup. last_location_id
 * is shared state: it is written before loading so that both callbacks know which prefab to pull
 * and which id to announce.
 */
using UnityEngine;

public class LocationRootUI : MonoBehaviour
{
    GameObject location3D;
    BattleLocationId last_location_id;
    
    public  BattleLocationId tmp_location_id;

    public BattleLocationId battleLocationId
    {
        get
        {
            return last_location_id;
        }
    }

    public void setLocation(BattleLocationId location_id)
    {
        Dbg.logFormat("LocationRootUI.setLocation( location_id {0} )", location_id);

        // Reusing the same location skips the download but still runs the finishing callback, so
        // the battle controller and event listeners are notified again.
        if(location_id == last_location_id && location3D != null)
        {
            callbackLocation(location3D);
            return;
        }

        if(location3D != null)
        {
            Destroy(location3D);
            location3D = null;

            // Lightmaps of the destroyed location are cleared before the next one loads.
            LightmapSettings.lightmaps = null;
        }

        // Any tmp_location_id above zero replaces the requested id on every call that reaches this
        // point.
        if(tmp_location_id > 0)
        {
            location_id = tmp_location_id;
        }

        Dbg.logFormat("LocationRootUI.setLocation( location_id {0} )  continue", location_id);
        
        last_location_id = location_id;

        if(location_id == BattleLocationId.ARENA_LOCATION)
        {
            Managers.loaderManager().loadArenaLocation(callbackLocation);
        }
        else
        {
            Managers.loaderManager().loadBattleLocation(callbackLocation);
        }
    }

    void callbackLocation(AssetBundle asset_bundle)
    {
        string mesh_name = LocationNameAndPathById.getMeshNameById(last_location_id);
        GameObject go = asset_bundle.LoadAsset(mesh_name, typeof(GameObject)) as GameObject;

        go = Instantiate(go) as GameObject;
        // Passing false keeps the prefab's own local position, rotation and scale relative to this
        // root.
        go.transform.SetParent(transform, false);

        callbackLocation(go);
    }

    void callbackLocation(GameObject location3D)
    {
        this.location3D = location3D;

        Managers.battleController().meshIsLoaded("Location");

        SkyViewEventManager.battleLocationLoaded(last_location_id);

        PrefabLightmapData prefab_lightmap_data = location3D.GetComponentInChildren<PrefabLightmapData>();
        if(prefab_lightmap_data != null)
        {
            prefab_lightmap_data.setFogSetting();
        }
    }
}
