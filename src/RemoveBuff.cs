/*
 * Removes every buff of one type from a target group chosen by type: 1 for the owning player, 2
 * for each value in its attacker map, 3 for each entry in its mAttacker list.
 */
using Framework;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class RemoveBuff : EffectInterface
{
    public int type;
    public int bufftype;
    public PlayerBase player;
    public Shooting shooting;

    public RemoveBuff(PlayerBase player, string type, string bufftype)
    {
        this.player = player;
        this.type = int.Parse(type);
        this.bufftype = int.Parse(bufftype);
    }
    public void Start()
    {
        // Any other type value matches no case and removes nothing.
        switch (type)
        {
            case 1:
                player.RemoveBuff(bufftype);
                break;
            case 2:
                foreach (var item in player.attacker)
                {
                    item.Value.RemoveBuff(bufftype);
                }
                break;
            case 3:
                foreach (var mplayer in player.mAttacker)
                {
                    mplayer.RemoveBuff(bufftype);
                }
                break;
        }
    }
    public void Start(BuffRule buffRule)
    {

    }
    public void Update()
    {

    }
    public void Destory()
    {

    }
}
