using LuaFramework;
using UnityEngine;

public abstract class Creator
{
    public abstract GameObject CreateObjFactory(TowerInfo name,System.Action<GameObject> action);

    public abstract GameObject CreateShootFactory(BulletInfo name, System.Action<GameObject> action);
}
