/*
 * Keeps named pools of GameObjects. CachePoolFactory creates one CacheBase per name on first
 * request and returns that same one afterwards. Dispose destroys every pooled object but keeps the
 * named pools registered.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework.Logger;

namespace Framework.CachePool
{
    public class CachePoolFactory
    {
        private static Dictionary<string, CacheBase> caches = new Dictionary<string, CacheBase>();

        /// <summary>
        /// Never returns null: an unknown name is registered with an empty pool first.
        /// </summary>
        public static CacheBase GetPool(string key)
        {
            if (!caches.ContainsKey(key))
            {
                 caches.Add(key, new CacheBase());
            }
            return caches[key];
        }

        public static void Dispose()
        {
            Dictionary<string, CacheBase>.Enumerator enumrator = caches.GetEnumerator();
            while (enumrator.MoveNext())
            {
                var pool = enumrator.Current.Value;
                pool.Clear();
            }
        }
    }

    public class CacheBase
    {
        public List<GameObject> Pool;

        public CacheBase()
        {
            Init();
        }

        public void Init()
        {
            Pool = new List<GameObject>();
         }

        public virtual void Add(GameObject go)
        {
            Pool.Add(go);
        }

        public virtual void Remove(GameObject go)
        {
            Pool.Remove(go);
        }

        public virtual void RemoveLast()
        {
            // On an empty pool the index becomes -1 and the list indexer throws
            // ArgumentOutOfRangeException.
            GameObject.Destroy(Pool[Pool.Count-1]);
            Pool.RemoveAt(Pool.Count - 1);
            Debugger.Log("RemoveLast "+Pool.Count);
        }

        public virtual void Clear()
        {
            // Walks from the end so RemoveAt never shifts an element not yet visited; null slots
            // are removed without calling Destroy.
            for (int i = Pool.Count - 1; i >= 0; i--)
            {
                if (Pool[i] != null)
                {
                    GameObject.Destroy(Pool[i]);
                }
                Pool.RemoveAt(i);
            }

        }
    }
}
