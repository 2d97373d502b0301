/*
 * Plays the player's SkillAnimationName once on track 0 and, through finish, tells StateControl
 * when a Spine Complete event has fired, so the guard on id 6 can lift.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class TriggerSkill : IBase
{

    private PlayerBase player;
    public bool finish = false;

    public TriggerSkill(PlayerBase player)
    {
        this.player = player;
    }

    public int GetInstanceID()
    {
        return 6;
    }

    public void OnEnter(System.Object param1)
    {
        player.skeletonAnimation.state.SetAnimation(0, player.SkillAnimationName, false);
        player.skeletonAnimation.state.Complete += State_Complete;
        finish = false;
    }

    private void State_Complete(TrackEntry trackEntry)
    {
        // Ignores which track entry completed.
        finish = true;
    }

    public void OnExit(IBase nextState, System.Object param1, System.Object param2)
    {
        // Unsubscribes so that repeated entries do not stack handlers.
        player.skeletonAnimation.state.Complete -= State_Complete;
    }

    public void OnUpdate()
    {
       

    }
}
