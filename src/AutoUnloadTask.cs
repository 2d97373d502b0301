/*
 * On destruction of its GameObject, asks the resource manager to unload the asset named by
 * assetPath and assetName.
 */
using UnityEngine;
using LuaFramework;

public class AutoUnloadTask : MonoBehaviour 
{
    public string assetPath;    //已加载的资源的路径
    public string assetName;    //已加载的资源的名字

    private void OnDestroy()
    {
        AppFacade.resourceManager.UnloadAsset(assetPath, assetName);
    }
}
