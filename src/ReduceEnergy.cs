/*
 * Rolls a percentage chance and, on success, asks the BattleView script to lower a skill's energy
 * cost, passing three numbers parsed at construction.
 */
using LuaFramework;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ReduceEnergy : EffectInterface
{

    private int prama1;
    private int prama2;
    private int prama3;
    private int prama4;
    public ReduceEnergy(string parma1, string parma2, string parma3,string parma4)
    {
        this.prama1 = Int32.Parse(parma1);
        this.prama2 = Int32.Parse(parma2);
        this.prama3 = Int32.Parse(parma3);
        this.prama4 = Int32.Parse(parma4);
    }
    public void Start()
    {
        int a = UnityEngine.Random.Range(0, 100);
        Debug.Log(a + "_________________" + prama1+"___" + "BattleView.ReduceEnergy-----------降低大喵技能能耗");
        // The test uses <=, so with a roll in 0..99 a prama1 of 30 passes on 31 values.
        if (a <= prama1)
        {
            Util.CallFunction("BattleView.ReduceEnergy", prama2, prama3, prama4, null, null, null, null, null, null, null);
        }
    }

    public void Update()
    {

    }

    public void Destory()
    {

    }
}
