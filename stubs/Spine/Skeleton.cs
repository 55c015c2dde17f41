// Stand-in for the Spine runtime's Skeleton and Bone: bones with local transforms (a blank skeleton has
// only its root bone).
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public readonly List<Bone> bones = new List<Bone>();

        public Skeleton(SkeletonData data)
        {
            bones.Add(new Bone("root", null));
        }

        public Bone FindBone(string boneName)
        {
            return bones.Find(b => b.name == boneName);
        }
    }

    public class Bone
    {
        public readonly string name;
        public readonly Bone parent;
        public float x, y;
        public float scaleX = 1f, scaleY = 1f;
        public bool flipX, flipY;

        public Bone(string name, Bone parent)
        {
            this.name = name;
            this.parent = parent;
        }

        public float X { get { return x; } }
        public float Y { get { return y; } }
    }
}
