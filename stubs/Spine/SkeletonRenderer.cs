// Stand-in for spine-unity's SkeletonRenderer: builds the skeleton from its data asset (nothing is drawn).
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public Skeleton skeleton;
        public bool valid;

        void Awake()
        {
            Reset();
        }

        /// <summary>Builds the skeleton again from skeletonDataAsset (none without an asset).</summary>
        public virtual void Reset()
        {
            valid = skeletonDataAsset != null;
            skeleton = valid ? new Skeleton(skeletonDataAsset.GetSkeletonData(false)) : null;
        }
    }
}
