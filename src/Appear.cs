/*
 * Plays a unit's spawn animation once, then hands control to the state machine. OnEnter starts
 * "BirthAction" and records its length. Either the Spine Complete callback or OnUpdate's clock
 * check ends the state. Both share the finish flag with OnExit, so InitSkill and the camp-2 map
 * placement run only once, and birth is set true on every path.
 */
using UnityEngine;
using Spine;

public class Appear : IBase
{
    PlayerBase player;
    TrackEntry t;
    float actionTime;
    bool finish;
    public Appear(PlayerBase player)
    {
        this.player = player;
    }

    public int GetInstanceID()
    {
        return 4;
    }

    public void OnEnter(object param1)
    {
        finish = false;
        if (player.skeletonAnimation != null)
        {
            // The duration is read from the skeleton data so OnUpdate can compare elapsed track
            // time without relying on the callback.
            actionTime = player.skeletonAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("BirthAction").Duration;
            player.ClearSpineAnimationCah();
            t = player.skeletonAnimation.state.SetAnimation(0, "BirthAction", false);
            player.skeletonAnimation.state.Complete += State_Complete;
        }
    }

    public void OnExit(IBase nextState, object param1, object param2)
    {
        // Leaving early still initializes skills and map placement if neither end path has run
        // yet.
        if (!finish)
        {
            player.InitSkill();
            if (player.towerInfo.Camp == 2)
            {
                MapManager.Instance.CreateBuildInMap(player);
            }
            finish = true;
        }
        // Unsubscribing stops the handler from calling SwitchState after this state is left.
        if (player.skeletonAnimation != null)
            player.skeletonAnimation.state.Complete -= State_Complete;
        player.birth = true;
    }
    private void State_Complete(TrackEntry trackEntry)
    {
        if (!finish)
        {
            player.InitSkill();
            if (player.towerInfo.Camp == 2)
            {
                MapManager.Instance.CreateBuildInMap(player);
            }
            finish = true;
        }
        player.birth = true;
        if (player.targets.Count > 0)
        {
            // Goes to state 0, the ID Attack reports, when targets exist; otherwise goes to state
            // 1.
            player.mstateControl.SwitchState(0);
        }
        else
        {
            player.mstateControl.SwitchState(1);
        }
    }
    public void OnUpdate()
    {

        // Without a track entry, trackTime equals actionTime, so the first update ends the state.
        // Otherwise, TrackTime 2.5 with TrackEnd 1 gives loop 2 and trackTime 0.5.
        int loop = t == null ? 0 : (int)(t.TrackTime / t.TrackEnd);

        float trackTime = t == null ? actionTime : t.TrackTime - t.TrackEnd * loop;
        if (trackTime >= actionTime)
        {
            if (!finish)
            {
                player.InitSkill();
                if (player.towerInfo.Camp == 2)
                {
                    MapManager.Instance.CreateBuildInMap(player);
                }
                finish = true;
            }
            Debug.Log("______________________________1");
            player.birth = true;
            if (player.targets.Count > 0)
            {
                Debug.Log("player.targets.Count:" + player.targets.Count);
                player.mstateControl.SwitchState(0);
            }
            else
            {
                player.mstateControl.SwitchState(1);
            }
        }
    }
}
