/*
 * Spawns a visual effect prefab named by param2 and places it relative to the owner. It builds a
 * throwaway SkillInfo holding only the prefab path and name, hands it to the object factory, and
 * positions the object in the creation callback. Placement therefore happens once, when the object
 * is created.
 */
using Framework;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class playEffect : EffectInterface
{
    public string param1;
    public string param2;
    public PlayerBase player;
    List<Vector2> pos;
    Shooting shooting;
    public playEffect(PlayerBase player, Shooting shooting, string param1, string param2)
    {
        this.player = player;
        this.shooting = shooting;
        pos = new List<Vector2>();
        this.param1 = param1;
        this.param2 = param2;
    }

    public void Start()
    {
        SkillInfo info = new SkillInfo();
        Debug.Log("param2" + param2 + "__" + param1);
        // param2 serves as both folder and file name, so "Boom" gives Res/Effect/Boom/Boom.prefab.
        info.EffectPrefabPath = "Res/Effect/" + param2 + "/" + param2 + ".prefab";
        Debug.Log("111");
        info.PrefabName = param2;
        Singleton<BattleControl>.Instance.objFactory.CreateEffectFactory(info, (obj) =>
        {
            // Adds ReleaseEffect only when it is missing, so an object that already carries it
            // does not get a second one.
            if (obj.GetComponent<ReleaseEffect>() == null)
            {
                obj.AddComponent<ReleaseEffect>();
            }
            if (param1 == "1")
            {
                if (player != null)
                {
                    // Mode 1 parents the effect to the owner at local origin, so it follows the
                    // owner.
                    obj.transform.parent = player.transform;
                    obj.transform.localPosition = new Vector2(0, 0);
                }
                else
                {
                    obj.transform.parent = shooting.transform;
                    obj.transform.localPosition = new Vector2(0, 0);
                }
            }
            else if (param1 == "3")
            {
                if (player != null)
                {
                    // Mode 3 places the effect at the first entry of mAttacker, or at the
                    // shooting's target when there is no player.
                    obj.transform.position = player.mAttacker[0].transform.position;
                }
                else
                {
                    obj.transform.position = shooting.target.transform.position;
                }


            }

            else
            {
                if (player != null)
                {
                    // Other modes copy the owner's world position into localPosition without
                    // reparenting.
                    obj.transform.localPosition = player.transform.position;
                }
                else
                {
                    obj.transform.localPosition = shooting.transform.position;
                }
            }
        });

    }

    public void Update()
    {
    }

    public void Destory()
    {
    }
}
