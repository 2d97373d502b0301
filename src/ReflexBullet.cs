/*
 * Turns a PlayerBase's bullet reflection on for the lifetime of the effect and, on Start, re-aims
 * its RebulletInfo at a chosen target. The mode string picks the target: attacker[0], the nearest
 * enemy in the skill's effect areas, or a random enemy found with a much wider area. Each mode
 * installs the same hit callback, which records playerBase as an attacker of the target and raises
 * BeAttack on the hit object. Destory clears the Rebullet flag that the constructor set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Framework;
using Object = UnityEngine.Object;

public class ReflexBullet : EffectInterface
{
    private PlayerBase playerBase;
    private string param1;
    public ReflexBullet(PlayerBase playerBase, string param1)
    {
        this.playerBase = playerBase;
        // Set here rather than in Start, so the flag holds from creation until Destory clears it.
        this.playerBase.Rebullet = true;
        this.param1 = param1;
    }

    public void Start()
    {
        if (playerBase.RebulletInfo != null)
        {
            if (param1 == "1")
            {
                PlayerBase mplayer = playerBase.attacker[0];
                playerBase.RebulletInfo.ReInitialize(playerBase.towerInfo, playerBase, mplayer.transform, (_obj) =>
                {
                    // The target records playerBase as an attacker under its own instance id when
                    // the reflected bullet lands.
                    mplayer.addAttack(mplayer.transform.GetInstanceID(), playerBase);
                    _obj.activeEvent(ActiveEventType.BeAttack);
                });
            }
            else if (param1 == "2")
            {
                // Camp 1 maps to 1024 and camp 2 to 8448 for getTarget; any other camp leaves 0.
                int camp = 0;
                if (playerBase.towerInfo.Camp == 1)
                {
                    camp = 1024;
                }
                else if (playerBase.towerInfo.Camp == 2)
                {
                    camp = 8448;
                }
                List<Transform> targetTemp = MonoSingleton<DamageArea>.Instance.getTarget(playerBase.towerInfo.skillInfo[0].EffAreas, playerBase.transform.position, camp, playerBase.towerInfo.Camp, false, 1);
                // Starting at 100 means a candidate counts only if it is closer than 100 units; if
                // none is, target stays null and nothing is re-aimed.
                float distance = 100;
                Transform target = null;
                foreach (var t in targetTemp)
                {
                    float tempdi = Vector2.Distance(playerBase.transform.position, t.position);
                    if (tempdi < distance)
                    {
                        distance = tempdi;
                        target = t;
                    }
                }
                if (target != null)
                {
                    PlayerBase mplayer = target.GetComponent<PlayerBase>();
                    playerBase.RebulletInfo.ReInitialize(playerBase.towerInfo, playerBase, target, (_obj) =>
                    {
                        mplayer.addAttack(mplayer.transform.GetInstanceID(), playerBase);
                        _obj.activeEvent(ActiveEventType.BeAttack);
                    });

                }
            }
            else
            {
                int camp = 0;
                if (playerBase.towerInfo.Camp == 1)
                {
                    camp = 1024;
                }
                else if (playerBase.towerInfo.Camp == 2)
                {
                    camp = 8448;
                }
                List<Vector2> EffAreas = new List<Vector2>();
                // Replaces the skill's EffAreas with a single entry whose first component is
                // 10000.
                EffAreas.Add(new Vector2(10000, 0));
                List<Transform> targetTemp = MonoSingleton<DamageArea>.Instance.getTarget(EffAreas, playerBase.transform.position, camp, playerBase.towerInfo.Camp, false, 1);
                if (targetTemp.Count > 0)
                {
                    // Picks uniformly among the targets found; with three candidates each has a
                    // one-in-three chance.
                    int ranint = UnityEngine.Random.Range(0, targetTemp.Count);
                    PlayerBase mplayer = targetTemp[ranint].GetComponent<PlayerBase>();
                    playerBase.RebulletInfo.ReInitialize(playerBase.towerInfo, playerBase, mplayer.transform, (_obj) =>
                    {
                        mplayer.addAttack(mplayer.transform.GetInstanceID(), playerBase);
                        _obj.activeEvent(ActiveEventType.BeAttack);
                    });

                }
            }
        }
    }

    public void Update()
    {

    }
    public void Destory()
    {
        playerBase.Rebullet = false;
    }
}
