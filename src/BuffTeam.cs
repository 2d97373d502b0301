/*
 * Runs a set of follow-up effects on chosen units when those units carry buffs that match a team
 * value, a buff type, or both. param1 selects the units: 1 is the owner, 2 is the values of its
 * attacker dictionary, and 3 is its mAttacker collection. TeamEff scans every buff the unit holds.
 * param2 is the team to match and param3 the buff type, where -1 means no condition.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffTeam : EffectInterface
{

    public int param1;
    public int param2 = -1;
    public int param3 = -1;
    public int param4;
    public PlayerBase player;
    private List<EffectInterface> effectInterfaces = new List<EffectInterface>();

    public BuffTeam(PlayerBase playerBase, string param1, string param2, string param3, string Id)
    {
        Debug.Log("1111111111111111111111111111111");
        this.player = playerBase;
        this.param1 = int.Parse(param1);
        if (!string.IsNullOrEmpty(param2))
        {
            this.param2 = int.Parse(param2);
        }
        if (!string.IsNullOrEmpty(param3))
        {
            this.param3 = int.Parse(param3);
        }
        // Id is a comma-separated list of effect ids, and each part must parse as an integer.
        // Without Id the effect list stays empty and TeamEff starts nothing.
        if (!string.IsNullOrEmpty(Id))
        {
            List<int> ids = new List<int>();
            string[] strs = Id.Split(',');
            foreach (var item in strs)
            {
                ids.Add(int.Parse(item));
            }
            effectInterfaces = BattleControl.Instance.GetSkillEffectInfo(ids, player);
        }
    }

    public void Start()
    {
        Debug.Log("param1:" + param1);
        switch (param1)
        {
            case 1:
                {
                    if (player != null)
                    {
                        TeamEff(player);
                    }
                }

                break;
            case 2://对方
                if (player != null)
                {
                    foreach (var item in player.attacker)
                    {
                        TeamEff(item.Value);
                    }
                }
                break;
            case 3:
                {
                    if(player != null)
                    {
                        foreach (var item in player.mAttacker)
                        {
                            TeamEff(item);
                        }
                    }
                }

                break;
            default:
                break;
        }
    }

    public void TeamEff(PlayerBase playerBase)
    {
        bool conditionType2 = false;
        bool conditionType3 = false;
        Debug.Log("param3" + param3 + "__" + param2);
        foreach (var item in playerBase.buffers)
        {
            foreach (var item2 in item.Value)
            {
                Debug.Log("byfftype:"+item2.buffType + "__"+item2.team);
                // With only one condition set, the first matching buff starts all effects and the
                // method returns at once.
                if (param3 != -1 && (int)item2.buffType == param3)
                {
                    conditionType3 = true;
                    if (param2 == -1)
                    {
                        foreach (var item3 in effectInterfaces)
                        {
                            Debug.Log(item3.GetType());
                            item3.Start();
                        }
                        return;
                    }
                }
                if (param2 != -1 && item2.team == param2)
                {
                    conditionType2 = true;
                    if (param3 == -1)
                    {
                        foreach (var item3 in effectInterfaces)
                        {
                            Debug.Log(item3.GetType());
                            item3.Start();
                        }
                        return;
                    }
                }
            }
        }
        Debug.Log("containparam3" + conditionType2 + "__" + conditionType3);
        // With both conditions set, the two matches may come from different buffs, and the effects
        // start once after the scan. With neither set, nothing runs.
        if (param3 != -1 && param2 != -1 && conditionType2 && conditionType3)
        {
            Debug.Log("effectInterfaces" + effectInterfaces.Count);
            foreach (var item3 in effectInterfaces)
            {
                Debug.Log(item3.GetType());
                item3.Start();
            }
        }
    }

    public void Update()
    {
        
    }

    public void Destory()
    {
        
    }
}
