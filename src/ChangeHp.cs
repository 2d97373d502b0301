/*
 * Changes the hit points of the owner, of every entry in its attacker dictionary, or of every
 * entry in its mAttacker list, chosen by the first parameter. The amount comes from the first
 * nonzero of three settings: a flat value, a percentage of max HP, or a multiple of the first
 * damage value. The amount is added to Hp, so negative settings subtract.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeHp : EffectInterface {
    private PlayerBase player;

    private string param1;
    private int param2;
    private float param3;
    private float param4;

    public ChangeHp(PlayerBase playerBase, string param1, string param2, string param3, string param4)
    {
        player = playerBase;
        // param1 stays a string and is matched against "1", "2" or "3"; any other value makes
        // Start do nothing.
        this.param1 = param1;

        if (!string.IsNullOrEmpty(param2))
        {
            this.param2 = int.Parse(param2);
        }

        if (!string.IsNullOrEmpty(param3))
        {
            this.param3 = float.Parse(param3, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(param4))
        {
            this.param4 = float.Parse(param4, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public void Start()
    {
        Debug.Log(player == null);
        switch (param1)
        {
            case "1":
                DoChangeHp(player);
                break;
            case "2":
                Debug.Log(player.name);
                // The keys are copied before the loop, so the loop walks a snapshot taken before
                // any HP change.
                List<int> temp = new List<int>(player.attacker.Keys);
                for (int i = 0; i < temp.Count; i++)
                {
                    DoChangeHp(player.attacker[temp[i]]);
                }
                break;
            case "3":
                for (int i = 0; i < player.mAttacker.Count; i++)
                {
                    DoChangeHp(player.mAttacker[i]);
                }
                break;
        }
    }

    void DoChangeHp(PlayerBase player)
    {
        // Only one source applies per call: a nonzero flat param2 wins over param3, which wins
        // over param4.
        if (param2 != 0)
        {
            player.Hp += param2;
        }
        else if (param3 != 0f)
        {

            // This is a percent of max HP, truncated toward zero: param3 12.5 with maxHp 200 adds
            // 25.
            player.Hp += (int)(param3 * player.maxHp / 100);
        }
        else if (param4 != 0)
        {
            // The product is scaled by 100: param4 0.5 with damages[0] 30 adds 1500.
            player.Hp += (int)(param4 * player.damages[0] * 100);
        }
    }

    public void Update()
    {

    }
    public void Destory()
    {

    }

    public void Start(BuffRule buffRule)
    {
        
    }
}
