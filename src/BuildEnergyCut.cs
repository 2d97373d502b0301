/*
 * Rolls a percentage chance on each Start and, on success, calls the Lua
 * BattleView.EnergySkillCost function with the second, third and fourth parameters. Random.Range
 * excludes its upper bound, so prama1 30 fires for rolls 0 to 29, about 30 percent of the time.
 */
using UnityEngine;
using Assets.Script.Common;
using LuaFramework;

/// <summary>
/// 能量消耗
/// </summary>
public class BuildEnergyCut : EffectInterface
{

    int prama1;
    float prama2;
    int parma3;
    string parma4;
    public BuildEnergyCut(string parma1, string parma2,string parma3, string parma4)
    {
        prama1 = int.Parse(parma1);
        prama2 = float.Parse(parma2, System.Globalization.CultureInfo.InvariantCulture);
        this.parma3 = int.Parse(parma3);
        this.parma4 = parma4;
    }
    public void Start()
    {
        int roll = Random.Range(0, 100);
        Debug.Log(roll + "_________________" + prama1 + "___BattleView.EnergySkillCost");
        if (roll < prama1)
        {
            Util.CallFunction("BattleView.EnergySkillCost", prama2,parma3, parma4);
        }
    }

    public void Update()
    {
    }

    public void Destory()
    {
    }

    
}
