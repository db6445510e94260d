/*
 * Builds download URLs for asset bundles and their version file. The path is assembled from a
 * server chosen by the viewer uid, an environment folder, a quality folder from
 * LocalSave.qualityBundle, a platform folder and, on Android only, a texture-format folder. A type
 * folder or the meta file name is then appended. Nothing is cached: each read of a public property
 * recomputes the URL from the current viewer, server id, stored quality and platform. For example,
 * a production HD Windows hero URL ends in "production/HD/Windows/Hero/".
 */
using System.Collections.Generic;
using UnityEngine;

public class UrlRouter
{
    /// <summary>
    /// Only selects which URL is built; every value currently maps to the same quality folder.
    /// </summary>
    private enum PrefabType
    {
        HERO,
        LOCATION,
        SCENE,
        MISSION,
        PARTICLE,
        META,
    };

    /// <summary>
    /// LAST is an alias for HD, the highest tier, not a separate value.
    /// </summary>
    public enum StandardQualityId : byte
    {
        LD,
        SD,
        HD,

        LAST = HD,
    };




    /// <summary>
    /// Public for callers; none of the URLs built here append it.
    /// </summary>
    public const string BUNDLE_EXTENSION = ".unity3d";

    /// <summary>
    /// Each server entry is passed through ServerConst.hostFromSetting before being used.
    /// </summary>
    private const string BUNDLES_SERVER_URL0    = "http://203.0.113.10/HoG/";
    private const string BUNDLES_SERVER_URL1    = "http://203.0.113.11:81/HoG/";
    private const string BUNDLES_SERVER_URL2    = "http://203.0.113.12:81/HoG/";
    private const string BUNDLES_SERVER_URL3    = "http://203.0.113.13:81/HoG/";

    ///bundles directory
    private const string FOLDER_PRODUCTION      = "production/";
    private const string FOLDER_LESHKAPROFY     = "devone/";
    private const string FOLDER_MASTER          = "master/";
    private const string FOLDER_SERGYTSX        = "devtwo/";
    private const string FOLDER_DEV             = "dev/";
    private const string FOLDER_TESTERS         = "testers/";
    private const string FOLDER_ADONIDI         = "devthree/";


    /// <summary>
    /// subtargetTextureURL only ever returns the ETC2 folder.
    /// </summary>
    private const string SUBTARGET_TEXTURE_0_URL = "GENERIC/";
    private const string SUBTARGET_TEXTURE_1_URL = "DXT/";
    private const string SUBTARGET_TEXTURE_2_URL = "PVRTC/";
    private const string SUBTARGET_TEXTURE_3_URL = "ATC/";
    private const string SUBTARGET_TEXTURE_4_URL = "ETC/";
    private const string SUBTARGET_TEXTURE_5_URL = "ETC2/";
    private const string SUBTARGET_TEXTURE_6_URL = "ASTC/";


    ///sizes directory
    private const string HD_URL = "HD/";
    private const string SD_URL = "SD/";
    private const string LD_URL = "LD/";

    ///Platform directory
    private const string ANDROID_URL    = "Android/";
    private const string IOS_URL        = "IOS/";
    private const string WIN_URL        = "Windows/";
    private const string OSX_URL        = "OSX/";

    ///type directory
    private const string FOLDER_HERO        = "Hero/";
    private const string FOLDER_LOCATION    = "Location/";
    private const string FOLDER_SCENE       = "Scene/";
    private const string FOLDER_MISSION     = "Mission/";
    private const string FOLDER_PARTICLE    = "Particle/";

    private const string META_FILENAME = "versions.meta";

    public UrlRouter()
    {
    }

    /// <summary>
    /// Segment order is server, environment folder, quality, platform, then texture subfolder.
    /// Callers append the type folder or file name after this.
    /// </summary>
    private static string baseURL(PrefabType prefab_type)
    {
        string response = serverURL() + serverFolder();
        response += definitionURL(prefab_type);
        response += platformURL;
        response += subtargetTextureURL;

        return response;
    }



    private static string serverURL()
    {
        // This requires GlobalCache.p_viewer to be set. The uid is spread across servers by
        // modulo: with 3 servers, uid 10 gives index 1, so a given viewer always uses the same
        // server.
        ulong uid = GlobalCache.p_viewer.uid.uid;
        // The serverList getter fills the list on first use, so count is 3 here and the modulo
        // never divides by zero.
        int count = serverList.Count;
        int index = (int)(uid % (ulong)count);
        return serverList[index];
    }

