/*
 * Keeps at most one loaded asset per AssetLoader instance. Each Load forwards to
 * AppFacade.resourceManager.LoadAssetAsync and holds the handle it returns. A new Load first
 * cancels any request still in flight. The previously finished asset stays held until the new
 * completion callback has run, and only then is it unloaded. The callback may run inside
 * LoadAssetAsync or on a later frame, so both the callback and the code after the call invoke
 * SetLoadDone. Whichever runs second moves the handle from m_LoadingTask to m_LoadTask, and Unload
 * drops both handles.
 */
using UnityEngine;
using System;
using LuaInterface;
using LuaFramework;

/// <summary>
/// 单个资源加载器,每次只能加载一个资源
/// </summary>
public class AssetLoader
{
    private LoadTaskR m_LoadTask = null;    //已加载完成的资源任务
    private LoadTaskR m_LoadingTask = null; //未加载完成的资源任务

    /// <summary>
    /// The first of the two calls only flips the shared flag and the second promotes the pending
    /// handle. If the first call promoted it in the synchronous case, m_LoadingTask would still be
    /// null, because the assignment after LoadAssetAsync has not run yet.
    /// </summary>
    private void SetLoadDone(ref bool loadDone) 
    {
        if (loadDone == false)
        {
            loadDone = true;
        }
        else //比如资源从磁盘加载速度稍快, 在执行完m_LoadingTask赋值给前就完成了else
        { //所以这里loadDone设置为true执行else逻辑, 即在调用load的地方就表示加载完成了, 所以要设置m_LoadTask
            m_LoadTask = m_LoadingTask;
            m_LoadingTask = null;
        }
    }

    public void Load(string path, string name, Type assetType, Action<UnityEngine.Object> onFinish, float delay = 0, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        StopLoading();

        bool loadDone = false;
        m_LoadingTask = AppFacade.resourceManager.LoadAssetAsync(path, name, assetType, (asset) =>
        {
            if (onFinish != null)
            {
                onFinish(asset);
            }
            // The previously completed asset is released only after onFinish has received the new
            // one.
            UnloadTask();
            SetLoadDone(ref loadDone);
        }, delay, cache, source, priority);
        
        SetLoadDone(ref loadDone);
    }

    public void Load(string path, string name, Type assetType, LuaFunction onFinish, float delay = 0, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
    {
        StopLoading();

        bool loadDone = false;
        m_LoadingTask = AppFacade.resourceManager.LoadAssetAsync(path, name, assetType, (asset) =>
        {
            if (onFinish != null)
            {
                onFinish.BeginPCall();
                onFinish.Push(asset);
                onFinish.PCall();
                onFinish.EndPCall();
            }
            UnloadTask();
            SetLoadDone(ref loadDone);
        }, delay, cache, source, priority);

        SetLoadDone(ref loadDone);
    }

    public void Load<T>(string path, string name, Action<T> onFinish, float delay = 0, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal) where T : UnityEngine.Object
    {
        StopLoading();

        bool loadDone = false;
        m_LoadingTask = AppFacade.resourceManager.LoadAssetAsync<T>(path, name, (asset) =>
        {
            if (onFinish != null)
            {
                onFinish(asset);
            }
            UnloadTask();
            SetLoadDone(ref loadDone);
        }, delay, cache, source, priority);

        SetLoadDone(ref loadDone);
    }

    public void Load<T>(string path, Action<T> onFinish) where T : UnityEngine.Object
    {
        Load<T>(path, null, onFinish, 0, AssetCache.ShortTime, LoadSource.Auto, LoadPriority.Normal);
    }

    public void LoadPrefab(string path, LuaFunction onFinish)
    {
        // Loads with the default delay, cache, source and priority, asking only for a GameObject.
        Load(path, null, typeof(GameObject), onFinish);
    }

    private void StopLoading()
    {
        if (m_LoadingTask != null)
        {
            m_LoadingTask.Unload();
            m_LoadingTask = null;
        }
    }

    private void UnloadTask()
    {
        if (m_LoadTask != null)
        {
            m_LoadTask.Unload();
            m_LoadTask = null;
        }
    }

    public void Unload()
    {
        StopLoading();
        UnloadTask();
    }
}
