/*
 * Runs a unit's normal attack cycle. The player's PreAttactTime grows while attacks are allowed
 * and a target or treatment entry exists. Once it reaches attribute 1, DoAttack restarts the
 * attack animation. While that animation plays, OnUpdate turns track time into a frame index at 30
 * per second, and AttackFrame fires each skill whose EffFrame matches. When Spine reports
 * completion, the unit returns to IdleAction and, if no targets are left, switches state by camp.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;

public class Attack : IBase
{
    PlayerBase player;
    float PreAttactTime;
    List<Transform> targets;
    bool playAnimation;
    TrackEntry t;
    System.Action StandAttack;
    bool rangeSkill;
    int _frame;
    string actionName;
    public Attack(PlayerBase player)
    {
        this.player = player;
    }
    public int GetInstanceID()
    {
        return 0;
    }

    public void OnEnter(object param1)
    {

        targets = new List<Transform>();
        _frame = -1;
        playAnimation = false;
        // Non-hinge units use the last skill's animation and hinges use the first; an empty skill
        // list falls back to "AtkOneAction".
        if (player.IsHinge == false)
        {
            if (player.towerInfo.skillInfo.Count == 0)
            {
                actionName = "AtkOneAction";   
            }
            else
            {
                 actionName = player.towerInfo.skillInfo[player.towerInfo.skillInfo.Count - 1].actionName;
            }
        }
        else
        {
            if (player.towerInfo.skillInfo.Count == 0)
            {
                actionName = "AtkOneAction";   
            }
            else
            {
                actionName = player.towerInfo.skillInfo[0].actionName;
            }
        }
        player.skeletonAnimation.state.Complete += State_Complete;
    }
    public void OnExit(IBase nextState, object param1, object param2)
    {
        player.skeletonAnimation.state.Complete -= State_Complete;
    }

    public void OnUpdate()
    {
        // doNormalAttack is the flag that UnderControl clears and restores.
        if (!player.doNormalAttack)
        {
            return;
        }
        // Returning here also stops the timer, so waiting with nothing to hit does not build up
        // attack time.
        if (player.targets.Count == 0 && player.treatment.Count == 0)
        {
            return;
        }
        player.PreAttactTime += Time.deltaTime;
        if (player.PreAttactTime >= player.towerInfo.DicAttribute[1])
        {
            DoAttack();
        }
        if (playAnimation)
        {
            if (t == null)
            {
                playAnimation = false;
                AttackFrame(0);
                return;
            }
            int loop = (int)(t.TrackTime / t.TrackEnd);
            float trackTime = t.TrackTime - t.TrackEnd * loop;
            // The frame index is counted at 30 per second, e.g. trackTime 0.5 gives 15.
            int frame = System.Convert.ToInt32(trackTime * 30);
            // With _frame 3 and frame 6, frames 4, 5 and 6 fire. After DoAttack, _frame -1 lets
            // frame 0 fire too.
            if (_frame != frame)
            {
                // Every frame passed since the last update, so a slow frame skips no effect frame.
                for (int f = _frame + 1; f <= frame; f++)
                    AttackFrame(f);
                _frame = frame;
            }
        }
    }
    void AttackFrame(int frame)
    {
        if (player.towerInfo == null)
            return;
        for (int i = 0; i < player.towerInfo.skillInfo.Count; i++)
        {
            if (player.towerInfo.skillInfo[i].EffFrame == frame)
            {
                if (player.towerInfo.skillInfo[i].skillType == SkillType.ConditionSkill)//按情况技能ConditionSkill
                {
                    continue;
                }
                else if (player.towerInfo.skillInfo[i].skillType == SkillType.RangeSkill)
                {
                    // Integer Random.Range excludes its upper bound, so the roll is 1 to 99; a
                    // Range of 30 casts on 30 of 99 rolls.
                    int random = UnityEngine.Random.Range(1, 100);
                    Debug.Log(random + "___" + player.towerInfo.skillInfo[i].Range);
                    if (random > player.towerInfo.skillInfo[i].Range)
                    {
                        continue;
                    }
                    else
                    {
                        // rangeSkill stays set until the next DoAttack. NormalSkill entries later
                        // in the list, or on later frames of this attack, are skipped.
                        rangeSkill = true;
                    }//如果是双技能并且带buffer就会闪动

                }//范围技能  
                if (rangeSkill && player.towerInfo.skillInfo[i].skillType == SkillType.NormalSkill)
                {
                    continue;
                }//是范围技能就没有普通技能
                //按条件生效的技能  或者范围攻击技能
                if (player.IsHinge && i == 0)
                {
                    player.towerInfo.skillInfo[i].DoSkill(player.transform.position, player.towerInfo.Camp);
                }
                else if (player.IsHinge == false)
                {
                    player.towerInfo.skillInfo[i].DoSkill(player.transform.position, player.towerInfo.Camp);
                }
                player.activeEvent(ActiveEventType.Attack);
            }
        }
    }
    void DoAttack()
    {
        rangeSkill = false;
        if (player.skeletonAnimation != null)
        {
            player.ClearSpineAnimationCah();
            t = player.skeletonAnimation.state.SetAnimation(0, this.actionName, false);
            playAnimation = true;
            // Resetting to -1 makes frame 0 effects of the new animation fire.
            _frame = -1;
        }
        player.PreAttactTime = 0;
    }
    private void State_Event(TrackEntry t, Spine.Event e)
    {
        int loop = (int)(t.TrackTime / t.TrackEnd);
        float trackTime = t.TrackTime - t.TrackEnd * loop;
        float _frameCount = trackTime / t.Animation.Duration;
        float SubFrame = _frameCount % 1;
    }
    private void State_Complete(TrackEntry trackEntry)
    {
        player.ClearSpineAnimationCah();
        player.skeletonAnimation.state.SetAnimation(0, "IdleAction", true);
        playAnimation = false;
        //是否继续攻击
        if (player.targets.Count == 0)
        {
            // With no targets left, camp 2 switches to state 3 and camp 1 to state 1; otherwise
            // the unit stays here and waits for the next interval.
            if (player.towerInfo.Camp == 2)
            {
                player.mstateControl.SwitchState(3);
            }
            else if (player.towerInfo.Camp == 1)
            {
                player.mstateControl.SwitchState(1);
            }
            
        }
    }
}
