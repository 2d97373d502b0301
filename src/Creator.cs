/*
 * Declares the two factory operations, one for towers and one for shots, that ObjFactory
 * implements.
 */
using LuaFramework;
using UnityEngine;

public abstract class Creator
{
    public abstract GameObject CreateObjFactory(TowerInfo info,System.Action<GameObject> action);

    public abstract GameObject CreateShootFactory(BulletInfo info, System.Action<GameObject> action);
}
