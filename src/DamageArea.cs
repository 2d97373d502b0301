/*
 * Finds units to hit by probing 2D physics boxes at tile offsets from a start point, filtered by
 * layer mask and by hit points.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaInterface;
using System.Linq;
using Framework;

public class DamageArea : MonoSingleton<DamageArea>
{
    public List<Vector2> damageAreas = new List<Vector2>();
    /// <summary>
    /// getTarget clears and returns this same list on every call, so a caller's result is
    /// overwritten by the next call.
    /// </summary>
    List<Transform> objs = null;
    public DamageArea()
    {
        objs = new List<Transform>();

        damageAreas = new List<Vector2>();
        damageAreas.Add(new Vector2(0,0));
        damageAreas.Add(new Vector2(0, 1));
    }

    /// <summary>
    /// damageAreas must be non-empty because its first entry is always read. An x of 10000 there
    /// switches to one box over the whole map panel and ignores the other offsets. Otherwise each
    /// offset is scaled by tile size, and camp 2 mirrors x. For example, offset (1,0) with 64x64
    /// tiles and start (100,50) probes (164,50), or (36,50) for camp 2. Units with 0 Hp and
    /// duplicates are skipped, and so are full-Hp units when treat is set.
    /// </summary>
    public List<Transform> getTarget(List<Vector2> damageAreas, Vector2 StartPos, int layer, int camp, bool treat = false, int TargetCount = 1)
    {
        objs.Clear();
        
        Vector2 panel = Vector2.zero;
        if (damageAreas[0].x == 10000)
        {
            panel = new Vector2(MapManager.Instance.PerHorizontal, MapManager.Instance.PerVertical);
            Collider2D[] cols = Physics2D.OverlapBoxAll(MapManager.Instance.mapPanle.position, panel, 0, layer);
            foreach (var col in cols)
            {
                if (col != null)
                {
                    var target = col.GetComponent<PlayerBase>();
                    if (treat && target.Hp == target.maxHp)
                        continue;
                    Transform tran = col.transform;
                    if (!objs.Contains(tran) && target.Hp!=0)
                    {
                        objs.Add(tran);
                    }
                }
            }
            return objs;
        }

        panel = new Vector2(MapManager.Instance.TileW, MapManager.Instance.TileH);
        for (int i = 0; i < damageAreas.Count; i++)
        {
            Vector2 pos = Vector2.zero;

            if (camp == 2)
            {
                pos = new Vector2(-damageAreas[i].x, damageAreas[i].y);
            }
            else
            {
                pos = new Vector2(damageAreas[i].x, damageAreas[i].y);
            }

            var position = StartPos + (pos*panel);
            var cols = Physics2D.OverlapBoxAll(position, panel, 0, layer);
            foreach (var col in cols)
            {
                
                if (treat)
                {
                    var target = col.GetComponent<PlayerBase>();
                    if (target.Hp == target.maxHp)
                    {
                        continue;
                    }
                }
                
                Transform tran = col.transform;
                if (!objs.Contains(tran) && tran.GetComponent<PlayerBase>().Hp != 0)
                {
                    objs.Add(tran);
                }
            }
        }
        
        return objs;

    }
    
}