    private static string serverFolder()
    {
        // Any server id without its own case falls back to the production folder.
        switch ( ViewerConsts.cur_server_id )
        {
            case ServerConst.ServerID.SERVER_TYPE_PRODUCTION:   return FOLDER_PRODUCTION;
            case ServerConst.ServerID.SERVER_LESHKAPROFY:       return FOLDER_LESHKAPROFY;
            case ServerConst.ServerID.SERVER_OLEKSIIKHARKOV:    return FOLDER_MASTER;
            case ServerConst.ServerID.SERVER_SERGYTSX:          return FOLDER_SERGYTSX;
            case ServerConst.ServerID.SERVER_DEV:               return FOLDER_DEV;
            case ServerConst.ServerID.SERVER_TESTERS:           return FOLDER_TESTERS;
            case ServerConst.ServerID.SERVER_ADONIDI:           return FOLDER_ADONIDI;

            default:                                            return FOLDER_PRODUCTION;
        }
    }



    public static string heroURL
    {
        get { return baseURL(PrefabType.HERO) + FOLDER_HERO;}
    }

    public static string particleURL
    {
        get { return baseURL(PrefabType.PARTICLE) + FOLDER_PARTICLE; }
    }

    public static string locationURL
    {
        get { return baseURL(PrefabType.LOCATION) + FOLDER_LOCATION;}
    }

    public static string sceneURL
    {
        get { return baseURL(PrefabType.SCENE) + FOLDER_SCENE;}
    }

    public static string missionURL
    {
        get { return baseURL(PrefabType.MISSION) + FOLDER_MISSION;}
    }



    /// <summary>
    /// Every declared type returns the stored quality folder; the HD default only applies to values
    /// outside the enum.
    /// </summary>
    private static string definitionURL(PrefabType prefab_type)
    {
        switch (prefab_type)
        {
            case PrefabType.HERO:                                                                   return getQualityURL(LocalSave.qualityBundle);
            case PrefabType.LOCATION:                                                               return getQualityURL(LocalSave.qualityBundle);
            case PrefabType.SCENE:                                                                  return getQualityURL(LocalSave.qualityBundle);
            case PrefabType.MISSION:                                                                return getQualityURL(LocalSave.qualityBundle);
            case PrefabType.PARTICLE:                                                               return getQualityURL(LocalSave.qualityBundle);
            case PrefabType.META:                                                                   return getQualityURL(LocalSave.qualityBundle);
            default:                                                                                return HD_URL;
        }
    }

    /// <summary>
    /// An out-of-range stored value falls back to HD.
    /// </summary>
    private static string getQualityURL(StandardQualityId quality)
    {
        switch (quality)
        {
            case StandardQualityId.LD:                                                              return LD_URL;
            case StandardQualityId.SD:                                                              return SD_URL;
            case StandardQualityId.HD:                                                              return HD_URL;
            default:                                                                                return HD_URL;
        }
    }



    /// <summary>
    /// On platforms other than Android this returns an empty string, so no texture segment is added
    /// at all.
    /// </summary>
    private static string subtargetTextureURL
    {
        get
        {
            if ( Application.platform!=RuntimePlatform.Android )    return string.Empty;
            return SUBTARGET_TEXTURE_5_URL;
        }
    }

    /// <summary>
    /// Unlisted platforms use the Android folder but get no texture subfolder, because
    /// subtargetTextureURL checks the platform separately.
    /// </summary>
    private static string platformURL
    {
        get
        {
            switch ( Application.platform )
            {
                case RuntimePlatform.Android:                                                       return ANDROID_URL;
                case RuntimePlatform.IPhonePlayer:                                                  return IOS_URL;
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.WindowsEditor:                                                 return WIN_URL;
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor:                                                     return OSX_URL;
                default:                                                                            return ANDROID_URL;
            }
        }
    }

    /// <summary>
    /// The version file sits directly under the quality and platform path, with no type folder.
    /// </summary>
    public static string resVersionURL
    {
        get { return baseURL(PrefabType.META) + META_FILENAME; }
    }



    /// <summary>
    /// This list is filled lazily on the first serverList read and shared by every caller.
    /// </summary>
    private static readonly List<string> server_list_internal = new List<string>();

    /// <summary>
    /// Appends three entries each time it is called, so it must only run while the list is empty,
    /// as the serverList getter ensures.
    /// </summary>
    private static void fillServerList()
    {
        server_list_internal.Add(ServerConst.hostFromSetting(BUNDLES_SERVER_URL0));
        server_list_internal.Add(ServerConst.hostFromSetting(BUNDLES_SERVER_URL1));
        server_list_internal.Add(ServerConst.hostFromSetting(BUNDLES_SERVER_URL2));
    }

    /// <summary>
    /// This returns the live list, not a copy, so serverURL indexes the same instance.
    /// </summary>
    public static List<string> serverList
    {
        get
        {
            if ( server_list_internal.Count==0 ) fillServerList();
            return server_list_internal;
        }
    }
}
