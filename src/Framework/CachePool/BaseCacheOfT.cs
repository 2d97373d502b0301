/*
 * A string-keyed store that subclasses reach through the protected pool; Remove and Release are
 * virtual, so subclasses can override them.
 */
using System.Collections.Generic;

namespace Framework
{
    /// <summary>
    /// Values by key; Get of a missing key gives the default value.
    /// </summary>
    public class BaseCache<T>
    {
        protected Dictionary<string, T> pool = new Dictionary<string, T>();

        public void Initialize()
        {
            // Swaps in a new empty dictionary instead of clearing the old one.
            pool = new Dictionary<string, T>();
        }

        public bool Contains(string key)
        {
            return pool.ContainsKey(key);
        }

        public void Add(string key, T value)
        {
            // Dictionary.Add throws on a key already present; Update overwrites instead.
            pool.Add(key, value);
        }

        public void Update(string key, T value)
        {
            pool[key] = value;
        }

        public T Get(string key)
        {
            T value;
            pool.TryGetValue(key, out value);
            return value;
        }

        public virtual void Remove(string key)
        {
            pool.Remove(key);
        }

        public virtual void Release()
        {
            pool.Clear();
        }
    }
}
