using Framework.CachePool;
using UnityEngine;

namespace Framework.Asset
{
    /// <summary>
    /// One use of a bundle under AssetBundleLoader.platformRoot, shared through AssetBundleCache:
    /// Load retains it (loading the file if not cached), Dispose releases it.
    /// </summary>
    public class ABLoadTask
    {
        private string sourceName;
        private Callback<AssetBundle> callback;
        private bool retained;

        public ABLoadTask(string sourceName, bool useSync, Callback<AssetBundle> callback)
        {
            this.sourceName = sourceName;
            this.callback = callback;
        }

        /// <summary>
        /// Loads from the file in both modes (the stand-in engine has no async bundle file load).
        /// </summary>
        public void Load()
        {
            AssetBundle bundle = AssetBundleCache.Instance.GetCache(sourceName);
            if (bundle == null)
            {
                bundle = AssetBundle.LoadFromFile(AssetBundleLoader.instance.platformRoot + sourceName);
                if (bundle != null)
                {
                    AssetBundleCache.Instance.AddCache(sourceName, bundle);
                }
            }
            retained = bundle != null;
            if (callback != null)
            {
                callback(bundle);
            }
        }

        public void Dispose()
        {
            if (retained)
            {
                retained = false;
                AssetBundleCache.Instance.UnloadCache(sourceName);
            }
        }
    }
}
