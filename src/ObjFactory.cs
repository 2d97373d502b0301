/*
 * Creates game objects by first asking ObjectPoolManager for a pooled object by name, and
 * otherwise loading the prefab through ResourceLoad and instantiating it. Results reach callers
 * through a C# callback or a Lua function, because a load finishes in its callback and return
 * values can be null. Tower creation also attaches a Player or Monster component, runs Lua setup
 * and counts camp 2 objects on BattleControl. Release and ReleaseShoot reset objects and hand them
 * back to the pool under their name.
 */
using LuaFramework;
using UnityEngine;

public class ObjFactory : Creator
{
    /// <summary>
    /// Pool keyed by object name; created objects are named after their key so that Release and
    /// ReleaseShoot can return them under the same name.
    /// </summary>
    public ObjectPoolManager PoolManager;

    public ObjFactory()
    {
        PoolManager = new ObjectPoolManager();
        Debug.Log("__________________");
    }

    public override GameObject CreateObjFactory(TowerInfo info, System.Action<GameObject> action)
    {
        // Returns whatever _obj holds when ResourceLoadInStore returns; if the load finishes later
        // that is null, so callers should take the object from the callback.
        GameObject _obj = PoolManager.Get(info.towerNmae);
        if (_obj == null)
        {
            ResourceLoad.ResourceLoadInStore(info.TowerPrefabPath, delegate (GameObject eff)
            {
                _obj = MonoBehaviour.Instantiate(eff);
                _obj.name = info.towerNmae;
                AddComponent(info, _obj);
                if (action != null)
                    action(_obj);
            });
        }
        else
        {
            AddComponent(info, _obj);
            if (action != null)
                action(_obj);
        }

        // Camp 2 objects are counted when requested, before any load finishes; a negative count
        // restarts at 1, e.g. -3 becomes 1 and 4 becomes 5.
        if (info.Camp == 2)
        {
            if (Framework.Singleton<BattleControl>.Instance.MonsterCount < 0)
            {
                Framework.Singleton<BattleControl>.Instance.MonsterCount = 1;
            }
            else
            {
                Framework.Singleton<BattleControl>.Instance.MonsterCount++;
            }
        }
        
        return _obj;
    }

    /// <summary>
    /// Lua variant: a pooled object is pushed to the Lua function with false as the second
    /// argument, while a load hands the function to ResourceLoadInStore; neither path calls
    /// AddComponent.
    /// </summary>
    public GameObject CreateObjFactory(TowerInfo info, LuaInterface.LuaFunction luaFunction)
    {
        GameObject _obj = PoolManager.Get(info.towerNmae);
        if (_obj == null)
        {
            ResourceLoad.ResourceLoadInStore(info.TowerPrefabPath, luaFunction);
        }
        else
        {
            luaFunction.BeginPCall();
            luaFunction.Push(_obj);
            luaFunction.Push(false);
            luaFunction.PCall();
            luaFunction.EndPCall();
        }
        if (info.Camp == 2)
        {
            if (Framework.Singleton<BattleControl>.Instance.MonsterCount < 0)
            {
                Framework.Singleton<BattleControl>.Instance.MonsterCount = 1;
            }
            else
            {
                Framework.Singleton<BattleControl>.Instance.MonsterCount++;
            }
        }
        return _obj;
    }

    void AddComponent(TowerInfo info, GameObject obj)
    {
        // Adds Player for camp 1 or Monster for camp 2 only when missing, so pooled objects don't
        // collect duplicates; the Lua LevelControl.SetAllData call runs every time.
        if (info.Camp == 1 && obj.GetComponent<Player>() == null)
        {
            obj.AddComponent<Player>();
        }
        else if (info.Camp == 2 && obj.GetComponent<Monster>() == null)
        {
            obj.AddComponent<Monster>();
        }
        Util.CallFunction("LevelControl.SetAllData", obj);
    }

    public const string PosAreaPath = "Res/other/BuildBg.prefab";
    public const string PosArea = "PosArea";

    public GameObject CreatePosAreaFactory( System.Action<GameObject, int> action,int i)
    {
        // action runs only for a newly loaded object; a pooled one is just returned, so callers
        // must handle both cases.
        GameObject _obj = PoolManager.Get(PosArea);
        if (_obj == null)
        {
            ResourceLoad.TBResourceLoadInStore(PosAreaPath, "BuildBg", delegate (Object[] eff)
             {
                 _obj =(GameObject) MonoBehaviour.Instantiate(eff[0]);
                 action(_obj, i);
             });
        }
        return _obj;
    }

    public const string AttackAreaPath = "Res/other/AttackArea.prefab";
    public const string AttackArea = "AttackArea";

    public GameObject CreateAttackAreaFactory(System.Action<GameObject> action)
    {
        GameObject _obj = PoolManager.Get(AttackArea);
        if (_obj == null)
        {
            ResourceLoad.TBResourceLoadInStore(AttackAreaPath, AttackArea, delegate (Object[] eff)
            {
                _obj = MonoBehaviour.Instantiate(eff[0]) as GameObject;
                action(_obj);
            });
        }
        return _obj;
    }

