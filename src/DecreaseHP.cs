/*
 * Adds a percentage of a given attack value to the owner's HP each time Start runs. The amount is
 * fixed at construction.
 */
using UnityEngine;

public class DecreaseHP : EffectInterface
{
    public PlayerBase player;
    public float param1;
    public float damage;
    public DecreaseHP(PlayerBase player, string param1, int attack)
    {
        this.player = player;
        // param1 is a whole percent: "-50" with attack 80 gives a damage of -40, and the int cast
        // truncates toward zero.
        this.param1 = int.Parse(param1) / 100f;
        damage = attack * this.param1;
    }
    public void Start()
    {
        Debug.Log("_______:" + damage);
        player.Hp += (int)damage;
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
