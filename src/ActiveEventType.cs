/// <summary>
/// What wakes a unit's buffers (SkillBuffer.ActiveType holds the number).
/// </summary>
public enum ActiveEventType
{
    Attack = 1,
    BeAttack = 2,
    BeTreated = 3,
    Death = 4,
    Kill = 5,
    Skill = 6,
    Actor = 7,
    BulletCollision = 8,
    HpPre = 9,
    BulletHit = 10,
    Build = 11,
    PreTime = 12,
    Halo = 13,
    MoveOneLattice = 14
}

/// <summary>
/// A bullet's event (BulletInfo.Condition holds the number).
/// </summary>
public enum ShootEventType
{
    Collision = 1,
    MoveOneLattice = 2,
    Disappear = 3,
    Destory = 4
}
