/*
 * Counts references: Retain adds one, Release subtracts one and calls the overridable OnZeroRef
 * only when the count lands exactly on zero.
 */
using UnityEngine;


namespace Framework.CachePool
{
    public class RefCounter :IRefCounter
    {

        public int refCount { get; private set; }

        public void Retain()
        {
            refCount++;
        }

        public void Release()
        {
            refCount--;
            if (refCount == 0)
            {
                OnZeroRef();
            }
        }

        public virtual void OnZeroRef()
        {
        }
    }
}
