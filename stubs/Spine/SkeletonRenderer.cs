// Stand-in for the Spine Unity runtime (namespace Spine.Unity): a SkeletonDataAsset is a text entry of a bundle (a
// TextAsset, so the asset loader fills its text) or made from a TextAsset by CreateRuntimeInstance, and the skeleton
// components (MonoBehaviours) keep a Skeleton and an AnimationState that their Update advances by Time.deltaTime.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public delegate void UpdateBonesDelegate(SkeletonRenderer animated);
    public delegate void MeshGeneratorDelegate(SkeletonRenderer renderer);

    public class AtlasAsset : UnityEngine.Object
    {
        public void Clear() { }
    }

    public class SkeletonDataAsset : TextAsset
    {
        public AtlasAsset[] atlasAssets = new AtlasAsset[0];
        SkeletonData data;

        public static SkeletonDataAsset CreateRuntimeInstance(TextAsset skeletonDataFile, AtlasAsset[] atlasAssets, bool initialize, float scale = 0.01f) =>
            new SkeletonDataAsset { name = skeletonDataFile.name, text = skeletonDataFile.text, bytes = skeletonDataFile.bytes, atlasAssets = atlasAssets };

        public SkeletonData GetSkeletonData(bool quiet) => data ?? (data = new SkeletonData(text));
        public void Clear() => data = null;
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public delegate void SkeletonRendererDelegate(SkeletonRenderer skeletonRenderer);
        public delegate void InstructionDelegate(SkeletonRenderer skeletonRenderer);
        public SkeletonDataAsset skeletonDataAsset;
        [NonSerialized] public Skeleton skeleton;
        [NonSerialized] AnimationState animationState;

        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }
        public AnimationState state { get { Initialize(false); return animationState; } }
        public AnimationState AnimationState => state;
        public string AnimationName => state.GetCurrent(0)?.Animation.Name;

        protected void Awake() => Initialize(true);
        protected void Update() => animationState?.Update(Time.deltaTime);

        public void Initialize(bool overwrite)
        {
            var data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null;
            if (overwrite || animationState == null)
            {
                skeleton = new Skeleton();
                animationState = new AnimationState(data);
            }
            else animationState.data = data;
        }
    }

    public class SkeletonAnimation : SkeletonRenderer { }
    public class SkeletonGraphic : SkeletonRenderer { }
}
