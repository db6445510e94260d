/*
 * Picks graphics settings at startup. It records the current screen size and system memory,
 * chooses an asset-bundle quality tier for the platform and stores it in LocalSave, then applies
 * the saved quality mode and frame-rate choice. The no-argument setQualityMode() should run before
 * the overload that takes a mode, because that overload scales from the width and height captured
 * here. If it has not run, the overload scales from the 960x640 field defaults. The base size is
 * read only at that moment, so it reflects whatever resolution the screen has when the call is
 * made.
 */
using UnityEngine;





public static class GraphicsQuality
{
    public static void setQualityMode()
    {
        // These captured values become the base size that every later quality-mode resolution is
        // multiplied from.
        DEFAULT_RESOLUTION_WIDHT    = Screen.width;
        DEFAULT_RESOLUTION_HEIGHT   = Screen.height;
        SYSTEM_MEMORY_SIZE          = SystemInfo.systemMemorySize;

        Dbg.logFormat("GraphicsQuality.setQualityMode()");
        Dbg.logFormat("Screen.width {0}, Screen.height {1}, systemMemorySize {2}", DEFAULT_RESOLUTION_WIDHT, DEFAULT_RESOLUTION_HEIGHT, SYSTEM_MEMORY_SIZE);

        // The bundle tier is stored before the mode and FPS are applied; it affects only asset
        // URLs, not the resolution.
        systemMemorySize();
        setQualityMode(LocalSave.qualityMode);
        setQualityFPS(LocalSave.qualityFPS);
    }

    /// <summary>
    /// Fallback base resolution, used only if setQualityMode(mode) runs before the no-argument
    /// overload has captured the real screen size.
    /// </summary>
    private static int DEFAULT_RESOLUTION_WIDHT     = 960;
    private static int DEFAULT_RESOLUTION_HEIGHT    = 640;
    /// <summary>
    /// Stays 0 until captured; SystemInfo.systemMemorySize reports megabytes.
    /// </summary>
    private static int SYSTEM_MEMORY_SIZE;

    private static void systemMemorySize()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            {
                // Android devices below 1200 MB get SD bundles: 1024 MB gives SD, while 2048 MB
                // gives HD.
                var is_SD = (SYSTEM_MEMORY_SIZE < 1200);
                setQualityBundle(is_SD ? UrlRouter.StandardQualityId.SD : UrlRouter.StandardQualityId.HD);
                break;
            }

            case RuntimePlatform.IPhonePlayer:                                              setQualityBundle(UrlRouter.StandardQualityId.HD); break;

            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:                                             setQualityBundle(UrlRouter.StandardQualityId.HD); break;

            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:                                                 setQualityBundle(UrlRouter.StandardQualityId.HD); break;

            // Platforms not listed above log a warning and fall back to HD.
            default:
                Dbg.logWarning("GraphicsQuality.systemMemorySize( RuntimePlatform {0} )   unknown RuntimePlatform! set HD", Application.platform);
                setQualityBundle(UrlRouter.StandardQualityId.HD);
                break;
        }
    }

    private static void setQualityBundle(UrlRouter.StandardQualityId quality_bundle)
    {
        Dbg.logFormat("GraphicsQuality.setQualityBundle( StandardQualityId {0} )", quality_bundle);
        // Persisted to LocalSave, where UrlRouter.definitionURL reads it to choose the LD, SD or
        // HD folder.
        LocalSave.qualityBundle = quality_bundle;
    }



    public static void setQualityMode(GraphicsQualityMode quality_mode)
    {
        Dbg.logFormat("GraphicsQuality.setQualityMode( GraphicsQualityMode {0} )", quality_mode);

        switch (quality_mode)
        {
            // With a 1920x1080 base, LOW gives 960x540 and MEDIUM gives 1344x756. HIGH and ULTRA
            // keep full size and differ only in quality level.
            case GraphicsQualityMode.LOW:    { setScreenSize(0.5f); setQualityLevel(0); } break;
            case GraphicsQualityMode.MEDIUM: { setScreenSize(0.7f); setQualityLevel(1);} break;
            case GraphicsQualityMode.HIGH:   { setScreenSize(1.0f); setQualityLevel(2);} break;
            case GraphicsQualityMode.ULTRA:  { setScreenSize(1.0f); setQualityLevel(3);} break;

            default:
                Dbg.logWarning("GraphicsQuality.setQualityMode( GraphicsQualityMode {0} )   unknown GraphicsQualityMode! set HIGH", quality_mode);
                // This recursion runs once, since HIGH is a handled case.
                setQualityMode(GraphicsQualityMode.HIGH);
                break;
        }
    }

    /// <summary>
    /// The int cast truncates any fractional pixel. The current fullscreen flag is passed through
    /// unchanged.
    /// </summary>
    private static void setScreenSize(float devider)
    {
        Screen.SetResolution
        (
            (int)(DEFAULT_RESOLUTION_WIDHT  * devider),
            (int)(DEFAULT_RESOLUTION_HEIGHT * devider),
            Screen.fullScreen
        );
    }

    private static void setQualityLevel(int quality_level)
    {
        // The value is an index into the quality levels defined in the project's Unity quality
        // settings, so levels 0 to 3 must exist there.
        QualitySettings.SetQualityLevel(quality_level);
    }



    public static void setQualityFPS(int quality_fps)
    {
        Dbg.logFormat("GraphicsQuality.setQualityFPS( quality_fps {0} )", quality_fps);

        // 0 gives 20 fps, 1 gives 30 and 2 gives 60; any other stored value falls back to 30.
        switch (quality_fps)
        {
            case 0: Application.targetFrameRate = 20; break;
            case 1: Application.targetFrameRate = 30; break;
            case 2: Application.targetFrameRate = 60; break;
            default: Application.targetFrameRate = 30; break;
        }
    }
}
