/*
 * Adds a flat amount to the owner's skill damage bonus and starts a list of child effects. This
 * happens only when the owner's current skill id matches the configured one or the configured id
 * is -1. The child effects are built once in the constructor from a comma-separated id list.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;
using Framework;
public class ChangeDamageById : EffectInterface
{
    private int prama1;
    private int prama2;
    private List<EffectInterface> effectInterfaces;
    private PlayerBase player;
    private Shooting shooting;
    public ChangeDamageById(PlayerBase player, string parma1, string parma2, string Id)
    {
        effectInterfaces = new List<EffectInterface>();
        this.player = player;
        this.shooting = shooting;
        // Empty parameters leave these fields at 0, so an empty skill id matches only skill 0 and
        // adds nothing.
        if (!string.IsNullOrEmpty(parma1))
        {
            prama1 = int.Parse(parma1);
        }
        if (!string.IsNullOrEmpty(parma2))
        {
            prama2 = int.Parse(parma2);
        }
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
        if (player.skillId ==prama1|| prama1 == -1)
        {
            int damage = prama2;
            // The bonus accumulates with +=, so several of these effects on the same skill stack.
            player.skillDamageChange += damage;
            foreach (var item in effectInterfaces)
            {
                Debug.Log(item.GetType());
                item.Start();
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
