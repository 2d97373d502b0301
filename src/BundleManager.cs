/*
 * Loads and caches AssetBundles together with their dependencies, read from an AssetBundleManifest
 * that Init loads. LoadTask loads synchronously and LoadAsync asynchronously. Both reuse a cached
 * or in-flight BundleTask for the same path; otherwise they load every direct dependency
 * recursively before the bundle itself, releasing the dependencies already obtained if any step
 * fails. Update must run every frame: UpdateTaskes moves finished bundles from m_Taskes into
 * m_Cache or drops them, and UpdateCache releases cached bundles no longer referenced outside the
 * manager. AssetManager calls in here for the bundle behind each asset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using LuaFramework;

/// <summary>
/// assetbundle管理器 -> AssetManager -> BundleManager
/// </summary>
public static class BundleManager
{
    //ab包清单, AssetBundleManifest.GetDirectDependencies(path)获取一个ab直接依赖的ab
    public static AssetBundleManifest manifest = null;
    private const float UPDATE_CACHE_INTERVAL = 1; //缓存更新时间间隔

    private static List<BundleTask> m_Cache = new List<BundleTask>(); //ab缓存
    private static float m_LastUpdateCache = Time.time; //记录缓存更新时间

    public static int cacheCount { get { return m_Cache.Count; } }

    /// <summary>
    /// 初始化Manifests信息
    /// </summary>
    /// <param name="manifestName"></param>
    public static void Init(string manifestName)
    {
        // AssetManager appends .unity3d to manifestName and calls back into LoadTask. manifest is
        // still null at that point, so the manifest bundle loads with no dependencies.
        manifest = AssetManager.Load(manifestName,  "AssetBundleManifest", typeof(AssetBundleManifest)) as AssetBundleManifest;
    }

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
    /// <param name="force"></param>
    public static void UpdateCache(bool force = false)//force为true表示强制缓存强制更新
    {
        float curTime = Time.time;
        if (!force && m_LastUpdateCache + UPDATE_CACHE_INTERVAL > curTime)  //未强制更新或者时间小于缓存间隔则return
        {
            return;
        }
        m_LastUpdateCache = curTime;

        //引用只剩缓存自身, 外部不再引用就释放
        for (int i = m_Cache.Count - 1; i >= 0; i--) 
        {
            BundleTask bundle = m_Cache[i];
            // Bundles have no cache timer: on each pass, at most once a second unless forced, any
            // bundle whose only reference is the cache is released at once.
            if (bundle.refCount <= 1) 
            {
                bundle.Release();
                m_Cache.RemoveAt(i);
            }
        }
    }
    
    //从资源列表查找目标资源
    private static BundleTask FindTaskImpl(string path, LoadSource source, IEnumerable<BundleTask> taskes)
    {
        foreach (BundleTask task in taskes)
        {
            if (task.PathEquals(path, source))
            {
                return task;
            }
        }
        return null;
    }

    //从cache中查找目标资源
    public static BundleTask FindCache(string path, LoadSource source = LoadSource.Auto)
    {
        return FindTaskImpl(path, source, m_Cache);
    }

    /// <summary>
    /// 释放ab
    /// </summary>
    /// <param name="path"></param>
    /// <param name="source"></param>
    /// <returns></returns>
    public static bool Unload(string path, LoadSource source = LoadSource.Auto)
    {
        BundleTask task = FindTask(path, source);
        if (task != null)
        {
            task.Release();
            return true;
        }
        return false;
    }

    //根据ab包得到其依赖的ab包
    private static string[] GetDirectDependencies(string path, LoadSource source)
    {
        if (manifest != null)
        {
            // Only direct dependencies are returned; deeper levels are reached because LoadTask
            // and LoadAsync recurse on each of them. Before Init, or if the manifest failed to
            // load, no dependencies are loaded.
            return manifest.GetDirectDependencies(path);
        }
        return null;
    }

    /// <summary>
    /// 同步加载AssetBundle
    /// 考虑依赖关系，profab依赖mat,mat依赖texture，加载的时候，会优先把依赖的loadad,最终prefab做为返回值返回
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static AssetBundle Load(string path, LoadSource source = LoadSource.Auto)
    {
        LoadTaskR task = LoadTask(path, source);
        return task != null ? (AssetBundle)task.resource : null;
    }
    
    public static LoadTaskR LoadTask(string path, LoadSource source = LoadSource.Auto)
    {
        BundleTask task = FindCache(path, source);
        if (task != null) //task已加载完了
        {
            return new LoadTaskR(task, null, true);
        }

        string[] dependencePaths = GetDirectDependencies(path, source); //这个ab包所依赖的ab包的路径
        LoadTaskR[] dependenceTasks = null;
        // Example: if a prefab bundle depends on a material bundle, which depends on a texture
        // bundle, the texture bundle loads first, then the material, then the prefab. Each task
        // holds a handle on its own dependencies.
        if (dependencePaths != null && dependencePaths.Length > 0) //加载依赖的ab包
        {            
            dependenceTasks = new LoadTaskR[dependencePaths.Length];
            for (int i = 0; i < dependenceTasks.Length; i++)
            {
                dependenceTasks[i] = LoadTask(dependencePaths[i], source);
                if (dependenceTasks[i] == null)
                {
                    // Entries after the failed index are still null; ReleaseDependencies skips
                    // them, so only handles already obtained are released.
                    BundleTask.ReleaseDependencies(dependenceTasks);
                    Debug.LogErrorFormat("load dependence {0} failed!", dependencePaths[i]);
                    return null;
                }
            }
        }

        LoadTaskR taskR = LoadManager.LoadBundleTask(path, source); //加载ab包
        if (taskR == null)
        {
            BundleTask.ReleaseDependencies(dependenceTasks);
            Debug.LogErrorFormat("load bundle {0} failed!", path);
            return null;
        }

        // If an async load of the same path is pending, it is taken over here instead of keeping
        // two tasks for one bundle.
        task = FindLoadTask(path, source); //在Loadingtaskes正在加载中列表中查找
        if (task == null)
        {
            task = new BundleTask();
            task.wwwTask = taskR;
            task.path = path;
            task.source = taskR.source;
            task.SetDependencies(dependenceTasks);
        }
        else //在加载列表中存在, 移除后放入cache中
        {
            m_Taskes.Remove(task);
            // The in-flight task keeps its own loader and dependencies, so the ones obtained by
            // this call are released.
            taskR.Unload();
            BundleTask.ReleaseDependencies(dependenceTasks);
        }

        // Update marks the task done only when CheckIsDone finds its loader and every dependency
        // finished.
        task.Update();
        m_Cache.Add(task);
        return new LoadTaskR(task, null, true);
    }

    private static List<BundleTask> m_Taskes = new List<BundleTask>(); //正在加载asssetbundle列表, 加载完移除
    /// <summary>
    /// Scratch list reused by UpdateTaskes so entries can be removed from m_Taskes after its
    /// forward loop ends.
    /// </summary>
    private static List<BundleTask> m_Removes = new List<BundleTask>();
    public static int taskCount { get { return m_Taskes.Count; } }
    /// <summary>
    ///  加载assetbundle
    /// </summary>
    /// <param name="path"></param>
    /// <param name="onFinish"></param>
    /// <param name="source"></param>
    /// <param name="priority"></param>
    /// <returns></returns>
    public static LoadTaskR LoadAsync(string path, FunctionWrapper onFinish, 
        LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        BundleTask task = FindCache(path, source); //找cached列表中的ab包
        if (task != null)
        {
            LoadTaskR t = new LoadTaskR(task, onFinish, true);
            task.CallFinish();
            return t;
        }

        task = FindLoadTask(path, source); //在加载列表中寻找
        if(task != null)
        {
            // Raises, never lowers, the priority of the pending load and of its dependencies.
            task.SetPriority(priority);
            return new LoadTaskR(task, onFinish, true);
        }

        string[] dependencePaths = GetDirectDependencies(path, source); //这个ab包所依赖的ab包的路径
        LoadTaskR[] dependenceTasks = null;
        if (dependencePaths != null && dependencePaths.Length > 0) //加载依赖
        {
            dependenceTasks = new LoadTaskR[dependencePaths.Length];
            for (int i = 0; i < dependenceTasks.Length; i++)
            {
                // Dependencies load without callbacks; BundleTask.Update waits until all of them
                // report isDone.
                dependenceTasks[i] = LoadAsync(dependencePaths[i], null, source, priority);
                if (dependenceTasks[i] == null)
                {
                    BundleTask.ReleaseDependencies(dependenceTasks);
                    Debug.LogErrorFormat("load dependence {0} failed!", dependencePaths[i]);
                    if(onFinish != null)
                    {
                        onFinish.Call(null);
                    }
                    return null;
                }
            }
        }

        LoadTaskR taskR = LoadManager.LoadAsync(path, typeof(AssetBundle), null, source, priority);
        if (taskR == null)
        {
            BundleTask.ReleaseDependencies(dependenceTasks);
            Debug.LogErrorFormat("load bundle {0} failed!", path);
            if (onFinish != null)
            {
                onFinish.Call(null);
            }
            return null;
        }
        task = new BundleTask();
        task.wwwTask = taskR;
        task.path = path;
        task.source = taskR.source;
        task.SetDependencies(dependenceTasks);
        // The new task stays in m_Taskes until UpdateTaskes completes or cancels it.
        m_Taskes.Add(task);
        return new LoadTaskR(task, onFinish, true);
    }

    public static LoadTaskR LoadAsync(string path, Action<AssetBundle> onFinish, 
        float delay = 0, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        return LoadAsync(path, FunctionWrapper.CreateT(onFinish, delay), source, priority);
    }

    public static LoadTaskR LoadAsync(string path, LuaFunction onFinish, float delay = 0, 
        LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        return LoadAsync(path, FunctionWrapper.Create(onFinish, delay), source, priority);
    }

    public static BundleTask FindLoadTask(string path, LoadSource source = LoadSource.Auto)
    {
        return FindTaskImpl(path, source, m_Taskes);
    }

    public static BundleTask FindTask(string path, LoadSource source = LoadSource.Auto)
    {
        BundleTask task = FindCache(path, source);
        if (task == null)
        {
            task = FindLoadTask(path, source);
        }
        return task;
    }


    //遍历正在加载中的bundle列表, 无外部引用则取消, 加载完成且无错误则放入cache中
    private static void UpdateTaskes()
    {
        for (int i = 0; i < m_Taskes.Count; i++)
        {
            BundleTask task = m_Taskes[i];
            // A refCount of one or less means only the manager still holds the task, so the load
            // is abandoned.
            if (task.refCount <= 1) //无外部引用则取消加载
            {
                task.Release();
                // A non-empty error keeps a cancelled task out of m_Cache in the second loop.
                task.m_Error = "cancelled";
                m_Removes.Add(task);
            }
            else
            {
                task.Update();
                if (task.isDone)
                {
                    m_Removes.Add(task);
                    // A failed bundle loses the manager's reference here and is skipped in the
                    // second loop; a successful one keeps it and moves to m_Cache.
                    if (!string.IsNullOrEmpty(task.error)) //加载失败则释放管理器的引用
                    {
                        task.Release();
                    }
                }
            }
        }
        for(int i = 0; i < m_Removes.Count; i++)
        {
            BundleTask task = m_Removes[i];
            m_Taskes.Remove(task);
            if (string.IsNullOrEmpty(task.error) )
            {
                m_Cache.Add(task);
            }
        }
        m_Removes.Clear();
    }
}
