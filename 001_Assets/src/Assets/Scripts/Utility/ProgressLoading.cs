/*
 * Drives the loading screen's progress bar from LoadBundleAsync's counters once per frame.
 * updateLoadProgress is an endless coroutine that computes a 0 to 1 fraction each frame and passes
 * it to Managers.blockedGUI(), rounded when loading from cache and with a download or processing
 * title when loading from the network.
 */
using UnityEngine;

using System;
using System.Collections;

using Holoville.HOTween;

public static class ProgressLoading
{
    /// <summary>
    /// On the network path the first 0.9 of the bar tracks download progress and the remaining
    /// share tracks files finished.
    /// </summary>
    private const float MAX_DOWNLOAD_COEF = 0.9f;
    private const float MAX_PROCESSING_COEF = 1f - MAX_DOWNLOAD_COEF;
    
    public static IEnumerator updateLoadProgress()
    {
        while(true)
        {
            if(LoadBundleAsync.isLoadingFromCache())
            {
                  Managers.blockedGUI().setProgressBar(getLoadProgressRound());
            }
            else
            {
                int value_total = LoadBundleAsync.getFirstLoadingFileSize();
                float koef = getLoadProgress();

                string title = koef < MAX_DOWNLOAD_COEF ?  
                                string.Format(LoadingTipS.SUB_TITLE_DOWNLOAD, getDownloadKB(value_total, koef), value_total) : 
                                    string.Format(LoadingTipS.SUB_TITLE_PROCESSING, getDecompressedPercent(koef));
                
                Managers.blockedGUI().setProgressBar(title, koef);
            }
            
            // Waits one frame; the loop only ends when the coroutine is stopped.
            yield return null;
        }   
    }

    private static float getLoadProgressRound()
    {
        return (float)Math.Round(getLoadProgress(), 2);
    }

    private static float getLoadProgress()
    {
        // An empty load counts as complete, which also keeps the divisions below from dividing by
        // zero.
        if(LoadBundleAsync.totalFilesInLoad() == 0)
        {
            return 1f;
        }
        
        if(LoadBundleAsync.isLoadingFromCache())
        {
            return getLoadFromCacheProgress();
        }

        return getLoadFromNetworkProgress();
    }

    private static float getLoadFromCacheProgress()
    {
        int total_count = LoadBundleAsync.totalFilesInLoad();

        // Example: 4 files with 2 still loading and 0.5 progress gives (0.5 + 2) / 4 = 0.625.
        return (LoadBundleAsync.progressOfLoadingFiles() + (total_count - LoadBundleAsync.loadingFilesCount())) / total_count;
    }

    private static float getLoadFromNetworkProgress()
    {
        float tmp_progress = LoadBundleAsync.progressOfLoadingFiles();

        if(tmp_progress > 1f)
        {
            tmp_progress = 1f;
        }

        int total_count = LoadBundleAsync.totalFilesInLoad();

        float processing_count = (total_count != 0) ? (float)(total_count - LoadBundleAsync.loadingFilesCount()) / total_count : 0f;

        // Example: progress 0.5 with 1 of 4 files still loading gives 0.5 * 0.9 + 0.75 * 0.1 =
        // 0.525.
        return tmp_progress * MAX_DOWNLOAD_COEF + processing_count * MAX_PROCESSING_COEF;
    }

    private static int getDownloadKB(int value_total, float koef_load)
    {
        if(koef_load <= 0f)
        {
            return 0;
        }
        else if(koef_load >= MAX_DOWNLOAD_COEF)
        {
            return value_total;
        }

        // Rescales the download share back to 0 to 1; koef 0.45 with a total of 2000 gives 0.5 *
        // 2000 = 1000.
        float tmp_koef_load = koef_load / MAX_DOWNLOAD_COEF;

        return Mathf.RoundToInt(tmp_koef_load * value_total);
    }

    private static int getDecompressedPercent(float koef_load)
    {
        int percent = 0;

        if(koef_load <= MAX_DOWNLOAD_COEF)
        {
            return 0;
        }
        else if(koef_load > 0.99f)
        {
            return 100;
        }
    
        // Maps the 0.9 to 1 band onto 0 to 100; koef 0.95 gives 50.
        percent = Mathf.RoundToInt((koef_load - MAX_DOWNLOAD_COEF) / MAX_PROCESSING_COEF * 100f);

        return percent;
    }
}
