/*
 * Forces death on a target group after a chance roll. param1 selects the owner itself, each
 * attacker of a PlayerBase owner, or each entry in the mAttacker list of the player or shooting.
 * When a Shooting owner is the target, its game object goes back to the object factory instead.
 * The other targets get lastCauseHarm set to the owner before ForceDeath.
 */
using Framework;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class playDestory : EffectInterface
{
    private PlayerBase player;
    private Shooting shooting;
    string param1;
    int param2;
    /// <summary>
    /// Stays true unless a non-empty third parameter is given; it is passed as the first ForceDeath
    /// argument.
    /// </summary>
    bool param3=true;
    public playDestory(PlayerBase player, Shooting shooting, string param1, string param2, string param3)
    {
        this.player = player;
        this.shooting = shooting;
        this.param1 = param1;
        this.param2 = Int32.Parse(param2);
        if (!string.IsNullOrEmpty(param3))
        {
            this.param3 = false;
        }
    }

    public void Start()
    {
        // Int Range excludes 100, so the roll is 1..99; with a param2 of 50 the effect continues
        // on 50 of the 99 values.
        int a = UnityEngine.Random.Range(1, 100);
        if (a > param2)
        {
            return;
        }
        switch (param1)
        {
            case "1":
                //目标本人
                if (player != null)
                {
                    player.ForceDeath(param3, true);
                }
                else
                {
                    Singleton<BattleControl>.Instance.objFactory.Release(shooting.transform.name, shooting.transform.gameObject);
                }
                break;
            case "2":
                //目标为攻击者
                if (player != null)
                {
                    foreach (var d in player.attacker)
                    {
                        // Records the owner as lastCauseHarm before each forced death.
                        d.Value.lastCauseHarm = player;
                        d.Value.ForceDeath(param3, false);
                    }
                }
                break;
            case "3":
                //目标为被攻击者
                if (player != null)
                {
                    Debug.Log(player.mAttacker.Count);
                    foreach (var d in player.mAttacker)
                    {
                        Debug.Log("name" +d.name);
                        d.lastCauseHarm = player;
                        d.ForceDeath(param3, false);
                    }
                }
                else
                {
                    foreach (var d in shooting.mAttacker)
                    {
                        d.lastCauseHarm = shooting.playerBase;
                        d.ForceDeath(param3, false);
                    }
                }
                break;
        }
    }

    public void Update()
    {
    }

    public void Destory()
    {
    }
}
