/*
 * Caches assets loaded from AssetBundles, keyed by bundle path, asset name and LoadSource, on top
 * of the bundle handles supplied by BundleManager. Load and LoadTask work synchronously and
 * LoadAsync asynchronously; all of them reuse a cached AssetTask and join any in-flight one in
 * m_Taskes for the same key, so equal requests share one task. Update must run every frame:
 * UpdateTaskes advances in-flight AssetTasks and moves finished ones into the cache. UpdateCache,
 * at most once a second, releases cached tasks whose refCount has fallen to one once their
 * AssetCache policy expires. AssetTask waits for its bundle, then loads the asset synchronously or
 * through a throttled AssetBundleRequest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LuaInterface;
using LuaFramework;

/// <summary>
/// 资源加载器
/// </summary>
public static class AssetManager
{
    private const float SHORT_CACHE_TIME = 60;  //短时间缓存时间60s
    private const float LONG_CACHE_TIME = 600;  //长时间缓存时间600s
    private const float UPDATE_CACHE_INTERVAL = 1;  //缓存更新时间间隔1s
    private static List<AssetTask> m_Cache = new List<AssetTask>();
    private static float m_LastUpdateCache = Time.time; //上一次更新缓存时间
    private static int m_DestroyCount = 0; //释放的资源计数
    /// <summary>
    /// With the default int.MaxValue, m_DestroyCount can never exceed it, so
    /// Resources.UnloadUnusedAssets runs only on a forced UpdateCache unless this is lowered.
    /// </summary>
    public static int maxDestroyCount = int.MaxValue; //释放的资源计数大于这个值时调用一次UnloadUnusedAssets()
    private static List<AssetTask> m_Taskes = new List<AssetTask>(); //用于加载资源中, 加载完成就移出这个列表进入缓存
    public static List<AssetTask> cache { get { return m_Cache; } }
    public static int cacheCount { get { return m_Cache.Count; } }

    /// <summary>
    /// 每帧更新
    /// </summary>
    public static void Update()
    {
        UpdateCache(false);
        UpdateTaskes();
    }
    
    /// <summary>
    /// 定时更新缓存
    /// </summary>
    /// <param name="force">True表示强制缓存强制更新</param>
    public static void UpdateCache(bool force = false)
    {
        float curTime = Time.time;
        // With the 1 s interval, a call at 10.4 s after a pass at 10.0 s returns early; the next
        // unforced pass runs once Time.time reaches 11.0 s.
        if (!force && m_LastUpdateCache + UPDATE_CACHE_INTERVAL > curTime) //时间间隔不满足更新要求也非强制更新则return
        {
            return;
        }
        m_LastUpdateCache = curTime;

        //遍历缓存, 只剩缓存自身引用的资源按缓存类型决定是否释放
        for (int i = m_Cache.Count - 1; i >= 0; i--) 
        {
            // The loop runs backwards so RemoveAt(i) does not shift entries still to be visited.
            AssetTask task = m_Cache[i]; 
            if (task.refCount == 1) //缓存就1个引用, 可以销毁了
            {
                bool needRelease = false; //是否需要销毁
                if (force) //强制更新则销毁
                {
                    needRelease = true;
                }
                else
                {
                    // The switch has no case for AssetCache.Scene, so unforced passes never
                    // release Scene entries; only OnEnterScene or a forced pass does.
                    switch (task.cache)
                    {
                        case AssetCache.None: //不缓存
                            needRelease = true;
                            break;
                        case AssetCache.ShortTime:  //短时间
                            // Example: a ShortTime task last used at 100 s is released on the
                            // first pass after 160 s; a LongTime one waits until after 700 s.
                            if(task.lastUseTime + SHORT_CACHE_TIME < curTime)
                            {
                                needRelease = true;
                            }
                            break;
                        case AssetCache.LongTime:   //长时间缓存
                            if (task.lastUseTime + LONG_CACHE_TIME < curTime)
                            {
                                needRelease = true;
                            }
                            break;
                    }
                }
                if (needRelease)
                {
                    m_Cache.RemoveAt(i);
                    task.Release();
                    m_DestroyCount++;
                }
            }
            else if (task.refCount < 1) //无引用则清除缓存
            {
                // Below one reference the task is dropped without counting toward m_DestroyCount.
                task.Release();
                m_Cache.RemoveAt(i);
            }
            else
            {
                // Refreshing on every pass while the asset is still referenced means the expiry
                // countdown starts only after the last outside reference is gone, accurate to
                // about the update interval.
                task.lastUseTime = curTime;
            }
        }

        //强制执行或释放资源计数大于maxDestroyCount时调用UnloadUnusedAssets(), 卸载没有被引用的资源
        if (force || m_DestroyCount > maxDestroyCount)
        {
            Resources.UnloadUnusedAssets();
            m_DestroyCount = 0;
        }
    }

    /// <summary>
    /// 进入场景释放场景缓存
    /// </summary>
    public static void OnEnterScene()
    {
        // Scene entries still held elsewhere survive the scene change and stay cached.
        for (int i = m_Cache.Count - 1; i >= 0; i--)
        {
            AssetTask task = m_Cache[i];
            //只释放没有外部引用的场景缓存
            if (task.refCount == 1 && 
                task.cache == AssetCache.Scene)
            {
                m_Cache.RemoveAt(i);
                task.Release();
                m_DestroyCount++;
            }
        }

        if (m_DestroyCount > maxDestroyCount)
        { //销毁资源计数大于maxDestroyCount时调用UnloadUnusedAssets()
            Resources.UnloadUnusedAssets();
            m_DestroyCount = 0;
        }
    }

    //在taskes中查找
    private static AssetTask FindTaskImpl(string path, string name, LoadSource source, IEnumerable<AssetTask> taskes)
    {
        // The first match in list order wins. Because PathEquals treats a null or empty name as a
        // wildcard, a query without a name can return any asset cached from that bundle.
        foreach (AssetTask task in taskes)
        {
            if (task.PathEquals(path, name, source))
            {
                return task;
            }
        }
        return null;
    }

    /// <summary>
    /// 查找缓存中的资源
    /// </summary>
    /// <param name="path">资源所在ab包的路径</param>
    /// <param name="name">资源名</param>
    /// <param name="source"></param>
    /// <returns></returns>
    public static AssetTask FindCache(string path, string name, LoadSource source = LoadSource.Auto)
    {
        return FindTaskImpl(path, name, source, m_Cache);
    }

    /// <summary>
    /// 卸载一个资源
    /// </summary>
    /// <param name="path">加载的时候的路径</param>
    /// <param name="name">资源名称</param>
    /// <param name="source"></param>
    /// <returns></returns>
    public static bool Unload(string path, string name = null, LoadSource source = LoadSource.Auto)
    {
        // Looks in the cache first, then among in-flight tasks, and releases only the first match.
        // Unlike the load methods, this does not pass the path through CheckPathExtension.
        AssetTask task = FindTask(path, name, source);
        Debug.Log("task" + (task != null));
        if (task != null)
        {
            task.Release();
            return true;
        }
        return false;
    }
	
    //确保path后边是unity3d
    private static string CheckPathExtension(string path)
    {
        // Examples: "data" stays "data", "ui/login" becomes "ui/login.unity3d", and
        // "ui/login.unity3d" is unchanged. A null path throws at EndsWith.
        if (path == "data") //数据内置
        {
            return path;
        }

        if (!path.EndsWith(".unity3d")) //没有后缀, 加上后缀, 强制统一后缀就是AssetBundle后缀
        {
            path += ".unity3d";
        }

        return path;
    }

    ///<summary>
    ///同步加载一个资源
    ///</summary>
    ///<param name="path">路径</param>
    ///<param name="name">资源名</param>
    ///<param name="assetType">资源类型</param>
    ///<param name="cache">缓存类型, 短缓存60s, 长缓存600s</param>
    ///<param name="source">指明资源是热更资源还是内置资源</param>
    public static UnityEngine.Object Load(string path, string name = null, Type assetType = null, 
        AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto)
    {
        LoadTaskR task = LoadTask(path, name, assetType, cache, source);
        // Returns null when either the bundle or the asset could not be loaded.
        return task != null ? (UnityEngine.Object)task.resource : null;
    }

    ///<summary>
    ///同步加载一个资源
    ///</summary>
    ///<typeparam name="T">资源类型</typeparam>
    ///<param name="path">路径</param>
    ///<param name="name">资源名</param>
    ///<param name="cache">缓存类型, 短缓存60s, 长缓存600s</param>
    ///<param name="source">指明资源是热更资源还是内置资源</param>
    public static T Load<T>(string path, string name = null, 
        AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto) where T : UnityEngine.Object
    {
        return (T)Load(path, name, typeof(T), cache, source);
    }
    
    ///<summary>
    ///同步加载一个资源
    ///</summary>
    ///<param name="path">路径</param>
    ///<param name="name">资源名</param>
    ///<param name="assetType">资源类型</param>
    ///<param name="cache">缓存类型, 短缓存60s, 长缓存600s</param>
    ///<param name="source">指明资源是热更资源还是内置资源</param>
    public static LoadTaskR LoadTask(string path, string name = null, Type assetType = null, 
        AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto)
    {
        if (assetType == null)
        {
            assetType = typeof(UnityEngine.Object);
        }

        path = CheckPathExtension(path);
        AssetTask task = FindCache(path, name, source);
        if (task != null) //已经缓存则取出
        {
            // Keeps the larger of the two AssetCache values in enum order, so reuse can move the
            // policy up but never down.
            if (task.cache < cache) //如果缓存时间比调用者给予的缓存时间短, 那么就用调用者给予的时间
            {
                task.cache = cache;
            }
            return new LoadTaskR(task, null, true);
        }

        // When the load succeeds, the bundle handle is kept on the task; on the failure path below
        // it is released.
        LoadTaskR bundleTask = BundleManager.LoadTask(path, source); //加载assetbundle, 加载失败则返回null
        if (bundleTask == null)
        {
            return null;
        }

        //获取assetbundle自身
        AssetBundle bundle = (AssetBundle)bundleTask.resource;

        //获取当前bundle存的文件列表中第一个文件, 加载资源使用
        string assetName = name;
        if (string.IsNullOrEmpty(assetName))
        {
            var array = bundle.GetAllAssetNames(); //获取bundle中所有资源名
            // With no name, the first entry of GetAllAssetNames is loaded, so the bundle must hold
            // at least one asset.
            assetName = array[0];
        }

        //加载bundle中的资源
        UnityEngine.Object asset = bundle.LoadAsset(assetName, assetType);
        if (asset == null)
        {
            // Releasing the bundle handle here keeps a failed lookup from holding the bundle open.
            bundleTask.Unload();
            return null;
        }

        // A matching async request started earlier is completed by this synchronous load rather
        // than loading the asset a second time.
        task = FindLoadTask(path, name, source); //从正在加载中的资源进行查找
        if (task == null)
        {
            task = new AssetTask();
            task.path = path;
            task.name = name;
            task.source = source;
            task.cache = cache;
        }
        else //从加载列表中移除, 放入缓存
        {
            if (task.cache < cache)
            {
                task.cache = cache;
            }
            m_Taskes.Remove(task);
            // The in-flight task's own bundle handle is dropped because the handle obtained by
            // this call replaces it below.
            task.bundleTask.Unload();
            // The pending AssetBundleRequest is abandoned, and decrementing requestCount frees its
            // slot under AssetTask.maxRequestCount.
            if (task.request != null)
            {
                task.request = null;
                AssetTask.requestCount--;
            }
        }

        //设置task
        task.SetDone(asset);
        task.bundleTask = bundleTask;
        task.lastUseTime = Time.time;
        m_Cache.Add(task);

        return new LoadTaskR(task, null, true);
    }

    public static List<AssetTask> taskes { get { return m_Taskes; } }
    public static int taskCount { get { return m_Taskes.Count; } }

    /// <summary>
    /// 请求一个资源, 存在回调
    /// </summary>
    public static LoadTaskR LoadAsync(string path, string name = null, Type assetType = null, 
        FunctionWrapper onFinish = null, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        if(assetType == null)
        {
            assetType = typeof(UnityEngine.Object);
        }
        path = CheckPathExtension(path);
        AssetTask task = FindCache(path, name, source);
        if (task != null)
        {
            if (task.cache < cache)
            {
                task.cache = cache;
            }
            // The handle carrying onFinish is created before CallFinish is invoked on the already
            // finished task.
            LoadTaskR t = new LoadTaskR(task, onFinish, true);
            task.CallFinish();
            return t;
        }

        task = FindLoadTask(path, name, source);
        // The in-flight task is shared, and SetPriority raises its bundle priority when this
        // request asks for more.
        if (task != null)
        {
            task.SetPriority(priority);
            if (task.cache < cache)
            {
                task.cache = cache;
            }
            return new LoadTaskR(task, onFinish, true);
        }

        // The bundle loads with no callback of its own; AssetTask.Update polls bundleTask each
        // frame instead.
        LoadTaskR bundleTask = BundleManager.LoadAsync(path, null, source, priority);
        if (bundleTask == null)
        {
            // On failure onFinish runs synchronously with null before null is returned.
            if(onFinish != null)
            {
                onFinish.Call(null);
            }
            return null;
        }
        task = new AssetTask();
        task.bundleTask = bundleTask;
        task.path = path;
        task.name = name;
        task.resourceType = assetType;
        // The source is taken from the bundle handle rather than the argument, so an Auto request
        // is stored under whatever source that handle reports.
        task.source = bundleTask.source;
        task.cache = cache;
        m_Taskes.Add(task);
        return new LoadTaskR(task, onFinish, true);
    }

    /// <summary>
    /// 请求一个资源, 存在回调
    /// </summary>
    public static LoadTaskR LoadAsync(string path, string name, Type assetType, 
        Action<UnityEngine.Object> onFinish, float delay = 0, 
        AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        // FunctionWrapper.CreateT returns null for a null onFinish, so the core overload may
        // receive null here.
        return LoadAsync(path, name, assetType, FunctionWrapper.CreateT(onFinish, delay), cache, source, priority);
    }

    /// <summary>
    /// 请求一个资源, 存在回调
    /// </summary>
    public static LoadTaskR LoadAsync(string path, string name, System.Type assetType, 
        LuaFunction onFinish, float delay = 0, 
        AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        return LoadAsync(path, name, assetType, FunctionWrapper.Create(onFinish, delay), cache, source, priority);
    }
    
    /// <summary>
    /// 请求一个资源
    /// </summary>
    public static LoadTaskR LoadAsync<T>(string path, string name = null, Action<T> onFinish = null, float delay = 0, 
        AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal) where T : UnityEngine.Object
    {
        return LoadAsync(path, name, typeof(T), FunctionWrapper.CreateT(onFinish, delay), cache, source, priority);
    }

    //在等待加载的task中进行查找
    public static AssetTask FindLoadTask(string path, string name, LoadSource source = LoadSource.Auto)
    {
        return FindTaskImpl(path, name, source, m_Taskes);
    }

    /// <summary>
    /// 查找缓存或者未完成的task
    /// 包含cache或Loadtaskes中
    /// </summary>
    public static AssetTask FindTask(string path, string name, LoadSource source = LoadSource.Auto)
    {
        // The cache is searched first, so a finished task wins over an in-flight one with the same
        // key.
        AssetTask task = FindCache(path, name, source);
        if (task == null)
        {
            task = FindLoadTask(path, name, source);
        }
        return task;
    }

    private static void UpdateTaskes()
    {
        for (int i = m_Taskes.Count - 1; i >=0; i--)
        {
            AssetTask task = m_Taskes[i];
            // refCount 1 cancels the load. Destroy releases the task's bundle handle, and the task
            // is not cached.
            if (task.refCount == 1) //只剩一个引用, 说明已无人需要该资源, 取消加载
            {
                m_Taskes.RemoveAt(i);
                task.Destroy(); //release at Destroy
                task.m_Error = "cancelled";
            }
            else
            {
                // Update either starts the asset load once the bundle is ready or completes it;
                // see AssetTask.Update.
                task.Update();
                if (task.isDone)
                {
                    m_Taskes.RemoveAt(i);
                    // A successful task enters the cache with lastUseTime set to now, which starts
                    // its cache clock. A failed one is released instead of cached, so a later
                    // request for the same key starts a fresh load.
                    if (string.IsNullOrEmpty(task.error)) //加载成功则放入缓存
                    {
                        task.lastUseTime = Time.time;
                        m_Cache.Add(task);
                    }
                    else //加载失败则释放管理器的引用
                    {
                        task.Release();
                    }
                }
            }
        }
    }
}

/// <summary>
/// Loads one asset from a bundle handle. It waits for bundleTask, then loads the named asset either
/// in one LoadAsset call or, when the static async flag is set, through an AssetBundleRequest
/// polled in Update.
/// </summary>
public class AssetTask : LoadTask
{
    /// <summary>
    /// Shared by every AssetTask: when true, assets load through LoadAssetAsync and count against
    /// requestCount.
    /// </summary>
    public static bool async;    //是否异步加载资源
    /// <summary>
    /// Incremented when Update starts an AssetBundleRequest. Decremented when one completes or when
    /// AssetManager.LoadTask abandons it.
    /// </summary>
    public static int requestCount = 0; //记录异步加载资源个数

    public string name; //资源名
    public LoadTaskR bundleTask = null; //资源所在的ab包的加载任务
    public AssetBundleRequest request = null; //异步加载资源的请求

    public AssetCache cache;    //缓存时间
    public float lastUseTime;   //上次使用该资源的时间

    public string m_Error;
    public bool m_IsDone;

    public UnityEngine.Object asset
    {
        get { return resource as UnityEngine.Object; }
        set { resource = value; }
    }

    public override string error { get { return m_Error; } }
    public override bool isDone { get { return m_IsDone; } }
    
    #region for asynctask

    private const float BUNDLE_PERCENT = 0.8f; //ab加载占总进度的比例

    //ab加载占前0.8, 资源加载占后0.2
    public override float progress
    {
        get
        {
            if (isDone)
            {
                return 1;
            }
            else if (request != null) //异步方式.
            {
                // Example: a bundle 50% loaded gives Lerp(0, 0.8, 0.5) = 0.4, and a request 50%
                // done gives Lerp(0.8, 1, 0.5) = 0.9. In synchronous mode no request exists, so
                // progress jumps from at most 0.8 to 1.
                return Mathf.Lerp(BUNDLE_PERCENT, 1, request.progress);
            }
            else if (bundleTask != null)
            {
                return Mathf.Lerp(0, BUNDLE_PERCENT, bundleTask.progress);
            }
            else
            {
                return 0;
            }
        }
    }

    //先等待bundle加载完成, 再从bundle中加载asset
    public override void Update()
    {
        if (isDone) //已经加载完成不再更新
        {
            return;
        }

        if (request != null) //异步加载asset
        {
            if (request.isDone) //已经加载完成
            {
                this.asset = request.asset;
                request = null;
                requestCount--;
                // A request that ends with a null asset still finishes the task, but with an
                // error, so UpdateTaskes releases it rather than caching it.
                if (asset == null)
                {
                    m_Error = string.Format("asset {0} not exist!", name);
                }
                OnFinish();
            }
        }
        else if (bundleTask != null && bundleTask.isDone) //bundle加载完成
        {
            // The bundle's error is copied into this task so its users see why the asset failed.
            if (!string.IsNullOrEmpty(bundleTask.error)) //ab加载失败, 结束加载这个asset
            {
                m_Error = bundleTask.error;
                OnFinish();
            }
            else //ab加载成功
            {
                AssetBundle bundle = bundleTask.resource as AssetBundle;
                if (bundle == null)
                {
                    m_Error = "bundle not exist!";
                    OnFinish();
                }
                else
                {
                    string assetName = name;
                    var array = bundle.GetAllAssetNames();
                    if(string.IsNullOrEmpty(assetName))
                    {
                        // With no name, the first asset in the bundle is used, which requires it
                        // to hold at least one.
                        assetName = array[0];
                    }
                    if (async) //异步加载asset
                    {
                        // When maxRequestCount requests are already running, nothing starts and
                        // the task stays pending; the next Update call tries again.
                        if (requestCount < maxRequestCount) //加载的个数
                        {
                            request = bundle.LoadAssetAsync(assetName, resourceType);
                            requestCount++;
                        }
                    }
                    else
                    {
                        this.asset = bundle.LoadAsset(assetName, resourceType);
                        if (asset == null)
                        {
                            m_Error = string.Format("asset {0} not exist!", name);
                        }
                        OnFinish(); 
                    }
                }
            }
        }
    }
    #endregion
    protected override void OnFinish()
    {
        // m_IsDone is set before base.OnFinish, so anything it triggers already sees isDone as
        // true.
        m_IsDone = true;
        base.OnFinish();
    }

    /// <summary>
    /// Releases the bundle handle before the base cleanup, so a cancelled asset no longer keeps its
    /// bundle referenced.
    /// </summary>
    public override void Destroy()
    {
        if (bundleTask != null)
        {
            bundleTask.Unload();
            bundleTask = null;
        }

        base.Destroy();
    }

    /// <summary>
    /// 赋值加载好的资源
    /// </summary>
    /// <param name="asset"></param>
    public void SetDone(UnityEngine.Object asset)
    {
        // A null asset leaves the task unfinished; AssetManager.LoadTask returns before reaching
        // this with a null asset.
        if (asset == null)
        {
            return;
        }
        this.asset = asset;
        OnFinish();
    }

    /// <summary>
    /// 设置不同的加载优先级
    /// </summary>
    /// <param name="priority"></param>
    public void SetPriority(LoadPriority priority)
    {
        BundleTask task = bundleTask.task as BundleTask; //bundletask是bundlemanager创建.
        if (task != null)
        {
            task.SetPriority(priority);
        }
    }

    /// <summary>
    /// 查询路径与资源名称是否相等
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name"></param>
    /// <param name="source"></param>
    /// <returns></returns>
    public bool PathEquals(string path, string name, LoadSource source)
    {
        if (!PathEquals(path, source))
        {
            return false;
        }
        else if (string.IsNullOrEmpty(this.name) || string.IsNullOrEmpty(name))
        {
            // Example: a stored null name matches the query "icon", and a stored "Icon" matches
            // "ICON" because the comparison ignores case, but "icon" does not match "bg".
            return true;
        }
        return string.Equals(this.name, name, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// At int.MaxValue the number of concurrent async asset requests is effectively unlimited.
    /// </summary>
    public static int maxRequestCount = int.MaxValue; //异步加载时的最大加载数量
}
