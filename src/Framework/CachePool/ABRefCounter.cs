/*
 * Wraps an AssetBundle in a reference count; at zero it unloads the bundle and all assets loaded
 * from it.
 */
using UnityEngine;

namespace Framework.CachePool
{
    public sealed class ABRefCounter : RefCounter
    {
        public AssetBundle bundle;

        public ABRefCounter(AssetBundle bundle)
        {
            this.bundle = bundle;
        }

        public override void OnZeroRef()
        {
            base.OnZeroRef();
            if (bundle != null)
                bundle.Unload(true);
        }
    }
}
