using LuaInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class LoadManager
{
    private const string ROOT_DIR = "HFramework";

    public const string DATA = "data";

    public static readonly string rootPath = string.Format("Assets/{0}", ROOT_DIR);
#if !UNITY_IOS
    public static readonly string outputPath = "Assets/StreamingAssets/" + DATA;
#else
    public static readonly string outputPath ="Assets/Stream/" + DATA;
#endif
    public static string platformName
    {
        get
        {
#if UNITY_EDITOR
            return UnityEditor.EditorUserBuildSettings.activeBuildTarget.ToString();
#elif UNITY_ANDROID
            return "android";
#elif UNITY_IOS
            return "ios";
#else
          return "android";
#endif
        }
    }

    public static bool loadFromEditor { get; set; }

    private static string m_ServerUrl = string.Empty;

    public static string serverUrl
    {
        get
        {
            return m_ServerUrl;
        }

        set
        {
            m_ServerUrl = value;

            if (!m_ServerUrl.EndsWith("/"))
            {
                m_ServerUrl += "/";
            }
        }
    }
    
    #region file

    public static string StandardizePath(string path)
    {
        return path.ToLower().Replace('\\', '/');
    }

    public static bool PathEquals(string path1, string path2)
    {
        if (path1 == path2)
        {
            return true;
        }

        if (path1 == null || path2 == null)
        {
            return false;
        }

        if (path1.Length != path2.Length)
        {
            return false;
        }

        for (int i = 0; i < path1.Length; i++)
        {
            if (!PathCharEquals(path1[i], path2[i]))
            {
                return false;
            }
        }
        return true;
    }

    static bool PathCharEquals(char c1, char c2)
    {
        if (c1 == '\\')
        {
            c1 = '/';
        }

        if (c2 == '\\')
        {
            c2 = '/';
        }

        return Char.ToLower(c1) == Char.ToLower(c2);
    }

    #region dataPath
    private static string m_DataPath;

    private static string m_DataUrl;

    private static string m_PackageUrl;

    static string GetDataPath()
    {
     
#if UNITY_IOS
        return string.Format("{0}/{1}/{2}", Application.persistentDataPath,
                                            DATA,
                                            platformName);
#else                                           

        return string.Format("{0}/{1}", Application.persistentDataPath, DATA);
#endif
    }

    public static string dataPath
    {
        get
        {
            if (string.IsNullOrEmpty(m_DataPath))
            {
                m_DataPath = GetDataPath();
            }
            return m_DataPath;
        }
    }

    public static string dataUrl
    {
        get
        {
            if (string.IsNullOrEmpty(m_DataUrl))
            {
                m_DataUrl = "file:///" + dataPath;
            }
            return m_DataUrl;
        }
    }

    public static string packageUrl
    {
        get
        {
            if (string.IsNullOrEmpty(m_PackageUrl))
            {
                m_PackageUrl = packagePath;
            }
            return m_PackageUrl;
        }
    }
    #endregion

    public static readonly string packagePath = string.Format("{0}/{1}", Application.streamingAssetsPath, DATA);

    public static string GetFullPath(string path, LoadSource source)
    {
        switch (source)
        {
            case LoadSource.Package:
                return string.Format("{0}/{1}", packagePath, path);
            case LoadSource.Data:
                return string.Format("{0}/{1}", dataPath, path);
            default:
                return path;
        }
    }

    public static bool FileExists(string path, LoadSource source = LoadSource.Auto)
    {
        if (source == LoadSource.Server)
        { 
            Debug.Log("can't check file exists from server!");
            return false;
        }

        if (loadFromEditor)
        {
            if (source == LoadSource.Auto)
            {
                source = LoadSource.Data;
            }

            return File.Exists(GetFullPath(path, source));
        }

        if (source == LoadSource.Auto)
        {
            return FileExists(path, LoadSource.Data) ||
                FileExists(path, LoadSource.Package);
        }

        path = LoadManager.StandardizePath(path);

        if (source == LoadSource.Package)
        {
            return AndroidAssets.FileExists(DATA + "/" + path);
        }
        return File.Exists(GetFullPath(path, source));
    }

    static long GetFileSizeImpl(string path)
    {
        try
        {
            FileInfo info = new FileInfo(path);
            return info.Length;
        }
        catch 
        { 
            return 0;
        }
    }

    public static long GetFileSize(string path, LoadSource source = LoadSource.Auto)
    {
        if (source == LoadSource.Server)
        {
            Debug.Log("can't get file size from server!");
            return 0;
        }

        if (loadFromEditor)
        {
            if (source == LoadSource.Auto)
            {
                source = LoadSource.Data;
            }

            return GetFileSizeImpl(GetFullPath(path, source));
        }

        if (source == LoadSource.Auto)
        {
            long size = GetFileSize(path, LoadSource.Data);
            if (size == 0)
            {
                size = GetFileSize(path, LoadSource.Package);
            }
            return size;
        }

        path = LoadManager.StandardizePath(path);

        if (source == LoadSource.Package)
        {
            return AndroidAssets.GetFileSize(DATA + "/" + path);
        }

        return GetFileSizeImpl(GetFullPath(path, source));
    }

    static byte[] ReadAllBytesImpl(string path)
    {
        try
        {
            return File.ReadAllBytes(path);
        }
        catch
        {
            return null;
        }
    }

    public static byte[] LoadData(string path, LoadSource source = LoadSource.Auto)
    {
        if (source == LoadSource.Server)
        {
            Debug.Log("can't load file from server!");
            return null;
        }

        if (loadFromEditor)
        {
            if (source == LoadSource.Auto)
            {
                source = LoadSource.Data;
            }
            return ReadAllBytesImpl(GetFullPath(path, source));
        }

        if (source == LoadSource.Auto)
        {
            if (FileExists(path, LoadSource.Data))
            {
                return LoadData(path, LoadSource.Data);
            }
            return LoadData(path, LoadSource.Package);
        }

        path = LoadManager.StandardizePath(path);

        byte[] b = null;

        if (source == LoadSource.Package)
        {
            b = AndroidAssets.ReadAllBytes(DATA + "/" + path);
        }
        else
        {
            b = ReadAllBytesImpl(GetFullPath(path, source));
        }

        SetTaskDone(path, source, b, typeof(byte[]));

        return b;
    }

    public static string LoadText(string path)
    {
        return LoadText(path, LoadSource.Auto, null);
    }

    public static string LoadText(string path, LoadSource source, Encoding encoding = null)
    {
        byte[] b = LoadData(path, source);
        if (b == null)
        {
            return string.Empty;
        }

        if (encoding == null) { encoding = Encoding.UTF8; }

        return encoding.GetString(RemoveBOM(b));
    }

    static byte[] RemoveBOM(byte[] data)
    {
        if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
        {
            byte[] r = new byte[data.Length - 3];
            Array.Copy(data, 3, r, 0, r.Length);
            return r;
        }
        return data;
    }
    #endregion

    #region bundle

    static AssetBundle LoadBundleImpl(string path, LoadSource source)
    {
        if (source == LoadSource.Server)
        {
            Debug.Log("can't load bundle from server!");
            return null;
        }

        if (source == LoadSource.Auto)
        {
            if (FileExists(path, LoadSource.Data))
            {
                return LoadBundle(path, LoadSource.Data);
            }
            return LoadBundle(path, LoadSource.Package);
        }

        return AssetBundle.LoadFromFile(GetFullPath(path, source));
    }

    public static AssetBundle LoadBundle(string path, LoadSource source)
    {
        AssetBundle bundle = LoadBundleImpl(path, source);
        SetTaskDone(path, source, bundle, typeof(AssetBundle));
        return bundle;
    }

    public static LoadTaskR LoadBundleTask(string path, LoadSource source)
    {
        AssetBundle bundle = LoadBundleImpl(path, source);
        if (bundle == null)
        {
            return null;
        }

        WWWTask t = SetTaskDone(path, source, bundle, typeof(AssetBundle));
        if (t == null)
        {
            t = new WWWTask();
            t.path = path;
            t.source = source;
            t.SetDone(bundle, typeof(AssetBundle));
        }

        return new LoadTaskR(t, null);
    }
    #endregion

    #region load

    #region task
    public static int loadTaskCount
    {
        get { return m_Taskes.Count; }
    }

    public static int loadingTaskCount
    {
        get { return m_LoadingTaskes.Count; }
    }

    static List<WWWTask> m_Taskes = new List<WWWTask>();
    static List<WWWTask> m_LoadingTaskes = new List<WWWTask>();

    public static int maxRetryCount = 3;
    public static int maxLoadingTaskes = 8;

    public static string GetUrl(string path, LoadSource source)
    {
        switch (source)
        {
            case LoadSource.Package:
                return string.Format("{0}/{1}", packageUrl, path);
            case LoadSource.Data:
                return string.Format("{0}/{1}", dataUrl, path);
            case LoadSource.Server:
                return string.Format("{0}{1}", serverUrl, path);

        }
        return path;
    }

    public static LoadTaskR LoadAsync(string path,
                                 Type resourceType,
                                 FunctionWrapper onFinish,
                                 LoadSource source = LoadSource.Auto,
                                 LoadPriority priority = LoadPriority.Normal)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("path is empty!");
            return null;
        }

        WWWTask t = FindTask(path, source);
        if (t != null)
        {
            if (t.priority < priority) t.priority = priority;
            return new LoadTaskR(t, onFinish);
        }

        if (source == LoadSource.Auto)
        {
            if (LoadManager.FileExists(path, LoadSource.Data))
            {
                source = LoadSource.Data;
            }
           else if (LoadManager.FileExists(path, LoadSource.Package))
            {
                source = LoadSource.Package;
            }
            else
            {
                Debug.LogErrorFormat("file {0} not exist!", GetFullPath(path, LoadSource.Package));
                return null;
            }
        }

        t = new WWWTask();
        t.path = path;
        t.resourceType = resourceType;
        t.source = source;
        t.url = GetUrl(StandardizePath(path), source);
        t.priority = priority;
        t.retryCount = maxRetryCount;

        m_Taskes.Add(t);

        return new LoadTaskR(t, onFinish);
    }

    public static LoadTaskR LoadAsync(string path,
                                       Type resourceType,
                                       Action<object> onFinish,
                                       float delay = 0,
                                       LoadSource source = LoadSource.Auto,
                                       LoadPriority priority = LoadPriority.Normal)
    {
        return LoadAsync(path, resourceType,
                         FunctionWrapper.Create(onFinish, delay),
                         source, priority);
    }

    public static LoadTaskR LoadAsync(string path,
                                       Type resourceType,
                                       LuaFunction onFinish,
                                       float delay = 0,
                                       LoadSource source = LoadSource.Auto,
                                       LoadPriority priority = LoadPriority.Normal)
    {
        return LoadAsync(path, resourceType,
                         FunctionWrapper.Create(onFinish, delay),
                         source, priority);
    }

    public static LoadTaskR LoadAsync<T>(string path,
                                Action<T> onFinish,
                                float delay = 0,
                                LoadSource source = LoadSource.Auto,
                                LoadPriority priority = LoadPriority.Normal)
    {
        return LoadAsync(path, typeof(T),
                        FunctionWrapper.CreateT<T>(onFinish, delay),
                        source, priority);
    }

    public static bool Unload(string path, LoadSource source = LoadSource.Auto)
    {
        WWWTask t = FindTask(path, source);
        if (t != null)
        {
            t.Release();
            return true;
        }
        return false;
    }


    static WWWTask FindTaskImpl(string path, LoadSource source, IEnumerable<WWWTask> taskes)
    {
        foreach (WWWTask t in taskes)
        {
            if (t.refCount > 1 && t.PathEquals(path, source)) return t;
        }

        return null;
    }

    public static WWWTask FindLoadTask(string path, LoadSource source = LoadSource.Auto)
    {
        return FindTaskImpl(path, source, m_Taskes);
    }

    public static WWWTask FindLoadingTask(string path, LoadSource source = LoadSource.Auto)
    {
        return FindTaskImpl(path, source, m_LoadingTaskes);
    }

    public static WWWTask FindTask(string path, LoadSource source = LoadSource.Auto)
    {
        WWWTask t = FindLoadingTask(path, source);

        if (t == null) t = FindLoadTask(path, source);

        return t;
    }
    #endregion

    #region update
    public static void Update()
    {
        UpdateTaskes();
        UpdateLoadingTaskes();
    }

    static void UpdateTaskes()
    {
        while (m_Taskes.Count > 0)
        {
            WWWTask t = FindNextTask();

            if (t.refCount <= 1)
            {
                t.Release();
                m_Taskes.Remove(t);
            }
            else if (t.priority == LoadPriority.Realtime ||
                     (t.priority > LoadPriority.Low && m_LoadingTaskes.Count < maxLoadingTaskes) || m_LoadingTaskes.Count == 0
                     )
            {
                m_Taskes.Remove(t);
                m_LoadingTaskes.Add(t);

                t.Load();
            }
            else
            {
                break;
            }
        }
    }

    static WWWTask FindNextTask()
    {
        if (m_Taskes.Count == 0)
        {
            return null;
        }

        WWWTask m = m_Taskes[0];
        for (int i = 1; i < m_Taskes.Count; ++i)
        {
            WWWTask t = m_Taskes[i];
            if (m.priority < t.priority)
            {
                m = t;
            }
        }

        return m;
    }

    static void UpdateLoadingTaskes()
    {
        for (int i = m_LoadingTaskes.Count - 1; i >= 0; --i)
        {
            WWWTask t = m_LoadingTaskes[i];

            if (t.refCount <= 1)
            {
                t.Release();
                m_LoadingTaskes.RemoveAt(i);
                continue;
            }

            t.Update();

            if (t.isDone)
            {
                m_LoadingTaskes.RemoveAt(i);
            }
        }
    }
    #endregion

    static WWWTask SetTaskDone(string path, LoadSource source, object resource, Type resourceType)
    {
        if (resource == null)
        {
            return null;
        }

        WWWTask t = FindLoadTask(path, LoadSource.Auto);

        if (t != null && t.resourceType == resourceType)
        {
            m_Taskes.Remove(t);

            t.SetDone(resource, resourceType);

            return t;
        }

        t = FindLoadingTask(path, LoadSource.Auto);
        if (t != null && t.resourceType == resourceType)
        {
            m_LoadingTaskes.Remove(t);

            t.SetDone(resource, resourceType);

            return t;
        }
        return null;
    }
    #endregion
}

