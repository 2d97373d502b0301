/*
 * Specialized string-keyed caches built on BaseCache. WWWCache disposes every stored WWW before
 * calling the base Release, and BytesCache only logs each key. GameObjectCache keeps a list of
 * instances under each lower-cased key so inactive ones can be found again. The sound, sprite and
 * texture caches share one pattern: a RefCounter subclass wraps each asset, and AddCache and
 * GetCache retain it. UnloadCache releases it and removes the key at zero, and the counter's
 * OnZeroRef destroys the asset.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework.Logger;

namespace Framework.CachePool
{
    public class WWWCache : BaseCache<WWW>
    {
        public static readonly WWWCache Instance = new WWWCache();

        public override void Release()
        {
            Dictionary<string, WWW>.Enumerator enumrator = pool.GetEnumerator();
            while (enumrator.MoveNext())
            {
                WWW temp = enumrator.Current.Value;
                // Null entries are skipped, since calling Dispose on them would throw.
                if (temp == null) continue;

                temp.Dispose();
                Debugger.Log("wwwCache dispose enumrator.Current.key " + enumrator.Current.Key);
            }
            base.Release();
        }
    }

    public class BytesCache : BaseCache<byte[]>
    {
        public static readonly BytesCache Instance = new BytesCache();
            

        public override void Release()
        {
            Dictionary<string, byte[]>.Enumerator enumrator = pool.GetEnumerator();
            while (enumrator.MoveNext())
            {
                byte[] bytes = enumrator.Current.Value;
                if (bytes == null) continue;
                Debugger.Log("bytesCache dispose enumrator.Current.key " + enumrator.Current.Key);
                bytes = null;
            }

            base.Release();
        }
    }

    public class MainSenceCache : BaseCache<GameObject>
    {
        public static readonly MainSenceCache Instance = new MainSenceCache();
    }

    public class FontCache : BaseCache<AssetBundle>
    {
        public static readonly FontCache Instance = new FontCache();
    }

    public class GameObjectCache : BaseCache<List<GameObject>>
    {
        public static readonly GameObjectCache Instance = new GameObjectCache();

        public GameObjectCache()
        {
            Initialize();
        }


        /// <summary>
        /// Keys are lower-cased here, in Remove and in GetCanUse, so all three match regardless of
        /// case; each call adds one more instance under the key.
        /// </summary>
        public void Add(string key, GameObject obj)
        {
            key = key.ToLower();
           List<GameObject> temp = base.Get(key);

           // A missing key gets a fresh one-element list; an existing list is appended to and
           // stored back through Update.
           if (temp == null)
           {
               temp = new List<GameObject>();
               temp.Add(obj);
               base.Add(key, temp);
           }
           else
           {
               temp.Add(obj);
               base.Update(key,temp);
           }
          
        }

        /// <summary>
        /// Drops the key first, then destroys every instance in its list; an absent lower-cased key
        /// does nothing.
        /// </summary>
        public override void Remove(string url)
        {
            List<GameObject> obj = null;
            url = url.ToLower();
            if (!pool.TryGetValue(url, out obj))
            {
                return;
            }
            pool.Remove(url);
            if (obj != null)
            {
                for (int i = 0; i < obj.Count; i++)
                {
                    GameObject.Destroy(obj[i]);
                }

                obj = null;
            }
        }

        /// <summary>
        /// Returns an instance that is not active in the hierarchy, or null when there is none or
        /// the key is absent. The loop doesn't stop at a match, so the last inactive one wins: for
        /// [active A, inactive B, inactive C] it returns C. The object stays in the list and is not
        /// activated here.
        /// </summary>
        public GameObject GetCanUse(string url)
        {
            GameObject obj = null;
            List<GameObject> temp = null;
            url = url.ToLower();
            if (!pool.TryGetValue(url, out temp))
            {
                return null;
            }

            if (temp != null)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    // A destroyed instance compares equal to null under Unity's overloaded
                    // equality, so it is skipped.
                    if (temp[i] != null && temp[i].activeInHierarchy == false)
                    {
                        obj = temp[i];
                    }
                }
            }
            return obj;
        }
    }

    /// <summary>
    /// Same counting scheme as AssetBundleCache, holding AudioClips; a missing key makes GetCache
    /// return null without retaining anything.
    /// </summary>
    public class SoundCache : BaseCache<SoundRefCounter>, ICache<AudioClip>
    {
        public static readonly SoundCache Instance = new SoundCache();

        public SoundCache()
        {
            Initialize();
        }

        public void AddCache(string key, AudioClip clip)
        {
            if (!Contains(key))
            {
                Add(key, new SoundRefCounter(clip));
            }
            IRefCounter ai = Get(key);
            ai.Retain();
        }

        public AudioClip GetCache(string key)
        {
            if (!Contains(key))
            {
                return null;
            }

            // Each successful lookup counts as a reference and must be matched by UnloadCache.
            var refCounter = Get(key);
            refCounter.Retain();
            return refCounter.clip;
        }

        public void UnloadCache(string key)
        {
            if (!Contains(key))
            {
                return;
            }
            IRefCounter ai = Get(key);
            ai.Release();


            // The clip was already destroyed by OnZeroRef inside Release, so only the dictionary
            // entry remains to drop.
            if (ai.refCount == 0)
            {
                Remove(key);
            }
        }
    }

    public sealed class SoundRefCounter : RefCounter
    {
        public AudioClip clip;

        public SoundRefCounter(AudioClip clip)
        {
            this.clip = clip;
        }

        /// <summary>
        /// Destroys the clip when the last reference goes; Unity carries out Object.Destroy after
        /// the current Update loop, not immediately.
        /// </summary>
        public override void OnZeroRef()
        {
            base.OnZeroRef();
            if (clip != null)
                GameObject.Destroy(clip);
        }
    }

    /// <summary>
    /// Sprite cache with the same retain and release rules as SoundCache.
    /// </summary>
    public class SpriteCache : BaseCache<SpriteRefCounter>, ICache<Sprite>
    {
        public static readonly SpriteCache Instance = new SpriteCache();

        public SpriteCache()
        {
            Initialize();
        }

        public void AddCache(string key, Sprite sprite)
        {
            if (!Contains(key))
            {
                Add(key, new SpriteRefCounter(sprite));
            }
            IRefCounter ai = Get(key);
            ai.Retain();
        }

        public Sprite GetCache(string key)
        {
            if (!Contains(key))
            {
                return null;
            }

            var refCounter = Get(key);
            refCounter.Retain();
            return refCounter.sprite;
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

    public sealed class SpriteRefCounter : RefCounter
    {
        public Sprite sprite;

        public SpriteRefCounter(Sprite sprite)
        {
            this.sprite = sprite;
        }

        /// <summary>
        /// Destroys only the Sprite object at zero; the texture it was made from is not touched
        /// here.
        /// </summary>
        public override void OnZeroRef()
        {
            base.OnZeroRef();
            if (sprite != null)
                GameObject.Destroy(sprite);
        }
    }

    public class StringCache : BaseCache<string>
    {
        public static readonly StringCache Instance = new StringCache();
    }

    /// <summary>
    /// Texture2D cache with the same retain and release rules as SoundCache.
    /// </summary>
    public class TextureCache : BaseCache<TextureRefCounter>, ICache<Texture2D>
    {
        public static readonly TextureCache Instance = new TextureCache();

        public TextureCache()
        {
            Initialize();
        }

        public void AddCache(string key, Texture2D texture2d)
        {
            if (!Contains(key))
            {
                Add(key, new TextureRefCounter(texture2d));
            }
            IRefCounter ai = Get(key);
            ai.Retain();
        }

        public Texture2D GetCache(string key)
        {
            if (!Contains(key))
            {
                return null;
            }

            var refCounter = Get(key);
            refCounter.Retain();
            return refCounter.texture2d;
        }

        public void UnloadCache(string key)
        {
            if (!Contains(key))
            {
                return;
            }
            IRefCounter ai = Get(key);
            ai.Release();


            // Release has already destroyed the texture when this branch runs.
            if (ai.refCount == 0)
            {
                Remove(key);
            }
        }
    }

    public sealed class TextureRefCounter : RefCounter
    {
        public Texture2D texture2d;

        public TextureRefCounter(Texture2D texture2d)
        {
            this.texture2d = texture2d;
        }

        public override void OnZeroRef()
        {
            base.OnZeroRef();
            if (texture2d != null)
                GameObject.Destroy(texture2d);

        }
    }

}
