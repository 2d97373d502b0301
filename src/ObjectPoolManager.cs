using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Pools of inactive objects by name, made by CreatePool. Release hides an object and keeps it for
    /// the next Get of that name; a pool holds at most maxSize objects, and an object with no pool of
    /// its name, or past maxSize, is destroyed (so Get gives null for a name no pool was made for).
    /// </summary>
    public class ObjectPoolManager
    {
        public class ObjectPool
        {
            public int maxSize = int.MaxValue;
            public Stack<GameObject> objs = new Stack<GameObject>();
        }

        private Dictionary<string, ObjectPool> pools = new Dictionary<string, ObjectPool>();

        public ObjectPool GetPool(string name)
        {
            ObjectPool pool;
            pools.TryGetValue(name, out pool);
            return pool;
        }

        ObjectPool Pool(string name)
        {
            ObjectPool pool = GetPool(name);
            if (pool == null)
            {
                pools.Add(name, pool = new ObjectPool());
            }
            return pool;
        }

        public void CreatePool(string name, int initSize, int maxSize, GameObject prefab)
        {
            ObjectPool pool = Pool(name);
            pool.maxSize = maxSize;
            for (int i = pool.objs.Count; i < initSize && i < maxSize; i++)
            {
                GameObject obj = Object.Instantiate(prefab);
                obj.name = name;
                obj.SetActive(false);
                pool.objs.Push(obj);
            }
        }

        public GameObject Get(string name)
        {
            ObjectPool pool = GetPool(name);
            while (pool != null && pool.objs.Count > 0)
            {
                GameObject obj = pool.objs.Pop();
                if (obj != null)
                {
                    obj.SetActive(true);
                    return obj;
                }
            }
            return null;
        }

        public void Release(string name, GameObject obj)
        {
            if (obj == null || string.IsNullOrEmpty(name))
            {
                return;
            }
            ObjectPool pool = GetPool(name);
            if (pool != null && pool.objs.Contains(obj))
            {
                return;
            }
            obj.SetActive(false);
            if (pool != null && pool.objs.Count < pool.maxSize)
            {
                pool.objs.Push(obj);
            }
            else
            {
                Object.Destroy(obj);
            }
        }

        public bool ReleaseShoot(string name, GameObject obj)
        {
            if (obj == null || !obj.activeSelf)
            {
                return false;
            }
            Release(name, obj);
            return true;
        }
    }
}