public abstract class LoadTask
{
    public object resource;
    public Type resourceType;
    public string path;
    public LoadSource source;
    public List<FunctionWrapper> onFinishs;
    public int refCount = 1;

    public abstract float progress { get; }
    public abstract string error { get; }
    public abstract bool isDone { get; }

    protected LoadTask()
    {
    }

    public virtual void Update()
    {
    }

    protected virtual void OnFinish()
    {
        CallFinish();
    }

    public void CallFinish()
    {
        if (onFinishs != null)
        {
            while (onFinishs.Count > 0)
            {
                FunctionWrapper f = onFinishs[0];
                onFinishs.RemoveAt(0);
                LoadTaskR.SetCurrent(this, f);
                f.Call(resource);
            }
            onFinishs.Clear();
        }
    }

    public void AddFinish(FunctionWrapper onFinish)
    {
        if (onFinish == null)
        {
            return;
        }

        if (onFinishs == null)
        {
            onFinishs = new List<FunctionWrapper>();
        }

        onFinishs.Add(onFinish);
    }

    public bool RemoveFinish(FunctionWrapper onFinish)
    {
        if (onFinish == null || onFinishs == null)
        {
            return false;
        }

        onFinish.Clear();
        return onFinishs.Remove(onFinish);
    }

    public void ClearFinish()
    {
        if (onFinishs == null)
        {
            return;
        }

        foreach (FunctionWrapper f in onFinishs)
        {
            f.Clear();
        }
    }

