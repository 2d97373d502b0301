/*
 * On a percentage roll, calls the BattleView.CutDownSkill script function with a float amount.
 */
using LuaFramework;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class SkillCutdown : EffectInterface
{
    private int prama1;
    private float prama2;
    public SkillCutdown( string prama1, string prama2)
    {
        this.prama1 = Int32.Parse(prama1);
        this.prama2 = float.Parse(prama2, System.Globalization.CultureInfo.InvariantCulture);
    }
    public void Start()
    {
        int a = UnityEngine.Random.Range(0, 100);
        // The roll is 0..99 and the test is strict, so a prama1 of 25 succeeds on exactly 25
        // values; 0 never fires and 100 always does.
        if (a < prama1)
        {
            Debug.Log("BattleView.CutDownSkill");
            Util.CallFunction("BattleView.CutDownSkill", prama2, null, null, null, null, null, null, null, null, null);
        }
    }

    public void Update()
    {
    }

    public void Destory()
    {
    }
}
