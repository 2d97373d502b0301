using System;

/// <summary>
/// A unit state. GetInstanceID is the id StateControl keys it by: 0 Attack, 1 Idle, 2 Death,
/// 3 Walk, 4 Appear, 5 Hit, 6 TriggerSkill, 7 HingeSkill.
/// </summary>
public interface IBase
{
    int GetInstanceID();
    void OnEnter(object param1);
    void OnExit(IBase nextState, object param1, object param2);
    void OnUpdate();
}

[AttributeUsage(AttributeTargets.Class)]
public class MainStateAttribute : Attribute
{
    public int id;

    public MainStateAttribute(int id)
    {
        this.id = id;
    }
}

/// <summary>
/// Monster.Update's state ids. Walk is where a monster goes once its walk reaches a target (or it
/// cannot walk): the attack state. Stop holds a unit not yet born in its birth state (Appear).
/// </summary>
public enum MainStateEnum
{
    Walk = 0,
    Idle = 1,
    Stop = 4
}

public enum Player_AI_State
{
    Skill = 6
}

public static class LevelCore
{
    /// <summary>
    /// None: a unit just put on the map starts from its birth state (Appear).
    /// </summary>
    public static class ENUM_AttanckState
    {
        public const int None = 4;
    }
}