    public void Retain()
    {
        refCount++;
    }

    public void Release()
    {
        Debug.Log("refCount" + refCount + "__" + path);
        if (refCount <= 0)
        {
            Debug.LogErrorFormat("task {0} is already destroyed!!!", path);
        }
        else
        {
            if (--refCount == 0)
            {
                Destroy();
            }
        }
    }

    public virtual void Destroy()
    {
        Debug.Log("Destroy");
        resource = null;
        ClearFinish();
    }

    public bool PathEquals(string path, LoadSource source)
    {
        if (source == LoadSource.Auto)
        {
            if (this.source == LoadSource.Server)
            {
                return false;
            }
        }
        else if (this.source != source)
        {
            return false;
        }
        if (!LoadManager.PathEquals(this.path, path))
        {
            return false;
        }
        return true;
    }
}

public class LoadTaskR : IEnumerator
{
    public LoadTask task;
    FunctionWrapper m_OnFinish;

    public LoadTaskR(LoadTask task, FunctionWrapper onFinish, bool retain = true)
    {
        this.task = task;
        m_OnFinish = onFinish;

        if (retain)
        {
            task.AddFinish(onFinish);
            task.Retain();
        }
    }

    static LoadTaskR m_Current = new LoadTaskR(null, null, false);
    public static void SetCurrent(LoadTask task, FunctionWrapper onFinish)
    {
        m_Current.task = task;
        m_Current.m_OnFinish = onFinish;
    }

    public static LoadTaskR current
    {
        get
        {
            return new LoadTaskR(m_Current.task, m_Current.m_OnFinish, false);
        }
    }

    public string path
    {
        get
        {
            return task.path;
        }
    }

    public LoadSource source
    {
        get
        {
            return task.source;
        }
    }

    public float progress
    {
        get
        {
            return task.progress;
        }
    }

    public string error
    {
        get
        {
            return task.error;
        }
    }

    public bool isDone
    {
        get
        {
            return task.isDone;
        }
    }

    public object resource
    {
        get
        {
            return task.resource;
        }
    }

    public void Unload()
    {
        if (task == null)
        {
            return;
        }

        task.RemoveFinish(m_OnFinish);
        task.Release();
        task = null;
    }

    public object Current
    {
        get { return null; }
    }

    public virtual bool MoveNext()
    {
        return !isDone;
    }

    public void Reset()
    {

    }
}
