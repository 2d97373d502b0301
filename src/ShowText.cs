/*
 * Shows floating text through the BattleView.ShowText script function on a target group picked by
 * param1: 1 for the owning player, 2 for each value in its attacker map, 3 for each entry in
 * mAttacker. Other values show nothing.
 */
using Framework;
using LuaFramework;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ShowText : EffectInterface
{
    private PlayerBase player;
    int param1;
    int param2;
    float param3;
    string param4;
    public ShowText(PlayerBase playerBase, string param1, string param2, string param3, string param4)
    {
        this.player = playerBase;
        this.param1 = Int32.Parse(param1);
        this.param2 = Int32.Parse(param2);
        // Invariant culture keeps "1.5" parsing as one and a half whatever the device locale.
        this.param3 = float.Parse(param3, System.Globalization.CultureInfo.InvariantCulture);
        this.param4 = param4;
    }

    public void Start()
    {
        switch (param1)
        {
            case 1:
                // Each call passes the target's transform with param2, param3 and the text param4,
                // and pads the remaining slots with null.
                Util.CallFunction("BattleView.ShowText", player.transform, param2, param3, param4, null, null, null, null, null, null);
                break;
            case 2:
                foreach (var item in player.attacker)
                {
                    Util.CallFunction("BattleView.ShowText", item.Value.transform, param2, param3, param4, null, null, null, null, null, null);
                }
                break;
            case 3:
                Debug.Log(player.mAttacker.Count);
                foreach (var mplayer in player.mAttacker)
                {
                    Util.CallFunction("BattleView.ShowText", mplayer.transform, param2, param3, param4, null, null, null, null, null, null);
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
