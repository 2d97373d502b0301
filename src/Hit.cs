/*
 * Hit state 5 plays the non-looping HitAction animation. Once its wrapped track time reaches the
 * clip's full duration while targets exist, it switches to state 0.
 */
using Spine;
using UnityEngine;

[MainState(5)]
public class Hit : IBase
{
    private PlayerBase player;
    private float Duration;
    private TrackEntry t;
    public Hit(PlayerBase player)
    {
        this.player = player;
    }

    public int GetInstanceID()
    {
        return 5;
    }

    public void OnEnter(object param1)
    {
      
        Debug.Log("Hit");
        if (player.skeletonAnimation != null)
        {
            player.ClearSpineAnimationCah();
            t = player.skeletonAnimation.state.SetAnimation(0,"HitAction",false);
            // Duration is read once on entry from the skeleton data's own HitAction clip.
            Duration = player.skeletonAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("HitAction").Duration; 
        }

    }

    public void OnExit(IBase nextState, object param1, object param2)
    {

    }

    public void OnUpdate()
    {
        // Without a skeleton, t and Duration are never set, so the check is skipped and this state
        // never leaves on its own.
        if (player.skeletonAnimation != null)
        {
            int loop = (int)(t.TrackTime / t.TrackEnd);
            float trackTime = t.TrackTime - t.TrackEnd * loop;
            if (trackTime>=Duration && player.targets.Count>0)
            {
                player.mstateControl.SwitchState(0);
            }
        }
    }
}
