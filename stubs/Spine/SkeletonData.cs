// Stand-in for the Spine runtime's SkeletonData, Animation and Event. The art is not here: the skeleton
// data is blank and an animation is known once asked for by name, lasting DefaultDuration seconds.
namespace Spine
{
    public class SkeletonData
    {
        public const float DefaultDuration = 1f;

        public ExposedList<Animation> Animations = new ExposedList<Animation>();

        public Animation FindAnimation(string animationName)
        {
            for (int i = 0; i < Animations.Count; i++)
                if (Animations.Items[i].name == animationName)
                    return Animations.Items[i];
            Animation a = new Animation(animationName, DefaultDuration);
            Animations.Add(a);
            return a;
        }
    }

    public class Animation
    {
        public string name;
        public float duration;

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }

    /// <summary>A named event keyed in an animation.</summary>
    public class Event
    {
        public readonly string name;

        public Event(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
