/*
 * Sets the owner's skill damage bonus from how many targets its skill hit and, when configured,
 * runs a chain of child effects once per counted target. The constructor parses the numbers and
 * builds the child effects through BattleControl.GetSkillEffectInfo from a comma-separated id
 * list. Start reads skillTargetCount when it runs, so it must be called after that count is set.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;
using Framework;

public class ChangeDamage : EffectInterface
{
    private int prama1;
    /// <summary>
    /// -1 means no repeat count was given; Start then only sets the damage and skips the child
    /// effects.
    /// </summary>
    private int prama2 = -1;
    private int parma3;
    private int parma5;
    private string parma4;
    private List<EffectInterface> effectInterfaces = new List<EffectInterface>();
    private PlayerBase player;
    private Shooting shooting;
    public ChangeDamage(PlayerBase player, string parma1, string parma2,string parma3, string Id)
    {
        this.player = player;
        if (!string.IsNullOrEmpty(parma1))
        {
            prama1 = int.Parse(parma1);
        }
        if (!string.IsNullOrEmpty(parma2))
        {
            prama2 = int.Parse(parma2);
        }
        else
        {
            // With no second parameter, the third parameter and the id list are never read, which
            // leaves effectInterfaces empty.
            return;
        }
        this.parma3 = int.Parse(parma3);
        if (!string.IsNullOrEmpty(Id))
        {
            List<int> ids = new List<int>();
            string[] strs = Id.Split(',');
            foreach (var item in strs)
            {
                ids.Add(int.Parse(item));
            }
            effectInterfaces = BattleControl.Instance.GetSkillEffectInfo(ids, player, shooting, 0);
            Debug.Log(effectInterfaces.Count);
        }
    }


    public void Start()
    {
        // Each target beyond the first adds prama1, and the total is assigned rather than added:
        // prama1 10 with 4 targets gives 30.
        int damage = prama1 * (player.skillTargetCount - 1);
        Debug.Log(prama1 + "__" + player.skillTargetCount);
        player.skillDamageChange = damage;
        Debug.Log(player.skillDamageChange);
        int time = 0;
        Debug.Log(prama2);
        // A prama2 of 0 repeats once per target, and a positive value caps the repeats: 2 with 5
        // targets gives 2.
        if (prama2 == -1)
        {
            return;
        }
        else if (prama2 == 0)
        {
            time = player.skillTargetCount;
        }
        else
        {
            time = Mathf.Min(prama2, player.skillTargetCount);
        }

        // A positive parma3 is a minimum target count and a negative one a maximum: -3 allows 3 or
        // fewer targets, while 0 never passes.
        if ((parma3 > 0 && player.skillTargetCount >= parma3) || (parma3 < 0 && player.skillTargetCount <= -parma3))
        {
            for (int i = 0; i < time; i++)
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
