/*
 * Swaps the Spine skeleton shown by units for one loaded by asset name, and restores their look
 * when the effect ends. Start loads the SkeletonDataAsset named by Id through the ResourceManager.
 * It then applies the asset to the owner (or to the shooting object when there is no owner), to
 * every attacker in the dictionary, or to every mAttacker, depending on param1. Destory calls
 * ChangeImage on whichever of the owner and the shooting object is set.
 */
using UnityEngine;
using LuaFramework;
using Spine.Unity;

public class ChangeImage : EffectInterface
{
    private string Id;
    private string param1;
    private PlayerBase player;
    private Shooting shooting;
    private SkeletonDataAsset skeletonData;
    private bool once;
    public ChangeImage(PlayerBase player, Shooting shooting, string param1, string Id)
    {

        Debug.Log("<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<");
        this.player = player;
        this.shooting = shooting;
        this.Id = Id;
        this.param1 = param1;

    }

    public void Start()
    {
        // The asset is loaded on each Start rather than in the constructor, with a short cache
        // lifetime.
        skeletonData = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager").LoadAsset<SkeletonDataAsset>(Id, null, AssetCache.ShortTime, LoadSource.Auto);

        if (param1 == "1")
        {
            if (player != null)
            {
                ChangeSkeleton(player.skeletonAnimation);
            }
            else
            {
                ChangeSkeleton(shooting.skeletonAnimation);
            }
        }
        else if (param1 == "2")
        {
            foreach (var item in player.attacker)
            {
                ChangeSkeleton(item.Value.skeletonAnimation);
            }
        }
        else
        {

            // Any param1 other than "1" or "2" falls through to the mAttacker list, which needs a
            // non-null player.
            foreach (var item in player.mAttacker)
            {
                ChangeSkeleton(item.skeletonAnimation);
            }
        }

    }

    public void Start(BuffRule buffRule)
    {
        
    }

    void ChangeSkeleton(SkeletonAnimation skeletonAnimation)
    {
        skeletonAnimation.skeletonDataAsset = skeletonData;

        // Clearing the atlases and the data asset drops their loaded state, so Initialize(true)
        // rebuilds the skeleton from the new asset.
        if (skeletonAnimation.skeletonDataAsset != null)
        {
            foreach (AtlasAsset aa in skeletonAnimation.skeletonDataAsset.atlasAssets)
            {
                if (aa != null) aa.Clear();
            }

            skeletonAnimation.skeletonDataAsset.Clear();
        }
       
        skeletonAnimation.Initialize(true);
        // The new skeleton then loops its "IdleAction" animation, which the swapped-in asset must
        // contain.
        skeletonAnimation.state.SetAnimation(0, "IdleAction", true);
    }

    public void Update()
    {

    }

    public void Destory()
    {
        if (player != null)
        {
            player.ChangeImage();
        }
        if (shooting != null)
        {
            shooting.ChangeImage();
        }
    }
}
