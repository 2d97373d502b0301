/*
 * Moves a monster along its path while looping its MoveAction animation, or plays IdleAction when
 * movement is disabled or attribute 6 is zero. While moving, OnUpdate turns the track time into a
 * 30-frames-per-second frame number within the current loop. If walkFrame lists frame ranges, the
 * path advances only inside them.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
public class Walk : IBase {

    public Monster monster;

    private TrackEntry t;

    private float Duration;

    private int loopCount = 0;

    private bool Update = false;
    public Walk(Monster monster)
    {
        this.monster = monster;
    }

    public int GetInstanceID()
    {
        return 3;
    }

    public void OnEnter(object param1)
    {
        if (monster.doMove && monster.towerInfo.DicAttribute[6] != 0)
        {
            // Called on entry to the moving branch only.
            monster.pathControl.Count();
            t = monster.skeletonAnimation.state.SetAnimation(0, "MoveAction", true);
            Duration = t.Animation.Duration;
            loopCount = 0;
            Update = true;
        }
        else
        {
            t = monster.skeletonAnimation.state.SetAnimation(0, "IdleAction", true);
        }
    }

    public void OnExit(IBase nextState, object param1, object param2)
    {
    }


    public void OnUpdate()
    {
        if (monster.doMove && monster.towerInfo.DicAttribute[6] != 0)
        {
            // If another animation has replaced MoveAction, it is restarted and the loop count
            // reset.
            if (!"MoveAction".Equals(monster.skeletonAnimation.AnimationName))
            {
                t = monster.skeletonAnimation.state.SetAnimation(0, "MoveAction", true);
                Duration = t.Animation.Duration;
                loopCount = 0;
            }
            // loopCount grows by at most one per update, so a large jump in track time takes
            // several updates to catch up.
            if (t.TrackTime > (loopCount + 1) * Duration)
            {
                loopCount++;
            }
            float trackTimeOne = t.TrackTime - Duration * loopCount;

            // Convert.ToInt32 rounds to the nearest value: Duration 0.8, loopCount 1 and TrackTime
            // 1.1 give 0.3 seconds, which is frame 9.
            int frame = System.Convert.ToInt32(trackTimeOne * 30);
            if (monster.towerInfo.walkFrame.Count > 0)
            {
                // walkFrame holds start and end pairs, so its length must be even; frame 9 with
                // the list [5,12,20,24] matches the first pair and advances.
                for (int i = 0; i < monster.towerInfo.walkFrame.Count; i += 2)
                {
                    if (frame >= monster.towerInfo.walkFrame[i] && frame <= monster.towerInfo.walkFrame[i + 1])
                    {
                        monster.pathControl.Update(monster.doMove);
                        break;
                    }
                    // Each pair checked before a match calls Update(false) first, so movement is
                    // held outside the ranges.
                    monster.pathControl.Update(false);
                }
            }
            else
            {
                monster.pathControl.Update(monster.doMove);
            }

        }
        else
        {
            // Switches to IdleAction only if it is not already playing.
            if (!"IdleAction".Equals(monster.skeletonAnimation.AnimationName))
            {
                t = monster.skeletonAnimation.state.SetAnimation(0, "IdleAction", true);

            }
        }
    }
}
