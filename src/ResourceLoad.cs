using System;
using LuaFramework;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Prefab loads for ObjFactory through the ResourceManager: ResourceLoadInStore is async,
/// TBResourceLoadInStore is sync.
/// </summary>
public static class ResourceLoad
{
    public static void ResourceLoadInStore(string path, Action<GameObject> action)
    {
        AppFacade.resourceManager.LoadAssetAsync<GameObject>(path, null, action);
    }

    public static void ResourceLoadInStore(string path, LuaFunction luaFunction)
    {
        AppFacade.resourceManager.LoadPrefab(path, luaFunction);
    }

    public static void TBResourceLoadInStore(string path, string name, Action<UnityEngine.Object[]> action)
    {
        AppFacade.resourceManager.TBLoadPrefab(path, name, action);
    }
}
