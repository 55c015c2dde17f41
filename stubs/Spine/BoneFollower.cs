// Stand-in for spine-unity's BoneFollower: keeps this object at a bone of the skeleton above it.
using Spine;
using Spine.Unity;
using UnityEngine;

public class BoneFollower : MonoBehaviour
{
    public SkeletonRenderer skeletonRenderer;
    public string boneName;

    private Bone bone;

    /// <summary>Finds the bone named boneName again (after the skeleton or the name changed).</summary>
    public void Reset()
    {
        if (skeletonRenderer == null)
            skeletonRenderer = GetComponentInParent<SkeletonRenderer>();
        bone = skeletonRenderer != null && skeletonRenderer.skeleton != null ? skeletonRenderer.skeleton.FindBone(boneName) : null;
    }

    void LateUpdate()
    {
        if (bone != null)
            transform.localPosition = new Vector3(bone.x, bone.y, transform.localPosition.z);
    }
}
