/*
 * Reference-counted AssetBundle cache keyed by string. AddCache and GetCache each add one
 * reference, and UnloadCache removes one. Once the count reaches zero, UnloadCache drops the key;
 * by then the counter has already unloaded the bundle. Every AddCache or GetCache call therefore
 * needs a matching UnloadCache.
 */
using UnityEngine;

namespace Framework.CachePool
{
    public class AssetBundleCache : BaseCache<ABRefCounter>, ICache<AssetBundle>
    {
        public static readonly AssetBundleCache Instance = new AssetBundleCache();

        public AssetBundleCache()
        {
            Initialize();
        }

        public void AddCache(string key, AssetBundle bundle)
        {
            if (!Contains(key))
            {
                Add(key, new ABRefCounter(bundle));
            }
            // Retains on both paths, so adding the same key twice needs two unloads before the
            // bundle goes.
            IRefCounter ai = Get(key);
            ai.Retain();
        }

        public AssetBundle GetCache(string key)
        {
            if (!Contains(key))
            {
                return null;
            }

            var refCounter = Get(key);
            refCounter.Retain();
            return refCounter.bundle;
        }

        public void UnloadCache(string key)
        {
            if (!Contains(key))
            {
                return;
            }
            IRefCounter ai = Get(key);
            ai.Release();


            if (ai.refCount == 0)
            {
                Remove(key);
            }
        }
    }
}
