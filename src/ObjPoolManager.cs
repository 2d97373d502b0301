/*
 * Keeps GameObjects in lists keyed by an integer type. GetObj takes the first entry and activates
 * it, returning null when the key is missing or its list is empty. AddObj appends until objCount
 * entries and destroys any extra.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;

public class ObjPoolManager: Singleton<ObjPoolManager>
{
    public Dictionary<int, List<GameObject>> pools = new Dictionary<int, List<GameObject>>();
    public int objCount = 20;

    public GameObject GetObj(int type)
    {
        GameObject obj = null;
        if (pools.ContainsKey(type) && pools[type].Count > 0)
        {
            obj = pools[type][0];
            pools[type].RemoveAt(0);
        }
        if (obj != null && !obj.activeSelf)
        {
            obj.SetActive(true);
        }
        return obj;
    }

    public void AddObj(int type,GameObject obj)
    {
        // A new key always gets a list holding obj, with no cap check.
        if (pools.ContainsKey(type))
        {
            if (pools[type].Count <objCount)
            {
                pools[type].Add(obj);
            }
            else
            {
                GameObject.Destroy(obj);
            }
        }
        else
        {
            List<GameObject> list = new List<GameObject>();
            list.Add(obj);
            pools.Add(type, list);
        }
    }
}
