namespace Framework
{
    /// <summary>
    /// A ref-counted cache: AddCache and GetCache retain, UnloadCache releases and drops at zero.
    /// </summary>
    public interface ICache<T>
    {
        void AddCache(string key, T value);
        T GetCache(string key);
        void UnloadCache(string key);
    }

    public interface IRefCounter
    {
        int refCount { get; }
        void Retain();
        void Release();
    }
}
