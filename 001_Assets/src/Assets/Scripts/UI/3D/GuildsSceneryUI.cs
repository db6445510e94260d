/*
 * Loads the guilds scenery once and exposes its clickable buildings. loadSceneryIfNeed asks the
 * loader manager for the guilds scene and passes parseSceneryAssetBundle as the callback. That
 * callback instantiates one prefab per guilds location under this object and registers a click
 * component for six of them in main_menu_items. It then marks the mesh loaded and releases the
 * loading state. getClicked3DMainMenuItem reads that dictionary, so it finds nothing until the
 * callback has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildsSceneryUI : MonoBehaviour
{
    Dictionary<BuildingPositionControllerUI.Buildings, Clicked3DItemBase> main_menu_items = new Dictionary<BuildingPositionControllerUI.Buildings, Clicked3DItemBase>();

    bool mesh_3d_loaded = false;
    public bool isMesh3DLoaded { get { return mesh_3d_loaded; } }

    public void loadSceneryIfNeed()
    {
        // The flag is set only inside the callback, so calls made while a load is still pending
        // get past this check.
        if (isMesh3DLoaded)
            return;

        Managers.loaderManager().loadScene(SceneLocationId.LOC_GUILDS, parseSceneryAssetBundle
                                          , LoadingTipS.TITLE_GUILDS);
    }

    void parseSceneryAssetBundle(AssetBundle asset_bundle)
    {
        // Steps through the enum by increment from LOC_GUILDS_FIRST to LOC_GUILDS_GUILDS_FLAG
        // inclusive, so every integer value in that range is processed.
        for (GUILDS_LOCATION guilds_location_id = GUILDS_LOCATION.LOC_GUILDS_FIRST; guilds_location_id <= GUILDS_LOCATION.LOC_GUILDS_GUILDS_FLAG; ++guilds_location_id)
        {
            parseGuilds(guilds_location_id, asset_bundle);
        }

        // Progress updates stop and the GUI is unblocked only after every location mesh has been
        // created.
        mesh_3d_loaded = true;
        Managers.loaderManager().stopUpdateLoadProgress(); //fix loading progress
        Managers.blockedGUI().unblockLoading();
    }

    void parseGuilds(GUILDS_LOCATION guilds_location_id, AssetBundle asset_bundle)
    {
        string mesh_name = SceneNameAndPathById.getMeshNameGuilds(guilds_location_id);
        GameObject go_prefab = asset_bundle.LoadAsset<GameObject>(mesh_name);
        GameObject go = Instantiate(go_prefab);
        // Passing false keeps the prefab's local position, rotation and scale relative to this
        // object instead of preserving its world placement.
        go.transform.SetParent(transform, false);
        
        // Locations without a case below stay plain scenery and get no entry in main_menu_items.
        switch(guilds_location_id)
        {
            case GUILDS_LOCATION.LOC_GUILDS_CLAN_TRACK:
                main_menu_items[BuildingPositionControllerUI.Buildings.Guilds_Clan_track] = go.AddComponent<GuildsClanTrackUI>();
                break;
            case GUILDS_LOCATION.LOC_GUILDS_BANK:
                main_menu_items[BuildingPositionControllerUI.Buildings.Guilds_Bank] = go.AddComponent<GuildsBankUI>();
                break;
            case GUILDS_LOCATION.LOC_GUILDS_SHOP:
                main_menu_items[BuildingPositionControllerUI.Buildings.Guilds_Shop] = go.AddComponent<GuildsShopUI>();
                break;
            case GUILDS_LOCATION.LOC_GUILDS_ALTAR:
                main_menu_items[BuildingPositionControllerUI.Buildings.Guilds_Altar] = go.AddComponent<GuildsAltarUI>();
                break;

            case GUILDS_LOCATION.LOC_GUILDS_CLAN_INFO:
                main_menu_items[BuildingPositionControllerUI.Buildings.Guilds_Clan_info] = go.AddComponent<GuildsClanInfoUI>();
                break;

            case GUILDS_LOCATION.LOC_GUILDS_GUILDS_FLAG:
                main_menu_items[BuildingPositionControllerUI.Buildings.Guilds_Guilds_flag] = go.AddComponent<GuildsGuildsFlagUI>();
                break;

            default:
                break;
        }
    }

    public Clicked3DItemBase getClicked3DMainMenuItem(BuildingPositionControllerUI.Buildings building_id)
    {
        // Returns null for any building with no registered component.
        return main_menu_items.ContainsKey(building_id) ? main_menu_items[building_id] : null;
    }
}
