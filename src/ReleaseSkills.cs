/*
 * Looks up a skill definition by id through the scripted BattleControl.GetSkillInfoBykey call,
 * binds it to whichever owner was given, and releases it on Start. A PlayerBase owner takes
 * priority. Otherwise the Shooting supplies the tower data and the owning player, and it also
 * supplies its attack areas when the skill defines no effect areas.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using LuaFramework;
using Framework;

public class ReleaseSkills : EffectInterface
{
    private PlayerBase player;
    private Shooting shooting;
    private string Id;
    private SkillInfo skillInfo;
    public ReleaseSkills(PlayerBase player, Shooting shooting, string Id)
    {
        this.player = player;
        this.shooting = shooting;
        this.Id = Id;
        // Only the first returned object is used, and it is cast directly to SkillInfo.
        skillInfo =(SkillInfo) Util.CallFunctionObj("BattleControl.GetSkillInfoBykey", int.Parse(Id), null, null, null, null, null, null, null, null)[0];
        if (player != null)
        {
            skillInfo.towerInfo = player.towerInfo;
            skillInfo.player = this.player;
        }
        else
        {
            skillInfo.shooting = shooting;
            skillInfo.towerInfo = shooting.Tinfo;
            skillInfo.player = this.shooting.playerBase;
            if (skillInfo.EffAreas == null || skillInfo.EffAreas.Count <= 0)
            {
                skillInfo.EffAreas = shooting.Tinfo.AttackAreas;
            }

        }
    }

    public void Start()
    {
        // InitEffect runs before DoSkill on each Start, using the owner's current position and
        // camp.
        skillInfo.InitEffect();
        if (player != null)
        {
            skillInfo.DoSkill(player.transform.position, player.towerInfo.Camp, true);
        }
        else
        {
            skillInfo.DoSkill(shooting.transform.position, shooting.camp, true);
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
