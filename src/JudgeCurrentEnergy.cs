/*
 * Reads the current energy from Lua (BattleView.HingeEnergy) and adds energy divided by prama1 to
 * the owner's skill damage bonus. It also starts a list of child effects when the energy meets a
 * threshold. The children are built in the constructor from a comma-separated id list.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;
using Util = LuaFramework.Util;

public class JudgeCurrentEnergy : EffectInterface
{
    private int prama1;
    private int prama2;
    private List<EffectInterface> effectInterfaces;
    private PlayerBase player;
    private Shooting shooting;
    public JudgeCurrentEnergy(PlayerBase player, string parma1, string parma2, string Id)
    {
        effectInterfaces = new List<EffectInterface>();

        this.player = player;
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
        // Only the first value returned by the Lua call is used, converted to an int.
        int energy = System.Convert.ToInt32(Util.CallFunctionObj("BattleView.HingeEnergy")[0]);
        // prama1 0 gives no bonus instead of dividing by zero; otherwise the division is integer,
        // so energy 47 with prama1 10 adds 4.
        int damage = prama1 == 0 ? 0 : energy / prama1;
        player.skillDamageChange += damage;
        Debug.LogError(player.skillDamageChange + "----------------------判断当前能量");
        // A positive prama2 is a minimum energy and a negative one a maximum: -20 passes at 20 or
        // less, while 0 never starts the children.
        if ((prama2 > 0 && energy >= prama2) || (prama2 < 0 && energy <= -prama2))
        {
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
