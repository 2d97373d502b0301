/*
 * Wraps a group of skill effects behind a percentage roll. The constructor turns a comma-separated
 * id list into effect objects through BattleControl, and Start fires all of them when the roll
 * succeeds. When a random id is requested, each build keeps only one id, and the list is rebuilt
 * after each successful firing so the next trigger may pick a different effect. Destory forwards
 * to every built effect.
 */
using Framework;
using LuaFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class RandomSkill : EffectInterface
{

    private PlayerBase player;
    private Shooting shooting;
    private List<EffectInterface> effectInterfaces;
    private int random;
    private int damage;
    string Id;
    bool param2;
    public RandomSkill(PlayerBase player, Shooting shooting, string random, string Id, int damage,string randomid)
    {
        this.Id = Id;
        this.player = player;
        this.shooting = shooting;
        // Chance in percent. Start fires when a roll in 0..99 is below it, so 30 succeeds on 30 of
        // the 100 values.
        this.random = int.Parse(random);
        this.damage = damage;
        if (!string.IsNullOrEmpty(randomid))
        {
            this.param2 = true;
        }
        InitInfo();
    }
    private void InitInfo()
    {
        if (effectInterfaces != null)
        {
            effectInterfaces.Clear();
        }
        if (!string.IsNullOrEmpty(Id))
        {
            List<int> effectIds = new List<int>();
            string[] strs = Id.Split(',');
            if (this.param2)
            {
                // Int Range excludes the max, so every index in strs can be chosen; with "4,7,9"
                // each id has a one-in-three chance.
                int randomindex = UnityEngine.Random.Range(0, strs.Length);
                effectIds.Add(int.Parse(strs[randomindex]));
            }
            else
            {
                foreach (string t in strs)
                {
                    effectIds.Add(int.Parse(t));
                }
            }
            effectInterfaces = Singleton<BattleControl>.Instance.GetSkillEffectInfo(effectIds, player, shooting,damage);
        }
    }

    public void Start()
    {
        int a = UnityEngine.Random.Range(0, 100);
        if (a < random)
        {
            foreach (var item in effectInterfaces)
            {
                item.Start();
            }
            if (this.param2)
            {
                // Rebuilds only after a successful fire, re-picking the single effect for the next
                // trigger.
                InitInfo();
            }
        }
    }

    public void Update()
    {

    }
    public void Destory()
    {
        if (effectInterfaces != null)
        {
            foreach (var item in effectInterfaces)
            {
                item.Destory();
            }
        }
    }
}
