/*
 * Data record for one projectile type: its visuals, flight speed and height, targeting, damage
 * numbers, hit-area offsets and the result ids it triggers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BulletInfo
{
    //弹道的ID
    public int ID;

    public string Name;
    //弹道表现图片资源类型
    public string Figure;
    //播放特效名称
    public string Effect;

    //碰撞特效
    public string HitEffect;
    //碰撞特效名称
    public string HitEffectName;
    //碰撞音效
    public string HitAudio;

    //投射坐标偏移
    public Vector2 LaunchCoord;

    //弹道的飞行速度
    public float VSL;
    //飞行的最大高度
    public float Height;

    //弹道攻击的目标列表
    public int Target;

    //结算结果问题释类型
    public int ResultClass;

    //数值
    public int Value;

    //百分比
    public float Precent;

    //计算依据的属性
    public int PreProperty;

    //伤害范围
    public List<Vector2> Range = new List<Vector2>();
    //穿透数量
    public int Penetrate;

    //触发条件
    public int Condition;

    //弹道触发的结算结果
    public List<int> TriggerResult = new List<int>();
    //其他的触发条件
    public int SupplementCond;
    //能够飞行距离
    public float HowFar;
    //是否追踪
    public int Trace;

    public BulletInfo()
    {
        
    }

    /// <summary>
    /// Copies only value, speed, percent, id, range, conditions, trigger results and hit effects;
    /// every other field keeps its default. Range and TriggerResult are list references, so the
    /// copy shares them with the source.
    /// </summary>
    public BulletInfo(BulletInfo bulletInfo)
    {
        Value = bulletInfo.Value;
        VSL = bulletInfo.VSL;
        Precent = bulletInfo.Precent;
        ID = bulletInfo.ID;
        Range = bulletInfo.Range;
        Condition = bulletInfo.Condition;
        TriggerResult = bulletInfo.TriggerResult;
        SupplementCond = bulletInfo.SupplementCond;
        HitEffectName = bulletInfo.HitEffectName;
        HitEffect = bulletInfo.HitEffect;
    }
    
}
