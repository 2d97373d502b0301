namespace Framework
{
    /// <summary>
    /// Loads a resource under a tag; Dispose(tag) releases all loaded under it.
    /// </summary>
    public interface IResourceLoader<T>
    {
        void Load(string tag, string sourceName, Callback<T> callback);
        void Dispose(string tag);
    }
}
