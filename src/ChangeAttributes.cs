/*
 * Changes one numeric attribute of a unit's tower info, or a bullet's values, and records the
 * change so Destory can subtract it. param1 selects the attribute. AttributesChange turns the
 * current value into the delta: a nonzero param2 replaces the value, then a nonzero param3 scales
 * it.
 */
using LuaFramework;
using UnityEngine;

public class ChangeAttributes : EffectInterface
{
    //	修改属性类型,(1ios 2android,3重量, 4.爆炸范围，5弹药名称名称, 6外壳颜色, 7炮台最大血量, 8碰撞伤害)9.暴击\百分比\10.防御\11.射速\12.伤害\13.冷却时间\14攻速\15射程\16命中率\ 17.移速 百分比\18.自爆相关\19技能相关\20射击标识 21.子弹顽强 22.笛子普通子弹修正 , 字母:101 建造技能BUFF
    public int param1;

    //(填0默认为百分比),设置attr为固定值，
    public float param2;

    //值或者百分比值，(如果param2不为0则直接赋予值)
    public float param3;
    public PlayerBase player;
    public Shooting shooting;
    private float value;

    public ChangeAttributes(PlayerBase player, Shooting shooting, string param1, string param2, string param3)
    {
        this.player = player;
        this.param1 = int.Parse(param1);
        if (!string.IsNullOrEmpty(param2))
        {
            this.param2 = float.Parse(param2, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(param3))
        {
            this.param3 = float.Parse(param3, System.Globalization.CultureInfo.InvariantCulture);
        }
        this.shooting = shooting;
    }

    public void Start()
    {
        value = 0;
        // A negative param1 redirects the effect to the object named Hinge. The sign is then
        // flipped, so this lookup happens only on the first Start.
        if (param1 < 0)
        {
            player = GameObject.Find("Hinge").GetComponent<PlayerBase>();
            param1 = -param1;
        }
        if (player != null && player.towerInfo.CopyDicAttribute.ContainsKey(param1))
        {
            // Example: a current value of 20 with param2 0 and param3 0.1 gives a delta of 2. The
            // delta is read from CopyDicAttribute but applied to DicAttribute.
            value = AttributesChange(player.towerInfo.CopyDicAttribute[param1]);
            //建造出力 改变出力设置
            if (param1 == 101)
            {
                Util.CallFunction("BattleView.SetCurrentPower", value);
            }
            if (param1 == 17)
            {
                // Attribute 17 is clamped to the range 0..1, and value keeps the delta actually
                // applied. For example, 0.9 plus 0.3 clamps to 1, so value becomes 0.1 and Destory
                // later removes only 0.1.
                float current = value + player.towerInfo.DicAttribute[param1];
                if (current < 0)
                {
                    current = 0;
                }
                else if(current > 1)
                {
                    current = 1;
                }
                value = current - player.towerInfo.DicAttribute[param1];
                player.towerInfo.DicAttribute[param1] = current;
            }
            else
            {
                player.towerInfo.DicAttribute[param1] += value;
            }

            if (param1 == 8)
            {
                player.Hp += (int)value;
            }
            else if (param1 == 7)
            {
                player.maxHp += (int)value;
            }
        }
        if (shooting == null && player != null)
        {
            // Without a shooting object, the unit's RebulletInfo is used for the bullet attributes
            // 21 and 22.
            shooting = player.RebulletInfo;
        }

        if (shooting != null)
        {
            if (param1 == 21)
            {
                shooting.Binfo.Value += (int)AttributesChange(shooting.Binfo.Value);
            }

            else if (param1 == 22)
            {
                shooting.Binfo.Precent += AttributesChange(shooting.Binfo.Precent);
            }

        }
        switch (param1)
        {
            case 1:
                break;
            case 2://血量
                if (player == null)
                    break;
                // Attribute 2 is scaled by 100 into Hp, and maxHp is rebuilt from the updated
                // attribute.
                player.towerInfo.Hp += System.Convert.ToInt32(value * 100);
                player.maxHp = System.Convert.ToInt32(player.towerInfo.DicAttribute[param1] * 100);
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            default:
                break;
        }


    }

    float AttributesChange(float a)
    {
        if (param2 != 0)
        {
            a = param2;
        }
        if (param3 != 0)
        {
            a = param3 * a;
        }
        return a;
    }

    public void Update()
    {
    }

    public void Destory(PlayerBase _player)
    {
        // Removes the delta recorded by the latest Start from the given unit.
        _player.towerInfo.DicAttribute[param1] -= value;
    }

    public void Destory()
    {
        if (player != null)
        {
            player.towerInfo.DicAttribute[param1] -= value;
        }
    }

    public void Start(BuffRule buffRule)
    {
    }
}
