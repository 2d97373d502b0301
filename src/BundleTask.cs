/*
 * Tracks one AssetBundle load together with handles on the bundles it depends on. Update, polled
 * by BundleManager, declares the task done only when the bundle loader and every dependency have
 * finished. It then records the first error found and exposes the loader's result as resource.
 * Progress averages the loader with all dependencies, and SetPriority pushes a higher priority
 * down the dependency tree. Destroy unloads the bundle and releases every dependency handle.
 */
using UnityEngine;

/// <summary>
/// 每个BundleTask是一个ab及其dependence
/// </summary>
public class BundleTask : LoadTask
{
    public LoadTaskR wwwTask = null; //bundle
    public LoadTaskR[] dependencies = null; //bundle依赖的ab包, 在bundlemanager.load-loadtask中加载

    protected WWWTask GetWWWTask() //获取当前加载ab的加载器
    {
        return (wwwTask != null) ? wwwTask.task as WWWTask : null;
    }

    public override float progress
    {
        get
        {
            if (isDone)
            {
                return 1;
            }
            else if (wwwTask == null) //AssetBundle没有加载
            {
                return 0;
            }
            else //（ab 加载进度 ＋ 依赖ab加载进度）/ (自身每次是1 + 依赖数量)
            {
                // Example: own progress 0.5 with two dependencies at 1.0 and 0.0 gives (0.5 + 1.0
                // + 0.0) / 3 = 0.5.
                float progress = wwwTask.progress;
                float depCount = 1;
                if (dependencies != null)
                {
                    for(int i = 0; i < dependencies.Length; i++)
                    {
                        progress += dependencies[i].progress;
                        depCount++;
                    }
                }
                return progress / depCount;
            }
        }
    }

    #region Callback
    public string m_Error;
    public override string error { get { return m_Error; } }
    
    public bool m_IsDone = false;
    public override bool isDone { get { return m_IsDone; } }

    //递归设置ab优先级, 对自己和所有的依赖ab都设置优先级
    public void SetPriority(LoadPriority priority)
    {
        WWWTask task = GetWWWTask();
        // Recursion stops at any bundle already at or above the requested priority, so its subtree
        // is not revisited. This also ends the walk where dependency chains share bundles.
        if (task == null || task.priority >= priority) //存在ab并且ab的优先级小于要设置的优先级则设置
        {
            return;
        }

        task.priority = priority;
        if (dependencies != null)
        {
            foreach (LoadTaskR taskr in dependencies)
            {
                BundleTask d = taskr.task as BundleTask;
                d.SetPriority(priority);
            }
        }
    }

    //NOTE 这里就是判断assetbundle完成的地方
    public override void Update()
    {
        if (isDone)
        {
            return;
        }

        if (CheckIsDone())
        {
            m_IsDone = true;
            m_Error = GetError();
            // resource is taken from the loader even when an error was recorded.
            resource = wwwTask.resource;
            OnFinish();
        }
    }

    //ab及其依赖是否都已加载完成
    private bool CheckIsDone()
    {
        if (wwwTask == null)
        {
            return false;
        }
        if (!wwwTask.isDone)
        {
            return false;
        }
        
        if (dependencies != null) //遍历判断AssetBundle所依赖的bundle是否加载完毕
        {
            for (int i = 0; i < dependencies.Length; i++)
            {
                if (!dependencies[i].isDone)
                {
                    return false;
                }
            }
        }
        return true;
    }

    //获取异常
    private string GetError()
    {
        if (wwwTask == null)
        {
            return string.Empty;
        }
        // The bundle's own error takes precedence; otherwise the first failing dependency in array
        // order is reported.
        if (!string.IsNullOrEmpty(wwwTask.error))
        {
            return wwwTask.error;
        }
        if (dependencies != null)
        {
            for (int i = 0; i < dependencies.Length; i++)
            {
                string dependError = dependencies[i].error;
                if (!string.IsNullOrEmpty(dependError))
                {
                    return dependError;
                }
            }
        }
        return string.Empty;
    }
    #endregion
    public AssetBundle bundle { get { return resource as AssetBundle; } }

    public void SetDependencies(LoadTaskR[] dependencies)
    {
        // The previously held handles are released before being replaced, so passing null just
        // releases them.
        ReleaseDependencies(this.dependencies);
        this.dependencies = dependencies;
    }

    public static void ReleaseDependencies(LoadTaskR[] dependencies)
    {
        if (dependencies != null) //释放所有依赖
        {
            foreach (LoadTaskR dep in dependencies)
            {
                if (dep != null)
                {
                    dep.Unload();
                }
            }
        }
    }

    public override void Destroy()
    {
        if (bundle != null)
        {
            // Unload(false) frees the bundle's data but leaves objects already loaded from it in
            // memory.
            bundle.Unload(false); //这是真正释放ab包的地方
        }
        wwwTask = null;
        SetDependencies(null);
    }
}
