/*
 * Drives the client's asset-bundle loading: a one-time startup sequence, pooled hero and particle
 * prefabs, mission map items, and on-demand scene, map and location bundles. Every load goes
 * through startLoadingBundleAsync, which runs LoadBundleAsync as a coroutine on this component;
 * reload retries failed loads on another server. The startup sequence is a queue of loader
 * methods. Each method either starts a bundle load or, if its content is already loaded, raises
 * onLoadQueueIsEmpty at once. That event dequeues the next method until none remain. setHero and
 * setParticle start a coroutine that waits for its pool to fill before spawning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoaderManager : MonoBehaviour
{
    #region Coroutines

    /// <summary>
    /// Coroutines started for bundle loads, including retries. disconnectAll stops them and clears
    /// the list.
    /// </summary>
    static List<Coroutine> loading_coroutines = new List<Coroutine>();

    /// <summary>
    /// Server index of the most recently started load, -1 until the first one. It is reported in
    /// the bundlesLoaded statistic.
    /// </summary>
    public static int cur_bundle_server_idx = -1;

    #endregion

    #region start loading

    /// <summary>
    /// Startup steps, run one at a time. Each step ends either when its bundle load finishes or by
    /// raising onLoadQueueIsEmpty itself.
    /// </summary>
    static Queue<Action> assets_load_functions = new Queue<Action>();
    /// <summary>
    /// Queue length when the queue is filled, used as the denominator in getPosInQueue.
    /// </summary>
    static int loaders_functions_total_count = 0;

    static bool start_loading_complete = false;
    /// <summary>
    /// Set once the queue is filled, so a second start request does nothing. Only disconnectAll
    /// clears it.
    /// </summary>
    static bool start_loading_happened = false;

    public static bool isStartLoadingInProcess()
    {
        // True whenever startup has not finished, including before it begins and after
        // disconnectAll.
        return !start_loading_complete;
    }

    public void loadAssetsBundlesOnStart()
    {
        Dbg.log("LoaderManager.loadAssetsBundlesOnStart()", true);
        // Once startup has finished, a repeat call only re-raises the completion event and
        // unblocks the GUI.
        if (start_loading_complete)
        {
            SkyViewEventManager.onStartLoadingComplete();
            Managers.blockedGUI().unblockLoading();
            return;
        }

        // Loading waits for the bundle versions, which loadBundleAsync needs to look up cached
        // copies. The handler unsubscribes itself after it fires.
        if (!AssetsBundleVersions.areLoaded())
        {
            SkyViewEventManager.assetBundleVersionsLoaded += assetBundleVersionsLoaded;
            AssetsBundleVersions.loadAssetsVersions();
        }
        else
        {
            startLoadingOfAssetsBundles();
        }
    }

    void assetBundleVersionsLoaded()
    {
        SkyViewEventManager.assetBundleVersionsLoaded -= assetBundleVersionsLoaded;
        startLoadingOfAssetsBundles();
    }

    void startLoadingOfAssetsBundles()
    {
        if (start_loading_happened)
        {
            Dbg.log("LoaderManager.startLoadingOfAssetsBundles()  start_loading_happened True", true);
            return;
        }
        Dbg.log("LoaderManager.startLoadingOfAssetsBundles()", true);
        start_loading_happened = true;
        fillLoadQueue();
        // Subscribed before the first step runs, so a step that finishes at once by raising the
        // event still moves the queue on.
        SkyViewEventManager.onLoadQueueIsEmpty += onLoadQueueIsEmpty;
        startUpdateLoadProgress(LoadingTipS.TITLE_RESOURCES);
        // The step is dequeued before it runs, so the getPosInQueue call inside it already counts
        // it.
        assets_load_functions.Dequeue()();
    }

    string getPosInQueue()
    {
        // Position is the total minus the steps still queued. With a total of 4 and 3 left, this
        // gives "1\4 ".
        return string.Format("{0}\\{1} ", loaders_functions_total_count - assets_load_functions.Count, loaders_functions_total_count);
    }

    void fillLoadQueue()
    {
        assets_load_functions.Clear();

        // With loadingOnStart set, the queue holds particles, heroes, map items and the main menu
        // scenery, 4 steps. Otherwise it holds only the main menu scenery, 1 step.
        if (MyData.loadingOnStart)
        {
            assets_load_functions.Enqueue(loadAllParticlesToPool);
            assets_load_functions.Enqueue(loadAllHeroesToPool);
            assets_load_functions.Enqueue(loadMapItemsToPool);
        }

        assets_load_functions.Enqueue(loadMainMenuScenery);

        loaders_functions_total_count = assets_load_functions.Count;
    }

    void onLoadQueueIsEmpty()
    {
        Dbg.log("LoaderManager.onLoadQueueIsEmpty()", true);
        // While subscribed, each empty-queue event moves on one step and restarts the progress
        // display for it.
        if (assets_load_functions.Count > 0)
        {
            startUpdateLoadProgress(LoadingTipS.TITLE_RESOURCES);
            assets_load_functions.Dequeue()();
        }
        else
        {
            // After the last step, the handler unsubscribes so later bundle loads no longer drive
            // the startup queue, then marks startup complete.
            SkyViewEventManager.onLoadQueueIsEmpty -= onLoadQueueIsEmpty;
            stopUpdateLoadProgress();
            start_loading_complete = true;
            SkyViewEventManager.onStartLoadingComplete();

            MyStatistics.trackEvent(StatisticsId.bundlesLoaded, string.Format("{0}", cur_bundle_server_idx));
        }
    }
    #endregion

    #region Bundle asset loader
    public void startLoadingBundleAsync(URLClass url, Action<AssetBundle> callback = null)
    {
        Dbg.logFormat("LoaderManager.startLoadingBundleAsync( url {0} )", url);
        loading_coroutines.Add(StartCoroutine(LoadBundleAsync.loadBundleAsync(url, callback)));
        cur_bundle_server_idx = url.getNumberOfServer();
    }

    public void reload(URLClass url, Action<AssetBundle> callback = null)
    {
        Dbg.logFormat("LoaderManager.reload( url {0} )", url);

        // The error statistic records the server that failed, before switchServer moves the URL to
        // another one. The retry then goes through startLoadingBundleAsync like any other load.
        MyStatistics.trackEvent(StatisticsId.bundlesLoadingError, string.Format("{0}", url.getNumberOfServer()));
        url.switchServer();
        Managers.loaderManager().startLoadingBundleAsync(url, callback);
    }
    #endregion

    #region main menu

    bool main_menu_scenery_loaded = false;

    public void disconnectAll()
    {
        Dbg.logFormat("LoaderManager.disconnectAll()");

        SkyViewEventManager.onLoadQueueIsEmpty -= onLoadQueueIsEmpty;
        SkyViewEventManager.assetBundleVersionsLoaded -= assetBundleVersionsLoaded;

        AssetsBundleVersions.disconnectAll();

        // Stops every load coroutine started here. LoadBundleAsync.disconnectAll below then clears
        // that class's bookkeeping.
        loading_coroutines.ForEach(x => MonoBehaviourExpands.myStopCoroutine(this, ref x));
        loading_coroutines.Clear();

        assets_load_functions.Clear();
        loaders_functions_total_count = 0;

        // Only the start and in-progress flags are reset. The loaded flags for heroes, particles,
        // map items and scenery keep their values, so those loader methods still return early
        // afterwards.
        start_loading_complete = false;
        start_loading_happened = false;
        heroes_loading = false;
        particles_loading = false;

        stopUpdateLoadProgress();

        LoadBundleAsync.disconnectAll();
    }

    public bool isMainMenuSceneryLoaded()
    {
        return main_menu_scenery_loaded;
    }

    public void loadMainMenuScenery()
    {
        // Already loaded, so raising the event directly lets the startup queue move on without a
        // download.
        if (main_menu_scenery_loaded)
        {
            SkyViewEventManager.onLoadQueueIsEmpty();
            return;
        }
        Managers.blockedGUI().setLoadingLabel(getPosInQueue() + LoadingTipS.TITLE_SCENERY);

        string url = SceneNameAndPathById.getUrlPathByMainMenu();
        startLoadingBundleAsync((URLClass)url, loadSceneryCallback);
    }

    void loadSceneryCallback(AssetBundle asset_bundle)
    {
        Managers.mainMenuSceneryUI().parseSceneryAssetBundle(asset_bundle);
        // Marked loaded only after the scenery has been parsed, and then the main menu is
        // announced as ready.
        main_menu_scenery_loaded = true;

        SkyViewEventManager.onMainMenuLoadFinished();
    }

    #endregion

    #region Heroes

    /*
     NOTE:
    Инстанциирование и последующее уничтожение объектов - наиболее ресурсоемкая операция. 
    Особенно это заметно при создании сложных 3D-объектов. Поэтому далее рассмотрим, как можно 
    упростить задачу создания 3D-объектов. Первый способ – организация пула объектов.

    суть использования пула GameObject-ов: Определяется требуемое количество экземпляров каждого 
    из используемых игровых объектов. При этом создаются «пробники» соответствующих объектов 
    (инстанциирование), которые затем при необходимости клонируются для формирования пула (готового буфера объектов). 
    В процессе игры пулы создаются только в моменты завершения этапа загрузки уровня и должны хранится в памяти. 
    Никакие операции инстанциирования или уничтожения игровых объектов во время уровня не применяются. 
    Описанный подход упрощает отладку (нагрузка на линии инстанциирования конкретных объектов проявляется только 
    на этапе завершения загрузки уровня – этого вполне достаточно для еe диагностики)
    */
    Pool heroes_pool;  // spawn and despawn from here
    bool heroes_loaded = false;
    /// <summary>
    /// heroes_loading stops setHero from starting a second load while one is running. heroes_loaded
    /// is what getHeroFromPool waits on.
    /// </summary>
    bool heroes_loading = false;
    /// <summary>
    /// Maps each barrack item to its prefab in the pool container. loadHeroToPool fills it.
    /// </summary>
    Dictionary<BarrackItemId, GameObject> hero_prefab_by_unit_barrack_id  = new Dictionary<BarrackItemId, GameObject>();

    public bool heroesLoaded()
    {
        return heroes_loaded;
    }

    public void setHero(BarrackItemId barrack_item_id, Transform root, Action<GameObject> callback = null, Action<List<object>> callbackUniversal = null, List<object> params_callback = null)
    {
        // Starts the hero bundle only when it is neither loaded nor loading. The spawn itself
        // waits in a coroutine until the pool is filled.
        if (!heroes_loaded && !heroes_loading)
        {
            loadAllHeroesToPool();
        }
        StartCoroutine(getHeroFromPool(barrack_item_id, root, callback, callbackUniversal, params_callback));
    }

    public void resetHero(GameObject hero)
    {
        if (!hero)
        {
            Dbg.logWarning("LoaderManager.resetHero() hero in null!");
            return;
        }
        // The layer goes back to Default before the hero returns to the pool.
        LayersManager.changeLayer(hero, "Default");
        if (heroes_pool != null)
        {
            heroes_pool.Despawn(hero);
        }
    }

    IEnumerator getHeroFromPool(BarrackItemId barrack_item_id, Transform root, Action<GameObject> callback = null, Action<List<object>> callbackUniversal = null, List<object> params_callback = null)
    {
        // Polls each frame until loadHeroesCallback has filled the pool.
        while (!heroes_loaded)
        {
            yield return null;
        }
        GameObject hero_prefab = null;
        // An id with no prefab leaves hero_prefab null, which is passed to Spawn unchanged.
        hero_prefab_by_unit_barrack_id.TryGetValue(barrack_item_id, out hero_prefab);
        GameObject hero = heroes_pool.Spawn(hero_prefab, Vector3.zero, Quaternion.identity, root);
        // The local transform is reset under root, so a reused pooled instance does not keep its
        // previous scale, position or rotation.
        hero.transform.localScale = Vector3.one;
        hero.transform.localPosition = Vector3.zero;
        hero.transform.localEulerAngles = Vector3.zero;

        if (callback != null)
        {
            callback(hero);
        }

        if (callbackUniversal != null)
        {
            // The hero is appended to the caller's list, or to a new list when none was given. The
            // universal callback receives the caller's parameters followed by the hero.
            if (params_callback == null)
            {
                params_callback = new List<object>();
            }
            params_callback.Add(hero);
            callbackUniversal(params_callback);
        }
    }

    public void loadAllHeroesToPool()
    {
        // Already loaded, so the event is raised to let the startup queue move on.
        if (heroes_loaded)
        {
            SkyViewEventManager.onLoadQueueIsEmpty();
            return;
        }
        Dbg.log("LoaderManager.loadAllHeroesToPool()", true);
        startUpdateLoadProgress(LoadingTipS.TITLE_BRIGADE);
        Managers.blockedGUI().setLoadingLabel(getPosInQueue() + LoadingTipS.TITLE_HEROES);

        if (heroes_pool == null)
        {
            heroes_pool = PoolManager.GetPool("Characters");
        }

        string url = HeroNameAndPathById.getUrlPath();
        heroes_loading = true;
        startLoadingBundleAsync((URLClass)url, loadHeroesCallback);
    }

    void loadHeroesCallback(AssetBundle asset_bundle)
    {
        // Loads one prefab per barrack item while the bundle is still open. LoadBundleAsync
        // unloads the bundle with Unload(false) as soon as this callback returns.
        List<BarrackItem> heroId = GlobalCache.allBarrackItemsAsList();
        heroId.ForEach(x => loadHeroToPool(x.barrack_item_id, asset_bundle));

        // Set only after every prefab is registered, which releases any waiting getHeroFromPool
        // coroutines.
        heroes_loaded = true;
    }

    void loadHeroToPool(BarrackItemId barrack_item_id, AssetBundle asset_bundle)
    {
        string hero_name = HeroNameAndPathById.getMeshNameById(barrack_item_id);

        GameObject hero = asset_bundle.LoadAsset(hero_name, typeof(GameObject)) as GameObject;
        // worldPositionStays is false, so the prefab keeps its local transform inside the pool
        // container.
        hero.transform.SetParent(heroes_pool.container, false);

        CharacterAnimCoef character_anim_coef = hero.GetComponentInChildren<CharacterAnimCoef>();
        // For these two heroes, static particle objects are attached at particle_root entries 0
        // and 1 of the CharacterAnimCoef found on the hero or its children.
        if (barrack_item_id == BarrackItemId.HERO_LINA)
        {
            Transform trans_eye_1 = character_anim_coef.particle_root[0];
            Transform trans_eye_2 = character_anim_coef.particle_root[1];
            Managers.particleHelper().getStaticObject(BarrackItemId.HERO_LINA, trans_eye_1);
            Managers.particleHelper().getStaticObject(BarrackItemId.HERO_LINA, trans_eye_2);
        }

        else if (barrack_item_id == BarrackItemId.HERO_ZEVS)
        {
            Transform trans_eye_1 = character_anim_coef.particle_root[0];
            Transform trans_eye_2 = character_anim_coef.particle_root[1];
            Managers.particleHelper().getStaticObject(BarrackItemId.HERO_ZEVS, trans_eye_1);
            Managers.particleHelper().getStaticObject(BarrackItemId.HERO_ZEVS, trans_eye_2);
        }

        // Each hero prefab gets a pool entry capped at 7 instances, with none created in advance.
        PoolOptions poolOptions = new PoolOptions();
        poolOptions.prefab = hero;
        poolOptions.limit = true;
        poolOptions.maxCount = 7;
        poolOptions.preLoad = 0;
        heroes_pool._PoolOptions.Add(poolOptions);

        // Adds or replaces, so a repeated id keeps the last prefab loaded.
        if (hero_prefab_by_unit_barrack_id.ContainsKey(barrack_item_id))
        {
            hero_prefab_by_unit_barrack_id[barrack_item_id] = hero;
        }
        else
        {
            hero_prefab_by_unit_barrack_id.Add(barrack_item_id, hero);
        }
    }
    #endregion

    #region Particle at effects

    Pool particle_pool;  // spawn and despawn from here
    bool particles_loaded = false;
    bool particles_loading = false;
    Dictionary<ParticleIds, GameObject> particle_prefab_by_particle_id = new Dictionary<ParticleIds, GameObject>();

    public void setParticle(ParticleIds particle_ids, Transform root, Action<GameObject> callback = null, Action<List<object>> callbackUniversal = null, List<object> params_callback = null)
    {
        if (!particles_loaded && !particles_loading)
        {
            loadAllParticlesToPool();
        }
        StartCoroutine(getParticleFromPool(particle_ids, root, callback, callbackUniversal, params_callback));
    }

    IEnumerator getParticleFromPool(ParticleIds particle_id, Transform root, Action<GameObject> callback = null, Action<List<object>> callbackUniversal = null, List<object> params_callback = null)
    {
        // Waits until loadParticlesCallback has registered every particle prefab.
        while (!particles_loaded)
        {
            yield return null;
        }
        GameObject particle_prefab = null;
        particle_prefab_by_particle_id.TryGetValue(particle_id, out particle_prefab);
        GameObject particle = particle_pool.Spawn(particle_prefab, Vector3.zero, Quaternion.identity, root);
        particle.transform.localScale = Vector3.one;
        particle.transform.localPosition = Vector3.zero;
        particle.transform.localEulerAngles = Vector3.zero;

        if (callback != null)
        {
            callback(particle);
        }

        if (callbackUniversal != null)
        {
            if (params_callback == null)
            {
                params_callback = new List<object>();
            }
            params_callback.Add(particle);
            callbackUniversal(params_callback);
        }
    }

    void loadAllParticlesToPool()
    {
        if (particles_loaded)
        {
            SkyViewEventManager.onLoadQueueIsEmpty();
            return;
        }
        Managers.blockedGUI().setLoadingLabel(getPosInQueue() + LoadingTipS.TITLE_PARTICLES);

        if (particle_pool == null)
        {
            particle_pool = PoolManager.GetPool("Particles");
        }

        string url = ParticleNameAndPathById.getUrlPath();
        particles_loading = true;
        startLoadingBundleAsync((URLClass)url, loadParticlesCallback);
    }

    void loadParticlesCallback(AssetBundle asset_bundle)
    {
        // Steps through the enum by value from HOG_ACID_BOLT up to, but not including,
        // MOON_BERSERKER_GO_NO_MANA. Every value in that numeric range is loaded; the upper bound
        // is not.
        for (ParticleIds ids = ParticleIds.HOG_ACID_BOLT; ids < ParticleIds.MOON_BERSERKER_GO_NO_MANA; ids++)
        {
            loadParticleToPool(ids, asset_bundle);
        }

        particles_loaded = true;
    }

    void loadParticleToPool(ParticleIds particle_id, AssetBundle asset_bundle)
    {
        string particle_name = ParticleNameAndPathById.getMeshNameById(particle_id);

        GameObject particle = asset_bundle.LoadAsset(particle_name, typeof(GameObject)) as GameObject;
        particle.transform.SetParent(particle_pool.container, false);

        // Effects that carry EffectSettings get their audio source set up before they are pooled.
        EffectSettings effect_settings = particle.GetComponent<EffectSettings>();
        if (effect_settings != null)
        {
            Managers.heroesBattleSounds().initAudioSourceParticle(effect_settings);
        }

        // Particle entries set the prefab and particle id; every other pool option keeps its
        // PoolOptions default.
        PoolOptions poolOptions = new PoolOptions();
        poolOptions.prefab = particle;
        poolOptions.particle_ids = particle_id;
        particle_pool._PoolOptions.Add(poolOptions);

        if (particle_prefab_by_particle_id.ContainsKey(particle_id))
        {
            particle_prefab_by_particle_id[particle_id] = particle;
        }
        else
        {
            particle_prefab_by_particle_id.Add(particle_id, particle);
        }
    }
    #endregion

    #region mission map

    // загружаются на экране Выбора Миссий(рисунок дороги, деревья, кресты и т.д.)
    void loadMapItemsToPool()
    {
        if (map_items_loaded)
        {
            // Already loaded, so the event is raised to move the startup queue on without a
            // download.
            SkyViewEventManager.onLoadQueueIsEmpty();
            return;
        }
        Managers.blockedGUI().setLoadingLabel(getPosInQueue() + LoadingTipS.TITLE_MISSION_COMMON);

        string url = MissionNameAndPathById.getUrlPathForCommonMapItem();
        startLoadingBundleAsync((URLClass)url, loadMapItemsCallback);
    }

    bool map_items_loaded = false;

    void loadMapItemsCallback(AssetBundle asset_bundle)
    {
        // Both loops include their upper bounds and step through every enum value in between.
        for (UIMissionTypes i = UIMissionTypes.Big; i <= UIMissionTypes.IconLabyrinth; i++)
        {
            MissionItemPool.loadMapItemToPool(i, asset_bundle);
        }

        for (ParticleUIIds i = ParticleUIIds.ACTIVE_MISSION_LIGHT; i <= ParticleUIIds.RAMBO_BASTION; i++)
        {
            MissionItemPool.loadMapParticlesToPool(i, asset_bundle);
        }

        map_items_loaded = true;
    }

    public void loadMissionMap(MissionMapIds mission_map_id, Action<AssetBundle> callback)
    {
        // This and the later on-demand loads show a progress display but are not part of the
        // startup queue. When one finishes, the empty-queue event fires only if no other load is
        // still pending.
        startUpdateLoadProgress(LoadingTipS.TITLE_MISSION);

        string url = MissionNameAndPathById.getUrlPathById(mission_map_id);
        startLoadingBundleAsync((URLClass)url, callback);
    }

    public void loadMapOfMaps(MAIN_MAP_ACTS act_id, Action<AssetBundle> callback)
    {
        startUpdateLoadProgress(LoadingTipS.TITLE_MISSION);

        string url = SceneNameAndPathById.getUrlPathByMainMap(act_id);
        startLoadingBundleAsync((URLClass)url, callback);
    }
    #endregion

    #region mines

    public void loadMaps(SceneLocationId scene_location_id, Action<AssetBundle> callback, string loading_title)
    {
        startUpdateLoadProgress(loading_title);

        string url = BossCrusadeNameAndPathById.getUrlPathByLocation(scene_location_id);
        startLoadingBundleAsync((URLClass)url, callback);
    }

    #endregion

    #region scene
    
    public void loadScene(SceneLocationId scene_id, Action<AssetBundle> callback, string loading_title)
    {
        startUpdateLoadProgress(loading_title);

        string scene_url = SceneNameAndPathById.getUrlPathById(scene_id);
        startLoadingBundleAsync((URLClass)scene_url, callback);
    }
    #endregion

    #region battle location
    public void loadBattleLocation(Action<AssetBundle> callback)
    {
        startUpdateLoadProgress(LoadingTipS.TITLE_LOCATION);

        string url = LocationNameAndPathById.getUrlLocationPath();
        startLoadingBundleAsync((URLClass)url, callback);
    }
    
    public void loadArenaLocation(Action<AssetBundle> callback)
    {
        startUpdateLoadProgress(LoadingTipS.TITLE_LOCATION);
        {
            string url = LocationNameAndPathById.getUrlArenaPath();
            startLoadingBundleAsync((URLClass)url, callback);
        }
    }
    #endregion

    #region Canceling Progress Load

    public void stopUpdateLoadProgress()
    {
        // Nothing to stop before the first progress coroutine has started.
        if (progress_load_update == null)
        {
            return;
        }
        StopCoroutine(progress_load_update);
    }

    /// <summary>
    /// Holds the last progress coroutine started. The field is not cleared when that coroutine is
    /// stopped.
    /// </summary>
    Coroutine progress_load_update = null;  // стартовать перед отображением окна загрузки

    private void startUpdateLoadProgress(string block_loading_label)
    {
        // Keeps at most one progress coroutine running: the previous one stops before the GUI is
        // blocked with the new label.
        stopUpdateLoadProgress();  // остановить предыдущую
        Managers.blockedGUI().blockLoading(block_loading_label);
        progress_load_update = StartCoroutine(ProgressLoading.updateLoadProgress());
    }

    #endregion
}
