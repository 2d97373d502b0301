/*
 * Switches a unit to another camp when the configured camp id differs from its current one. It
 * reassigns the physics layers of the unit and of its AttackArea child, records the new camp,
 * calls the unit's ChangeCamp, and removes the unit from the battle's target registry.
 */
using UnityEngine;
using Framework;
using LuaFramework;
public class ChangeCamp : EffectInterface {
    public PlayerBase player;
    public int Id;

    public ChangeCamp(PlayerBase player, string Id)
    {
        this.player = player;
        // Id must be numeric; int.Parse throws on empty or non-numeric text.
        this.Id = int.Parse(Id);
    }
    public void Start()
    {

        // The effect only acts when the camp actually changes, so starting it again with the same
        // id does nothing.
        if (player.towerInfo.Camp != Id)
        {
            if (Id == 1)
            {
                player.gameObject.layer = 8;
                player.transform.Find("AttackArea").gameObject.layer = 12;
            }
            else
            {
                player.gameObject.layer = 10;
                player.transform.Find("AttackArea").gameObject.layer = 11;
            }
            player.towerInfo.Camp = Id;
            player.ChangeCamp();
            BattleControl.Instance.RemoveTarget(player.transform.GetInstanceID());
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
