/// <summary>
/// Five enums whose members are named constants, numbered from 0 in declaration order, for skill
/// data.
/// </summary>
public enum SkillType
{
    CoolDownSkill,
    NormalSkill,
    RangeSkill,
    ConditionSkill
}

public enum SkillObjType
{
    All,
    Teammate,
    Enemy,
    Self,
    Hinge
}

public enum SkillEffectType
{
    Treatment,
    Damage,
    Auxiliary
}

public enum SkillCondition
{
    Neareast,
    HpLeast,
    NeareastCount,
    Unlimited,
    RandomOne,
    OutSelf,
    ById
}

public enum SkillDamageType
{
    Hurt
}
