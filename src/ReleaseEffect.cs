/*
 * Plays the Spine animation named animation once, then hands the object back to the battle
 * objFactory.
 */
using UnityEngine;
using Framework;
using Spine.Unity;
using Spine;

public class ReleaseEffect : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;
    private float during;
    private TrackEntry t;

    void Start()
    {
        skeletonAnimation = transform.GetComponent<SkeletonAnimation>();

        during = skeletonAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("animation").Duration;

        t = skeletonAnimation.state.SetAnimation(0, "animation", false);
    }

    /// <summary>
    /// Restarts from the setup pose when the object is enabled again. It is skipped before Start
    /// has cached the component.
    /// </summary>
    private void OnEnable()
    {
        if (skeletonAnimation != null)
        {
            skeletonAnimation.skeleton.SetToSetupPose();
            skeletonAnimation.AnimationState.ClearTracks();
            t = skeletonAnimation.state.SetAnimation(0, "animation", false);
        }
    }

    float i = 0;

    /// <summary>
    /// Reduces track time to time within the current cycle. Once that reaches the animation's
    /// duration, the object is released under its name.
    /// </summary>
    void Update()
    {
        
        var n = (int)(t.TrackTime / t.TrackEnd);

        i = t.TrackTime - t.TrackEnd * n;
        if (i >= during && Singleton<BattleControl>.Instance.objFactory != null && transform != null)
        {
            Singleton<BattleControl>.Instance.objFactory.Release(transform.name, gameObject);
        }
    }

}
