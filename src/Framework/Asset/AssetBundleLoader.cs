/*
 * Loads asset bundles through one load task per request and, keyed by a caller-supplied tag,
 * stores a callback that disposes each task, so everything loaded under a tag can be released
 * together. Load starts the task at once and registers its disposal. Dispose(tag) runs that tag's
 * callbacks in the order added and empties the list, while Dispose() does this for every tag and
 * then drops all tags.
 */
using System.Collections.Generic;
using Framework.Helper;
using UnityEngine;

namespace Framework.Asset
{
    public class AssetBundleLoader : IResourceLoader<AssetBundle>
    {
        /// <summary>
        /// Shared instance; the public constructor still allows separate loaders, each with its own
        /// tag table.
        /// </summary>
        public static readonly AssetBundleLoader instance = new AssetBundleLoader();
        private string m_platformRoot;

        /**是否使用同步加载 */
        public bool useSync = true;

        public AssetBundleLoader()
        {
            unloadTask = new Dictionary<string, List<Callback>>();
        }

        /// <summary>
        /// Relative platform folder with a trailing slash, rebuilt on every read, unlike the cached
        /// platformRoot.
        /// </summary>
        public string m_path
        {
            get { return PlatformHelper.platformString + "/"; }
        }

        /// <summary>
        /// AssetBundle平台路径
        /// </summary>
        public string platformRoot
        {
            get
            {
                // Built once on first read, so later changes to AppSetting.rootPath are not picked
                // up.
                if (string.IsNullOrEmpty(m_platformRoot))
                    m_platformRoot = AppSetting.rootPath + "/" + PlatformHelper.platformString + "/";
                return m_platformRoot;
            }
        }

        public Dictionary<string, List<Callback>> unloadTask { get; set; }

        public void Load(string tag, string sourceName, Callback<AssetBundle> callback)
        {
            // useSync is read at each call, so changing it affects only later loads.
            ABLoadTask task = new ABLoadTask(sourceName, useSync, callback);
            task.Load();
            Callback dispose = () => { task.Dispose(); };
            AddToUnloadTask(tag, dispose);
        }

        public void AddToUnloadTask(string tag, Callback callback)
        {
            if (!unloadTask.ContainsKey(tag))
                unloadTask.Add(tag, new List<Callback>());
            unloadTask[tag].Add(callback);
        }

        /// <summary>
        /// 按照指定的tag, 清理AssetBundle, 引用该tag的资源将得到回收
        /// </summary>
        public void Dispose(string tag)
        {
            if (!unloadTask.ContainsKey(tag))
                return;
            List<Callback> callbackList = unloadTask[tag];
            for (int i = 0; i < callbackList.Count; i++)
            {
                callbackList[i]();
            }
                
            // The list is emptied but the tag key stays, so a later Load with the same tag reuses
            // it.
            callbackList.Clear();
        }

        //清理所有tag的AssetBundle
        public void Dispose()
        {
            // Enumeration stays valid while Dispose(tag) runs, because it only clears lists and
            // never adds or removes keys; the keys are dropped after the loop.
            Dictionary<string, List<Callback>>.Enumerator enumerator = unloadTask.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string tag = enumerator.Current.Key;
                Dispose(tag);
            }
            unloadTask.Clear();
        }
    }
}
