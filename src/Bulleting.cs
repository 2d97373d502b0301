/*
 * Fires one bullet from the owning unit, or from the shooting object when there is no unit. The
 * bullet data is fetched once from Lua by id in the constructor. Start asks objFactory for a
 * bullet object, makes sure it has a Shooting component, and initializes it with the source's
 * tower info, start position, owner, target and a hit callback.
 */
using Assets.Script.Common;
using LuaFramework;
using UnityEngine;

public class Bulleting : EffectInterface
{

    //子弹
    private PlayerBase player;
    private Shooting shooting;
    private BulletInfo bulletInfo;
    int damage;
    System.Action<PlayerBase> action;

    public Bulleting(PlayerBase player, Shooting shooting, string param1, int damage)
    {
        this.player = player;
        this.shooting = shooting;
        Debug.Log("______:" + (shooting == null));
        bulletInfo = (BulletInfo)Util.CallFunctionObj("BattleControl.GetBulletInfo", int.Parse(param1))[0];
        this.damage = damage;
    }
    public void Start()
    {
        Vector2 startPos = Vector2.zero;
        if (player != null)
        {
            startPos = player.transform.position;
        }
        else
        {
            startPos = shooting.transform.position;
        }

        Debug.Log("_____________________");
        BattleControl.Instance.objFactory.CreateShootFactory(bulletInfo, (bulletObj) =>
        {
            Shooting shooting = bulletObj.GetComponent<Shooting>();
            if (shooting == null)
                shooting = bulletObj.AddComponent<Shooting>();
            int direction = 0;
            // Positive damage gives direction 1 and a BeAttack event on the hit unit. Zero or
            // negative damage gives -1 and a BeTreated event.
            if (damage > 0)
            {
                direction = 1;
                action = (_obj) =>
                 {
                     _obj.activeEvent(ActiveEventType.BeAttack);
                 };
            }
            else
            {
                direction = -1;
                action = (_obj) =>
                 {
                     _obj.activeEvent(ActiveEventType.BeTreated);
                 };
            }
            // With a player, the target is the first entry of player.mAttacker; otherwise the
            // shooting object's target is reused. Here the local shooting is the new bullet, while
            // this.shooting is the source.
            shooting.Initialize(player == null ? this.shooting.Tinfo : this.player.towerInfo, bulletInfo, startPos, player == null ? this.shooting.playerBase : this.player, player == null ? this.shooting.target : player.mAttacker[0].transform, bulletInfo.PreProperty, direction, action);
          
        });
    }

    public void Update()
    {

    }

    public void Destory()
    {
    }
}
