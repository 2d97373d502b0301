/// <summary>
/// 0 (no type, compared as a literal by SkillInfo.AddTarget) is a unit the other camp's normal
/// skills pass by; Taunt draws walking monsters, NormalTaunt draws them once they have no path.
/// </summary>
public enum BuildingType
{
    NonTaunt = 1,
    Taunt = 2,
    NormalTaunt = 3
}

/// <summary>
/// A map cell. Obstacle and All block a path; Building blocks placing only.
/// </summary>
public enum GridType
{
    Normal,
    Building,
    Obstacle,
    Start,
    End,
    All
}

/// <summary>
/// Physics layers: 8 buildings, 9 bullets, 10 monsters, 12 building attack areas, 13 the hub.
/// </summary>
public enum LayerType
{
    AttackArea = 8,
    Bullet = 9,
    Monster = 10,
    MonsterArea = 12,
    MonsterLayer = 13
}

namespace BluePrint
{
    public enum CampType
    {
        camp_Serious = 1,
        camp_Monster = 2
    }
}
