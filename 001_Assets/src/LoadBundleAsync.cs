/*
 * Downloads asset bundles through Unity's versioned cache, one coroutine per URL, and hands each
 * bundle to the caller's callback while reporting queue state and progress. loadBundleAsync makes
 * loads of the same server-less path wait for each other. It registers its WWW in processing_www
 * so that progressOfLoadingFiles can sum progress. On error it passes the URL to the loader
 * manager, which retries on another server. When the last path leaves processing_urls it resets
 * the file counter and raises onLoadQueueIsEmpty. Sizes of files not yet cached are fetched with
 * HEAD requests on the thread pool and stored in file_sizes.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class LoadBundleAsync
{
    /// <summary>
    /// Server-less paths that are loading now. The first entry is the file getFirstLoadingFileSize
    /// reports on.
    /// </summary>
    static List<string> processing_urls = new List<string>();
    static Dictionary<string, WWW> processing_www = new Dictionary<string, WWW>();   // <url, www>
    /// <summary>
    /// Guards processing_www, which loadBundleAsync, finish, disconnectAll and
    /// progressOfLoadingFiles all touch.
    /// </summary>
    static object processing_www_lock_obj = new System.Object();
    static ConcurrentDictionary<string, long> file_sizes = new ConcurrentDictionary<string, long>();  // <file_name, size>, written off the main thread

    /// <summary>
    /// Counts started loads, including ones still waiting for the same path. finish lowers it, and
    /// it goes back to 0 when processing_urls empties.
    /// </summary>
    static int total_files_in_load = 0;
    /// <summary>
    /// Holds the result for the most recently started load only, so with several loads in flight it
    /// describes the last one.
    /// </summary>
    static bool is_loading_from_cache = true;

    public static void disconnectAll()
    {
        processing_urls.Clear();
        lock (processing_www_lock_obj)
        {
            processing_www.Clear();
        }
        file_sizes.Clear();

        total_files_in_load = 0;

        is_loading_from_cache = true;

        ClearCacheTool.unloadUnusedAssets();
    }

    public static IEnumerator loadBundleAsync(URLClass url, Action<AssetBundle> callback)
    {
        Dbg.logFormat("LoadBundleAsync.loadBundleAsync( url {0} )", url);
        // Counted before the wait below, so a duplicate that is still waiting already shows in
        // totalFilesInLoad.
        total_files_in_load++;
        // A second request for the same path waits here, one frame at a time, until the first
        // leaves processing_urls through finish.
        while (processing_urls.Contains(url.urlWithoutServer))
        {
            yield return null;
        }
        processing_urls.Add(url.urlWithoutServer);

        string file_name = getFileName((string)url);
        int file_version = AssetsBundleVersions.getAssetVersion(file_name);
        is_loading_from_cache = Caching.IsVersionCached((string)url, file_version);
        if (!isLoadingFromCache())
        {
            // The HEAD requests block, so they run on the thread pool. Sizes are fetched only for
            // files being downloaded, not for cache hits.
            ThreadPool.QueueUserWorkItem(state => getAssetBundleSize(url));
        }

        WWW bundle_www = WWW.LoadFromCacheOrDownload((string)url, file_version);
        lock (processing_www_lock_obj)
        {
            // Add would throw on an existing key, so an entry already present for this path is
            // replaced instead.
            if (processing_www.ContainsKey(url.urlWithoutServer))
            {
                processing_www[url.urlWithoutServer] = bundle_www;
            }
            else
            {
                processing_www.Add(url.urlWithoutServer, bundle_www);
            }
        }

        if (bundle_www == null)
        {
            onLoadFailed("bundle_www is null", url, callback);
            yield break;
        }

        // Polls once per frame until the download finishes or reports an error.
        while (bundle_www != null && bundle_www.isDone == false && string.IsNullOrEmpty(bundle_www.error))
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(bundle_www.error))
        {
            // onLoadFailed releases this path and starts a retry through the loader manager, so
            // this WWW is disposed and the coroutine ends here.
            onLoadFailed(bundle_www.error, url, callback);
            bundle_www.Dispose();
            yield break;
        }

        Dbg.logFormat("LoadBundleAsync.loadBundleAsync( url {0} )  after bundle_www complete", url);

        if (callback != null)
        {
            AssetBundle ab = bundle_www.assetBundle;
            try
            {
                // Exceptions from the callback are logged and raised as a client error event
                // instead, so the bundle unload and finish below still run.
                callback.Invoke(ab);
            }
            catch (Exception e)
            {
                Dbg.logErr("LoadBundleAsync.loadBundleAsync( url {0} )  Exception e {1} stack:\n{2}", url, e.Message, e.StackTrace);
                ClientEventManagerBase.invokeError("Exception while parsing graphic data...");
            }
            finally
            {
                if (ab != null)
                {
                    // Unload(false) frees the bundle itself but keeps objects the callback already
                    // loaded from it, such as pooled prefabs.
                    ab.Unload(false);
                }
            }

        }

        yield return null;

        finish(url);
        bundle_www.Dispose();
        // The load counter is reset and the empty-queue event raised only when no other path is
        // loading. LoaderManager uses that event to start its next startup step.
        if (processing_urls.Count == 0)
        {
            total_files_in_load = 0;
            SkyViewEventManager.onLoadQueueIsEmpty();
        }
    }

    static void finish(URLClass url)
    {
        lock (processing_www_lock_obj)
        {
            processing_www.Remove(url.urlWithoutServer);
        }
        processing_urls.Remove(url.urlWithoutServer);
        // Guarded so the counter never drops below 0, for example after disconnectAll has already
        // reset it.
        if (total_files_in_load > 0)
        {
            total_files_in_load--;
        }
    }

    static void onLoadFailed(string reason, URLClass url, Action<AssetBundle> callback)
    {
        Dbg.logWarning("LoadBundleAsync.onLoadFailed( reason {0}  url {1} )", reason, url.urlWithoutServer);
        finish(url);
        // finish has already released this load's share of the counter. The retry started by
        // reload counts itself again when its coroutine begins.
        Managers.loaderManager().reload(url, callback);
    }

    static void getAssetBundleSize(URLClass url)
    {
        // Makes up to 5 HEAD attempts with a 5000 ms timeout each and stops at the first response.
        // A WebException is logged only on the fifth failure. Any other exception is logged on
        // every attempt and also retried.
        for (int i = 0; i < 5; i++)
        {
            {
                try
                {
                    var req = WebRequest.Create((string)url);
                    req.Method = "HEAD";
                    req.Timeout = 5000;
                    using (System.Net.WebResponse resp = req.GetResponse())
                    {
                        string fileName = getFileName((string)url);
                        long fileSize = resp.ContentLength;
                        file_sizes[fileName] = fileSize;
                    }
                    break;
                }
                catch (WebException web_exception)
                {
                    if (i == 4)
                    {
                        Dbg.logErr("LoadBundleAsync.getAssetBundleSize( url {0} )  web_exception {1}", url, web_exception);
                    }
                }
                catch (Exception e)
                {
                    Dbg.logErr("LoadBundleAsync.getAssetBundleSize( url {0} )  my_exception {1}", url, e);
                }
            }
        }
    }

    static string getFileName(string string_url)
    {
        // Takes the text after the last '/', or the whole string when there is none. It then
        // always strips the last 8 characters, the length of ".unity3d". For example,
        // "bundles/heroes.unity3d" gives "heroes".
        int last_dot_idx = string_url.LastIndexOf("/");
        string file_name = string_url.Substring(last_dot_idx + 1);
        file_name = file_name.Substring(0, file_name.Length - ".unity3d".Length);
        return file_name;
    }

    public static int getFirstLoadingFileSize()
    {
        string file_name = string.Empty;
        if (processing_urls.Count > 0)
        {
            file_name = getFileName(processing_urls[0]);
        }
        long size = 0;
        if (!string.IsNullOrEmpty(file_name))
        {
            file_sizes.TryGetValue(file_name, out size);
        }
        // size / 1024 is long division, so 2,500,000 bytes gives 2441 before rounding. The result
        // is 0 when nothing is loading or the HEAD request has not answered yet.
        return Mathf.RoundToInt(size / 1024);  // kb
    }

    public static int loadingFilesCount()
    {
        return processing_urls.Count;
    }

    public static int totalFilesInLoad()
    {
        return total_files_in_load;
    }

    public static bool isLoadingFromCache()
    {
        return is_loading_from_cache;
    }

    public static float progressOfLoadingFiles()
    {
        float progress = 0;
        try
        {
            lock (processing_www_lock_obj)
            {
                foreach (KeyValuePair<string, WWW> kvp in processing_www)
                {
                    // Entries that are null or have failed add nothing to the sum.
                    if (kvp.Value == null || !string.IsNullOrEmpty(kvp.Value.error))
                    {
                        continue;
                    }
                    // Each WWW progress runs from 0 to 1, so the sum runs from 0 up to the number
                    // of entries. Two half-done downloads give 1.0.
                    progress += kvp.Value.progress;
                }
            }
        }
        catch (Exception e)
        {
            Dbg.logWarning("LoadBundleAsync.progressOfLoadingFiles()  e {0}", e.ToString());
        }
        return progress;
    }
}
