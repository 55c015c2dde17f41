// Stand-in for spine-unity's SkeletonDataAsset: the asset holding a skeleton's data (blank here: no art).
using Spine;
using UnityEngine;

public class SkeletonDataAsset : ScriptableObject
{
    private SkeletonData skeletonData;

    public SkeletonData GetSkeletonData(bool quiet)
    {
        if (skeletonData == null)
            skeletonData = new SkeletonData();
        return skeletonData;
    }
}
