/// <summary>
/// How a buff already on a unit takes the same buff again: 0 adds the times, 1 stacks the count,
/// 2 replaces the times.
/// </summary>
public enum BuffRule
{
    ByTimes,
    ByCount,
    Instead
}

public enum BuffType
{
    None,
    Buff,
    DeBuff,
    Other,
    Num4
}

/// <summary>
/// EffectInfo.bufferId: the effect class BattleControl.GetSkillEffectInfo builds.
/// </summary>
public enum BuffResultClass
{
    AddBuff = 1,
    CastSkill,
    ChangeAttributeValue,
    ChangeAttribute,
    Controlled,
    CreateNpc,
    SuckBlood,
    ChangeShape,
    ChangeCamp,
    CutCalcNum,
    RemoveBuff,
    MovePos,
    PlayEffect,
    Toxicosis,
    Destroy,
    FireBullet,
    Probability,
    PlayAction,
    CutdownCD,
    CutdownBuildExpend,
    ChangeHp,
    ShakeScene,
    Talk,
    ReverseBullet,
    HaveBuff,
    HpCompare,
    TagetNumChangeHp,
    ImproveEffectBySkillId,
    ImproveEffectByEnergy,
    CutdownSkillCost
}
