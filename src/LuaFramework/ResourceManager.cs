/*
 * Fronts the asset, bundle and raw-data loaders with one set of load and unload calls, most of
 * which first turn a short bundle name into a full bundle path before passing it on. Initialize
 * reads the bundle manifest, hands it to BundleManager and fills the file-name-to-path table that
 * GetRealPath consults, so short-name lookups only succeed after that step. Update pumps
 * LoadManager, BundleManager and AssetManager each frame, in that order. The prefab helpers wrap
 * asset loads so that results reach C# delegates or Lua functions as arrays. Two dictionaries keep
 * sprites built from raw image bytes, so a repeated path reuses the earlier sprite.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace LuaFramework {
    public class ResourceManager : Manager {
        /// <summary>
        /// Maps a bundle's file name to its full manifest path. Lookups ignore case, and when two
        /// manifest entries share a file name the first one is kept, because InitBundles skips
        /// later ones.
        /// </summary>
        private Dictionary<string, string> m_AllBundles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Sprites built by LoadTexture, keyed by the exact url string; nothing in this class
        /// removes entries.
        /// </summary>
        private Dictionary<string, Sprite> m_loadTextures = new Dictionary<string, Sprite>();
        /// <summary>
        /// Sprites set by LoadPhotoTexture, kept apart from m_loadTextures, so the same path can
        /// sit in both caches when it is loaded by both methods.
        /// </summary>
        private Dictionary<string, Sprite> m_loadPhotoTextures = new Dictionary<string, Sprite>();

        /// <summary>
        /// Static access to the MonoBehaviour that AppFacade exposes as resourceManager;
        /// ShowResourceView attaches its debug component to that object.
        /// </summary>
        public static MonoBehaviour mono { get { return AppFacade.resourceManager; } }

        /// <summary>
        /// Asynchronous start-up. The manifest goes through LoadAssetAsync and therefore
        /// GetRealPath while m_AllBundles is still empty, so manifestName must contain a slash, or
        /// be "data", to resolve instead of yielding null.
        /// </summary>
        public void Initialize(string manifestName, Action initOK)
        {
            LoadAssetAsync<AssetBundleManifest>(manifestName, "AssetBundleManifest",
            delegate (AssetBundleManifest asset)
            {
                if (asset != null)
                {
                    BundleManager.manifest = asset;
                    InitBundles(asset.GetAllAssetBundles());
                }
                // Runs whether or not the manifest loaded; with a null asset the bundle table
                // stays empty, and later short-name lookups log an error and return null.
                initOK();
            });
        }

        /// <summary>
        /// Synchronous start-up. It also hides the resource debug view, adding the component if it
        /// is missing, and loads the manifest straight through AssetManager, so manifestName is not
        /// resolved by GetRealPath here.
        /// </summary>
        public void Initialize(string manifestName)
        {
            ShowResourceView(false);
            AssetBundleManifest asset = AssetManager.Load<AssetBundleManifest>(manifestName, "AssetBundleManifest", AssetCache.ShortTime, LoadSource.Auto);
            if (asset != null)
            {
                BundleManager.manifest = asset;
                InitBundles(asset.GetAllAssetBundles());
            }
        }

        /// <summary>
        /// Indexes manifest entries by file name only, e.g. "ui/login/panel.unity3d" is stored
        /// under key "panel.unity3d".
        /// </summary>
        private void InitBundles(string[] bundles)
        {
            foreach (string bundlePath in bundles)
            {
                string bundleName = Path.GetFileName(bundlePath);
                if (!m_AllBundles.ContainsKey(bundleName))
                {
                    m_AllBundles.Add(Path.GetFileName(bundlePath), bundlePath);
                }
            }
        }

        /// <summary>
        /// Advances the three loaders once per frame: file loads first, then bundles, then assets.
        /// </summary>
        protected override void Update()
        {
            LoadManager.Update();
            BundleManager.Update();
            AssetManager.Update();
        }

        /// <summary>
        /// Turns a caller's bundle name into the path the loaders expect. Apart from the literal
        /// "data", the name is lowercased; its ".unity3d" suffix is stripped when loading from the
        /// editor and added otherwise. A name that contains a slash is returned as it is, and a
        /// bare name is looked up in m_AllBundles. Example, outside the editor: "Panel" becomes
        /// "panel.unity3d" and then the manifest path stored for that file name. An unknown name is
        /// logged and yields null.
        /// </summary>
        private string GetRealPath(string abName)
        {
            // The check is case-sensitive and runs before lowercasing, so "Data" still goes
            // through the full resolution.
            if (abName.Equals("data")) return abName;
            abName = abName.ToLower();
            if (LoadManager.loadFromEditor)
            {
                if (abName.EndsWith(".unity3d"))
                {
                    abName = abName.Substring(0, abName.Length - ".unity3d".Length);
                }
            }
            else
            {
                if (!LoadManager.loadFromEditor && !abName.EndsWith(".unity3d"))
                {
                    abName += ".unity3d";
                }
            }
            // A slash marks a full path, which skips the table, e.g. "UI/Panel" comes back as
            // "ui/panel.unity3d" outside the editor.
            if (abName.Contains("/"))
            {
                return abName;
            }
            string realAssetPath;
            if (m_AllBundles.TryGetValue(abName, out realAssetPath))
            {
                return realAssetPath;
            }
            Debug.LogError("GetRealAssetPath Error:>>" + abName);
            return null;
        }
        #region resourceView
        /// <summary>
        /// Shows or hides the on-screen loader statistics. The ResourceView component is added to
        /// the manager's object on first use and is only toggled afterwards.
        /// </summary>
        public void ShowResourceView(bool show)
        {
            ResourceView view = mono.GetComponent<ResourceView>();
            if (view == null)
            {
                view = mono.gameObject.AddComponent<ResourceView>();
            }
            view.enabled = show;
        }
        /// <summary>
        /// True only if the component exists and is enabled; unlike ShowResourceView, this never
        /// adds the component.
        /// </summary>
        public bool IsShowResourceView()
        {
            ResourceView view = mono.GetComponent<ResourceView>();
            return view != null && view.enabled;
        }
        #endregion

        #region Assets

        /// <summary>
        /// 加载资源
        /// </summary>
        public UnityEngine.Object LoadAsset(string path, string name = null, Type assetType = null, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto)
        {
            // Synchronous load. The path goes through GetRealPath, so a short bundle name must be
            // in the manifest table, while name selects the asset inside that bundle.
            return AssetManager.Load(GetRealPath(path), name, assetType, cache, source);
        }

        public T LoadAsset<T>(string path, string name = null, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto) where T : UnityEngine.Object
        {
            return AssetManager.Load<T>(GetRealPath(path), name, cache, source);
        }

        /// <summary>
        /// The asynchronous overloads differ only in the kind of callback they take
        /// (FunctionWrapper, C# delegate, Lua function or typed delegate). Each resolves the path
        /// first and returns the LoadTaskR that AssetManager hands back.
        /// </summary>
        public LoadTaskR LoadAssetAsync(string path, string name = null, Type assetType = null, FunctionWrapper onFinish = null, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return AssetManager.LoadAsync(GetRealPath(path), name, assetType, onFinish, cache, source, priority);
        }

        public LoadTaskR LoadAssetAsync(string path, string name, Type assetType, Action<UnityEngine.Object> onFinish, float delay = 0, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return AssetManager.LoadAsync(GetRealPath(path), name, assetType, onFinish, delay, cache, source, priority);
        }

        public LoadTaskR LoadAssetAsync(string path, string name, Type assetType, LuaFunction onFinish, float delay = 0, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return AssetManager.LoadAsync(GetRealPath(path), name, assetType, onFinish, delay, cache, source, priority);
        }

        public LoadTaskR LoadAssetAsync<T>(string path, string name = null, Action<T> onFinish = null, float delay = 0, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal) where T : UnityEngine.Object
        {
            return AssetManager.LoadAsync<T>(GetRealPath(path), name, onFinish, delay, cache, source, priority);
        }

        /// <summary>
        /// Unloading uses the same path resolution as loading, so pass the same path that was used
        /// for the load.
        /// </summary>
        public bool UnloadAsset(string path, string name, LoadSource source = LoadSource.Auto)
        {
            return AssetManager.Unload(GetRealPath(path), name, source);
        }

        public bool UnloadAsset(string path)
        {
            return UnloadAsset(GetRealPath(path), null);
        }

        /// <summary>
        /// 加载贴图
        /// </summary>
        /// <param name="path">资源路径</param>
        /// <param name="name">资源名称</param>
        /// <param name="onFinish">资源加载结束后执行的自定义方法</param>
        /// <returns></returns>
        public LoadTaskR LoadSprite(string path, string name, LuaFunction onFinish)
        {
            // Requests the asset typed as Sprite, with default cache, source and priority and no
            // delay.
            return LoadAssetAsync(path, name, typeof(Sprite), onFinish);
        }

        public LoadTaskR LoadSprite(string path, string name, Action<UnityEngine.Object> onFinish)
        {
            return LoadAssetAsync(path, name, typeof(Sprite), onFinish);
        }

        /// <summary>
        /// Lua-facing prefab load with delay as its last parameter; the arguments are reordered
        /// here to match the LoadAssetAsync overload that takes a LuaFunction.
        /// </summary>
        public LoadTaskR LoadPrefab(string path, string name = null, LuaFunction onFinish = null, AssetCache cache = AssetCache.ShortTime, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal, float delay = 0)
        {
            return LoadAssetAsync(path, name, typeof(GameObject), onFinish, delay, cache, source, priority);
        }
        #endregion 

        #region  SkeletonDataAsset Load
        /// <summary>        
        /// 加载骨骼数据文件
        /// </summary>
        /// <param name="path">资源路径</param>
        /// <param name="obj">挂载在IdleActionSpine物体上</param>
        public void LoadSkeletonDataAsset(string path, GameObject obj)
        {
            Debug.Log(path);
            Debug.Log(obj == null);
            SkeletonGraphic skeletonGraphic = obj.GetComponent<SkeletonGraphic>();
            // Loads synchronously through the manager that AppFacade registers under
            // "ResourceManager", so the data is in place before the graphic is rebuilt.
            SkeletonDataAsset skeletonDataAsset = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<SkeletonDataAsset>(path);
            Debug.Log(skeletonDataAsset == null);
            MonoBehaviour.print(skeletonGraphic == null);
            skeletonGraphic.skeletonDataAsset = skeletonDataAsset;
            Debug.Log("3");
            // Initialize(true) rebuilds the graphic from the newly assigned data, so the animation
            // is set only after it.
            skeletonGraphic.Initialize(true);
            Debug.Log("1");
            // Plays the clip named "IdleAction" on track 0 in a loop, which means the data asset
            // must contain a clip with that name.
            skeletonGraphic.AnimationState.SetAnimation(0, "IdleAction", true);
            Debug.Log("2");
        }

        /// <summary>
        /// 加载骨骼数据文件
        /// </summary>
        /// <param name="path">资源路径</param>
        /// <param name="obj">挂载动画的物体</param>
        /// <param name="name">动画的名称</param>
        /// <param name="loop">循环播放</param>
        public void LoadSkeletonDataAsset(string path, GameObject obj, string name, bool loop)
        {
            Debug.Log(path);
            SkeletonGraphic skeletonGraphic = obj.GetComponent<SkeletonGraphic>();
            SkeletonDataAsset skeletonDataAsset = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<SkeletonDataAsset>(path);
            skeletonGraphic.skeletonDataAsset = skeletonDataAsset;
            skeletonGraphic.Initialize(true);
            // Same steps as the overload above, but the clip name and looping come from the
            // caller; the clip is set on track 0, replacing what that track was playing.
            skeletonGraphic.AnimationState.SetAnimation(0, name, loop);
        }

        #endregion

        #region Bundle


        public AssetBundle LoadBundle(string path, LoadSource source = LoadSource.Auto)
        {
            // Bundle calls mirror the asset calls: the path is resolved with GetRealPath and then
            // passed to BundleManager.
            return BundleManager.Load(GetRealPath(path), source);
        }

        public LoadTaskR LoadBundleAsync(string path, FunctionWrapper onFinish, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return BundleManager.LoadAsync(GetRealPath(path), onFinish, source, priority);
        }

        public LoadTaskR LoadBundleAsync(string path, Action<AssetBundle> onFinish, float delay = 0, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return BundleManager.LoadAsync(GetRealPath(path), onFinish, delay, source, priority);
        }

        public LoadTaskR LoadBundleAsync(string path, LuaFunction onFinish, float delay = 0, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return BundleManager.LoadAsync(GetRealPath(path), onFinish, delay, source, priority);
        }

        public bool UnloadBundle(string path, LoadSource source = LoadSource.Auto)
        {
            return BundleManager.Unload(GetRealPath(path), source);
        }
        #endregion


        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="path">资源路径</param>
        /// <param name="resouceType">资源类型</param>
        /// <param name="onFinish">加载结束回调</param>
        public LoadTaskR LoadDataAsync(string path, Type resouceType, FunctionWrapper onFinish = null, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            // Data loads go straight to LoadManager without GetRealPath, so the path is used
            // exactly as given, with no lowercasing or suffix change.
            return LoadManager.LoadAsync(path, resouceType, onFinish, source, priority);
        }

        public LoadTaskR LoadDataAsync(string path, Type resouceType, Action<object> onFinish, float delay = 0, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return LoadManager.LoadAsync(path, resouceType, onFinish, delay, source, priority);
        }

        public LoadTaskR LoadDataAsync(string path, Type resouceType, LuaFunction onFinish, float delay = 0, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return LoadManager.LoadAsync(path, resouceType, onFinish, delay, source, priority);
        }

        public LoadTaskR LoadDataAsync<T>(string path, Action<T> onFinish, float delay = 0, LoadSource source = LoadSource.Auto, LoadPriority priority = LoadPriority.Normal)
        {
            return LoadManager.LoadAsync<T>(path, onFinish, delay, source, priority);
        }

        public bool FileExists(string path, LoadSource source = LoadSource.Auto)
        {
            return LoadManager.FileExists(path, source);
        }

        public long GetFileSize(string path, LoadSource source = LoadSource.Auto)
        {
            return LoadManager.GetFileSize(path, source);
        }

        public byte[] LoadData(string path, LoadSource source = LoadSource.Auto)
        {
            // Synchronous read of the file's bytes; LoadTexture and LoadFromCacheDirect use the
            // same LoadManager call.
            return LoadManager.LoadData(path, source);
        }

        public string LoadText(string path, LoadSource source, Encoding encoding = null)
        {
            return LoadManager.LoadText(path, source, encoding);
        }

        public string LoadText(string path)
        {
            // Shorthand that reads with LoadSource.Auto and passes a null encoding.
            return LoadText(path, LoadSource.Auto);
        }

        /// <summary>
        /// Loads one prefab asynchronously and wraps it in a one-element array, so callers share
        /// the signature of the multi-name overload; a null func still lets the load run.
        /// </summary>
        public void LoadPrefab(string path, string name, Action<UnityEngine.Object[]> func, float delay = 0)
        {
            LoadAssetAsync<GameObject>(path, name,
                delegate (GameObject prefab)
                {
                    if (func != null)
                    {
                        func(new UnityEngine.Object[] { prefab });
                    }
                }, delay
            );
        }


        /// <summary>
        /// Starts one asynchronous load per name and gathers the results in a shared list, and func
        /// runs once, when the count reaches names.Length. The results come in completion order,
        /// not name order, e.g. names {"a","b"} may yield {b, a}. With an empty array no load
        /// starts and func is never called.
        /// </summary>
        public void LoadPrefab(string path, string[] names, Action<UnityEngine.Object[]> func, float delay = 0)
        {
            List<UnityEngine.Object> prefabs = new List<UnityEngine.Object>(names.Length);
            foreach (var name in names)
            {
                LoadAssetAsync<GameObject>(path, name,
                    delegate (GameObject prefab)
                    {
                        prefabs.Add(prefab);
                        if (prefabs.Count == names.Length)
                        {
                            if (func != null)
                            {
                                func(prefabs.ToArray());
                            }
                        }
                    }, delay
                );
            }
        }

        /// <summary>
        /// Lua version of the same gathering; the finished array is pushed as a single argument in
        /// a protected call.
        /// </summary>
        public void LoadPrefab(string path, string[] names, LuaFunction func, float delay = 0)
        {
            List<UnityEngine.Object> prefabs = new List<UnityEngine.Object>(names.Length);
            foreach (var name in names)
            {
                LoadAssetAsync<GameObject>(path, name,
                    delegate (GameObject prefab)
                    {
                        prefabs.Add(prefab);
                        if (prefabs.Count == names.Length)
                        {
                            if (func != null)
                            {
                                // BeginPCall, Push, PCall and EndPCall have to come in this order
                                // for each call into Lua.
                                func.BeginPCall();
                                func.Push(prefabs.ToArray());
                                func.PCall();
                                func.EndPCall();
                            }
                        }
                    }, delay
                );
            }
        }

        //加载单个预制体的异步方法 
        public LoadTaskR LoadPrefab(string abName, LuaFunction func)
        {
            // Passes null as the asset name and calls func with the prefab and true as its second
            // argument. There is no null check here, so callers must pass a func.
            return LoadAssetAsync<GameObject>(abName, null,
                    delegate (GameObject prefab)
                    {
                        func.BeginPCall();
                        func.Push(prefab);
                        func.Push(true);
                        func.PCall();
                        func.EndPCall();
                    }
                );
        }

        //同步加载
        public void TBLoadPrefab(string path, string name, Action<UnityEngine.Object[]> func)
        {
            // Synchronous counterpart of the single-name LoadPrefab, so the array is filled before
            // func runs.
            UnityEngine.Object[] prefabs = new UnityEngine.Object[] { LoadAsset<GameObject>(path, name) };
            if (func != null)
            {
                func(prefabs);
            }
        }

        public void TBLoadPrefab(string path, string[] names, Action<UnityEngine.Object[]> func)
        {
            // Unlike the asynchronous overloads, the results keep the order of names because slot
            // i holds names[i]; an empty array gives func an empty result.
            UnityEngine.Object[] prefabs = new UnityEngine.Object[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                prefabs[i] = LoadAsset<GameObject>(path, names[i]);
            }
            if (func != null)
            {
                func(prefabs);
            }
        }

        public void TBLoadPrefab(string path, string[] names, LuaFunction func)
        {
            // Same synchronous fill, with the whole array handed to Lua as one argument.
            UnityEngine.Object[] prefabs = new UnityEngine.Object[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                prefabs[i] = LoadAsset<GameObject>(path, names[i]);
            }
            if (func != null)
            {
                func.BeginPCall();
                func.Push(prefabs);
                func.PCall();
                func.EndPCall();
            }
        }


        /// <summary>
        /// Builds a sprite from the raw image bytes at url and caches it by that exact string. The
        /// 1x1 size is only a starting size, since LoadImage resizes the texture to the decoded
        /// image; the sprite rect therefore covers the real width and height, with its pivot at the
        /// centre.
        /// </summary>
        public Sprite LoadTexture(string url)
        {
            Sprite sprite;
            if (m_loadTextures.ContainsKey(url))
            {
                sprite = m_loadTextures[url];

            }
            else
            {
                byte[] data = null;
                Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                data = LoadManager.LoadData(url, LoadSource.Auto);
                t.LoadImage(data);
                sprite = Sprite.Create(t, new Rect(0f, 0f, t.width, t.height), new Vector2(0.5f, 0.5f));
                m_loadTextures.Add(url, sprite);
            }
            return sprite;
        }

        /// <summary>
        /// Sets img.sprite from the cache or builds the sprite. Local paths are read synchronously
        /// with LoadSource.None and assigned at once. Other paths load a Texture asynchronously, so
        /// img changes only when that load finishes.
        /// </summary>
        public void LoadPhotoTexture(string path, Image img, bool isLocal)
        {
            if (m_loadPhotoTextures.ContainsKey(path))
            {
                img.sprite = m_loadPhotoTextures[path];
            }
            else
            {
                if (isLocal)
                {
                    byte[] data = null;
                    Debug.Log("LoadTexture url " + path);
                    Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                    data = LoadManager.LoadData(path, LoadSource.None);
                    t.LoadImage(data);
                    Sprite sprite = Sprite.Create(t, new Rect(0f, 0f, t.width, t.height), new Vector2(0.5f, 0.5f));
                    img.sprite = sprite;


                    if (m_loadPhotoTextures.ContainsKey(path))
                    {
                        m_loadPhotoTextures[path] = sprite;
                    }
                    else
                    {
                        m_loadPhotoTextures.Add(path, sprite);
                    }
                }
                else
                {
                    LoadManager.LoadAsync<Texture>(path, delegate (Texture tex)
                    {
                        Debug.Log("aaaaaaaaaaaaaaaaa" + tex);
                        Sprite ss = Sprite.Create(tex as Texture2D, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                        img.sprite = ss;

                        // Two requests for the same path made before either finishes both start a
                        // load, so the key is checked again and a later result overwrites the
                        // earlier entry instead of Add throwing.
                        if (m_loadPhotoTextures.ContainsKey(path))
                        {

                            m_loadPhotoTextures[path] = ss;
                        }
                        else
                        {
                            m_loadPhotoTextures.Add(path, ss);
                        }

                    }, 0, LoadSource.None);
                }
            }
        }

        public static void LoadShader(GameObject obj, string shaderName = "")
        {
            Renderer[] list = obj.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == null || list[i].sharedMaterial == null || list[i].sharedMaterial.shader == null) continue;
            }
        }

        public byte[] LoadFromCacheDirect(string path)
	    {
		    // Reads the file's bytes synchronously with LoadSource.Auto, the same call LoadData
		    // makes with its default source.
		    return LoadManager.LoadData(path, LoadSource.Auto);
	    }
    }
}
