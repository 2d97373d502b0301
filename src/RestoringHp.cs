/*
 * Heals by a percentage of damage dealt. A Shooting owner heals its playerBase from the shot's
 * damage, and a PlayerBase owner heals itself once for each entry in its damages list.
 */
using Framework;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class RestoringHp : EffectInterface
{
    public PlayerBase player;
    public float RestoringPercent;
    public int damage;
    public Transform obj;
    public Shooting shooting;
    private float RestoringValue;
    public RestoringHp(PlayerBase player, Shooting shooting, string RestoringPercent, int damage)
    {
        this.player = player;
        // Parsed with invariant culture and then scaled, so "25" becomes 0.25.
        this.RestoringPercent = float.Parse(RestoringPercent, System.Globalization.CultureInfo.InvariantCulture) / 100;
        this.damage = damage;
        this.shooting = shooting;
    }

    public void Start()
    {
        RestoringValue = 0;
        if (shooting != null)
        {
            damage = shooting.damage;
            Debug.Log(damage + "__" + RestoringPercent);
            // The absolute value makes negative damage heal too: damage -80 at 0.25 restores 20.
            // The cast truncates, so 3 at 0.25 adds 0.
            RestoringValue = Mathf.Abs(damage) * RestoringPercent;
            shooting.playerBase.Hp = shooting.playerBase.Hp + (int)RestoringValue;
        }
        if (player != null)
        {
            if (player.shootDamage != 0)
            {
                damage = player.shootDamage;
                // Consumes shootDamage by resetting it, so the same value is not read twice.
                player.shootDamage = 0;
            }
            //波及目标生命回血
            foreach (var d in player.damages)
            {
                RestoringValue = Mathf.Abs(d) * RestoringPercent;
                player.Hp = player.Hp + (int)RestoringValue;
            }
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