    //射手
    public GameObject CreateShootFactory(BulletInfo info,System.Action<GameObject,int> action,int i )
    {
        // Only freshly instantiated bullets are added to BattleControl.shoots; a pooled one is
        // passed to action without being added.
        GameObject _obj = PoolManager.Get(info.Name);

        if (_obj == null)
        {
            ResourceLoad.ResourceLoadInStore(info.Figure, delegate (GameObject eff)
            {
                 _obj = MonoBehaviour.Instantiate(eff);
                Framework.Singleton<BattleControl>.Instance.shoots.Add(_obj.transform);
                _obj.name = info.Name;
                action(_obj,i);
            });
        }
        else
        {
            action(_obj,i);
        }


        return _obj;
    }

    /// <summary>
    /// 创建特效
    /// </summary>
    public GameObject CreateEffectFactory(SkillInfo info, System.Action<GameObject> action)
    {
        // With no pool and no EffectPrefab, the request loads the prefab, creates a pool named
        // PrefabName with sizes 1 and 5 from the new instance, and returns early. Otherwise it
        // takes an object from the pool by name and loads only if that yields null.
        var pool = PoolManager.GetPool(info.PrefabName);
        if (pool == null)
        {
            GameObject _obj = null;
            if (info.EffectPrefab == null)
            {
                ResourceLoad.ResourceLoadInStore(info.EffectPrefabPath, delegate (GameObject eff)
                {
                    _obj = MonoBehaviour.Instantiate(eff);
                    _obj.name = info.PrefabName;
                    PoolManager.CreatePool(info.PrefabName, 1, 5, _obj);
                    action(_obj);
                });
                return _obj;
            }
        }


        GameObject obj = PoolManager.Get(info.PrefabName);
        if (obj == null)
        {
            ResourceLoad.ResourceLoadInStore(info.EffectPrefabPath, delegate (GameObject eff)
            {
                obj = MonoBehaviour.Instantiate(eff);
                obj.name = info.PrefabName;
                action(obj);
            });
        }
        else
        {
            action(obj);
        }


        return obj;
    }

    /// <summary>
    /// Same pool-then-load flow, without creating a pool; the object reaches the caller only
    /// through action.
    /// </summary>
    public void CreateEffectFactory(string name, string path, System.Action<GameObject> action)
    {
        GameObject obj = PoolManager.Get(name);
        if (obj == null)
        {
            ResourceLoad.ResourceLoadInStore(path, delegate (GameObject eff)
            {
                obj = MonoBehaviour.Instantiate(eff);
                obj.name = name;
                action(obj);
            });
        }
        else
        {
            action(obj);
        }
    }

    /// <summary>
    /// 获取预制体
    /// </summary>
    public void GetPrefab(string path, string name, LuaInterface.LuaFunction luaFunction)
    {
        // Pushes a pooled object with false to the Lua function, or hands that function to
        // ResourceLoadInStore for the load.
        GameObject _obj = PoolManager.Get(name);
        if (_obj == null)
        {
            ResourceLoad.ResourceLoadInStore(path, luaFunction);
        }
        else
        {
            luaFunction.BeginPCall();
            luaFunction.Push(_obj);
            luaFunction.Push(false);
            luaFunction.PCall();
            luaFunction.EndPCall();
        }
    }

    /// <summary>
    /// 创建对象池
    /// </summary>
    public void CreatePool(string path, string name, int initSize, int maxSize)
    {
        // Does nothing when a pool named name already exists; otherwise it loads the asset and
        // builds the pool from its first element once loading ends.
        var pool = PoolManager.GetPool(name);
        if (pool == null)
        {
            ResourceLoad.TBResourceLoadInStore(path, name, delegate (UnityEngine.Object[] obj)
            {
                PoolManager.CreatePool(name, initSize, maxSize, (GameObject)obj[0]);
            });
        }

    }

    /// <summary>
    /// For a PlayerBase, resets its skeleton to the setup pose, clears its animation tracks and
    /// removes its buff effects. It then calls the Lua LevelControl.GameResult before the object
    /// goes back into the pool under name.
    /// </summary>
    public void Release(string name, GameObject obj)
    {
        //重置骨骼动画
        if (obj.GetComponent<PlayerBase>() != null)
        {
            if (obj.GetComponent<PlayerBase>().skeletonAnimation != null)
            {
                obj.GetComponent<PlayerBase>().skeletonAnimation.Skeleton.SetToSetupPose();
                obj.GetComponent<PlayerBase>().skeletonAnimation.AnimationState.ClearTracks();
            }
            obj.GetComponent<PlayerBase>().RemoveBuffEff();
        }
        
        Util.CallFunction("LevelControl.GameResult", obj.transform);
        PoolManager.Release(name, obj);
    }

    public bool ReleaseShoot(Transform transform)
    {
        // Uses the object's name as the pool key, which matches the info.Name given when the shot
        // was created.
        return PoolManager.ReleaseShoot(transform.name, transform.gameObject);
    }

    public override GameObject CreateShootFactory(BulletInfo info,System.Action<GameObject> action )
    {
        GameObject _obj = PoolManager.Get(info.Name);

        if (_obj == null)
        {
            ResourceLoad.ResourceLoadInStore(info.Figure, delegate (GameObject eff)
            {
                _obj = MonoBehaviour.Instantiate(eff);
                Framework.Singleton<BattleControl>.Instance.shoots.Add(_obj.transform);
                _obj.name = info.Name;
                action(_obj);
            });
        }
        else
        {
            action(_obj);
        }
        return _obj;
    }
}
