/*
 * Skill state 7 for hinges. OnEnter takes a SkillInfo, plays its Spine action once and hooks the
 * animation's Complete event. OnUpdate turns track time into frames at 30 per second and fires the
 * skill on its effect frame. On completion the state returns to 0 or 1, depending on whether
 * targets remain.
 */
using Framework;
using LuaFramework;
using Spine;
using System;
using UnityEngine;

[MainState(7)]
public class HingeSkill : IBase
{
    private PlayerBase playerBase;
    private bool playAnimation;
    private TrackEntry t;
    private int _frame = 0;
    private SkillInfo skillInfo;

    public bool finish;

    public HingeSkill(PlayerBase playerBase)
    {
        this.playerBase = playerBase;
    }

    public int GetInstanceID()
    {
        return 7;
    }

    public void OnEnter(object param1)
    {
        finish = false;
        Util.CallFunction("BattleView.ZDSkillAnimationCutDown");
        skillInfo = param1 as SkillInfo;
        // The frame loop starts at _frame + 1 with _frame reset to 0, so an effect frame of 0
        // could never match; it is moved to 1.
        if (skillInfo.EffFrame == 0)
            skillInfo.EffFrame = 1;

        if (playerBase.skeletonAnimation != null)
        {
            // A skill not yet bound to a tower is bound to this one and builds its effects before
            // it is used.
            if (skillInfo.player == null)
            {
                skillInfo.player = playerBase;
                skillInfo.InitEffect();
            }
            playerBase.ClearSpineAnimationCah();
            Debug.Log("player" + skillInfo.actionName);
            t = playerBase.skeletonAnimation.state.SetAnimation(0, skillInfo.actionName, false);
            // The handler added here is removed in OnExit; otherwise each entry would add another
            // copy, and one completion would run it several times.
            playerBase.skeletonAnimation.state.Complete += State_Complete;
            playAnimation = true;
            _frame = 0;
        }
    }

    public void OnExit(IBase nextState, object param1, object param2)
    {
        if (playerBase.skeletonAnimation != null)
            playerBase.skeletonAnimation.state.Complete -= State_Complete;
    }

    public void OnUpdate()
    {
        // While normal attacks are off, frames are not counted, so the effect frame waits.
        if (!playerBase.doNormalAttack)
            return;
        if (playAnimation)
        {
            // Track time wraps to a single play of the clip. For example, TrackTime 1.2 with
            // TrackEnd 1.0 gives loop 1, trackTime 0.2 and frame 6; if _frame was 3, frames 4 to 6
            // are checked.
            int loop = (int)(t.TrackTime / t.TrackEnd);
            float trackTime = t.TrackTime - t.TrackEnd * loop;
            int frame = Convert.ToInt32(trackTime * 30);
            if (_frame != frame)
            {
                // Every frame passed since the last update, so a slow frame skips no effect frame.
                for (int i = _frame + 1; i <= frame; i++)
                    AttackFrame(i);
                _frame = frame;
            }
        }
    }

    void AttackFrame(int frame)
    {
        if (skillInfo.EffFrame == frame)
        {
            skillInfo.DoSkill(playerBase.transform.position, playerBase.towerInfo.Camp, true);
            playerBase.activeEvent(ActiveEventType.Attack);
        }
    }

    void State_Complete(TrackEntry trackEntry)
    {
        Util.CallFunction("BattleView.ZDSkillAnimationCutDown");
        playerBase.ClearSpineAnimationCah();
        finish = true;
        // Goes back to state 0 while targets remain, otherwise to idle state 1.
        if (playerBase.targets.Count > 0)
            playerBase.mstateControl.SwitchState(0);
        else
            playerBase.mstateControl.SwitchState(1);
        playAnimation = false;
    }
}
