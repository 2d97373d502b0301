using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One unit's table data. Lua (BattleControl.GetNpcInfoKey) fills the fields in place by name.
/// DicAttribute is keyed by attribute id (1 action interval, 6 move speed, 7 hp, 10 crit ...).
/// </summary>
public class TowerInfo
{
    public int prefabID;
    public string towerNmae;
    public string TowerPrefabPath;
    public int Camp;
    public int originCamp;
    public int Hp;
    public int MaxHp;
    public int useEnergy;
    public int controlswitch;
    public BuildingType buildingType;
    public GridType gridType;
    public bool damageskill;
    public bool treatmentskill;
    public PlayerBase player;
    public List<Vector2> PosAreas = new List<Vector2>();
    public List<Vector2> AttackAreas = new List<Vector2>();
    public List<int> walkFrame = new List<int>();
    public List<SkillInfo> skillInfo = new List<SkillInfo>();
    public Dictionary<int, float> DicAttribute = new Dictionary<int, float>();
    public Dictionary<int, float> CopyDicAttribute = new Dictionary<int, float>();

    public float GetDicAttribute(int key)
    {
        float value;
        return DicAttribute.TryGetValue(key, out value) ? value : 0f;
    }
}
