/*
 * Runs a list of child effects when a unit's HP is above, or at or below, a percentage of its max
 * HP. The constructor parses the target selector, the two thresholds and a comma-separated effect
 * id list, and builds the children through BattleControl.GetSkillEffectInfo. Start picks the
 * owner, each attacker in the dictionary or each mAttacker, and DoEvent tests each unit and starts
 * every child for each unit that passes.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

public class HpEvent : EffectInterface
{
    public int param1;
    /// <summary>
    /// -1 marks a threshold as unset; when param2 is set, it takes precedence over param3.
    /// </summary>
    public int param2 = -1;
    public int param3 = -1;
    public int param4;
    public PlayerBase player;
    private List<EffectInterface> effectInterfaces = new List<EffectInterface>();
    public HpEvent(PlayerBase playerBase, string param1, string param2, string param3, string Id)
    {
        player = playerBase;
        // param1 is required, and int.Parse throws on null or empty text.
        this.param1 = int.Parse(param1);
        if (!string.IsNullOrEmpty(param2))
        {
            this.param2 = int.Parse(param2);
        }
        if (!string.IsNullOrEmpty(param3))
        {
            this.param3 = int.Parse(param3);
        }
        if (!string.IsNullOrEmpty(Id))
        {
            List<int> ids = new List<int>();
            string[] strs = Id.Split(',');
            foreach (var item in strs)
            {
                ids.Add(int.Parse(item));
            }
            effectInterfaces = BattleControl.Instance.GetSkillEffectInfo(ids, player, null, 0);
        }
    }
    public void Start()
    {
        Debug.Log("param1HpEvent:" + param1);
        // Selectors other than 1, 2 or 3, or a null owner, make Start do nothing.
        switch (param1)
        {
            case 1:
                if (player != null)
                {
                    DoEvent(player);
                }
                break;
            case 2:
                if (player != null)
                {
                    foreach (var item in player.attacker)
                    {
                        DoEvent(item.Value);
                    }
                }
                break;
            case 3:
                if (player != null)
                {
                    foreach (var item in player.mAttacker)
                    {
                        DoEvent(item);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The children were built around the owner, not around playerBase, so the tested unit only
    /// decides whether they run. They start once for each passing unit.
    /// </summary>
    public void DoEvent(PlayerBase playerBase)
    {
        Debug.Log("param2" + param2);
        Debug.Log("param3" + param3);
        Debug.Log(playerBase.Hp);
        Debug.Log(playerBase.maxHp);
        if (param2 != -1)
        {
            Debug.Log("param2" + param2 * playerBase.maxHp / 100);
            // This uses integer math and a strict test: param2 50 with maxHp 150 gives a threshold
            // of 75, and the children run only when Hp is above 75.
            if (playerBase.Hp > param2 * playerBase.maxHp / 100)
            {
                foreach (var item in effectInterfaces)
                {
                    Debug.Log(item.GetType());
                    item.Start();
                }
            }
        }
        else
        {
            Debug.Log("param3" + param3 * playerBase.maxHp / 100);
            // With param2 unset, param3 is an inclusive upper bound: param3 30 with maxHp 200
            // fires at Hp 60 or less.
            if (playerBase.Hp <= param3 * playerBase.maxHp / 100)
            {
                foreach (var item in effectInterfaces)
                {
                    Debug.Log(item.GetType());
                    item.Start();
                }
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
