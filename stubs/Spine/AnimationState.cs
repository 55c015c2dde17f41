// Stand-in for the Spine runtime's AnimationState: tracks play animations over game time; Complete fires
// at the end of each pass, End when an entry stops (a one-shot animation ended, replaced or cleared).
// Event fires for events keyed in an animation (a blank skeleton has none).
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate End;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        private class TrackEntry
        {
            public Animation animation;
            public bool loop;
            public float time;
            public int loopCount;
        }

        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>Where animations are looked up by name.</summary>
        public SkeletonData Data;

        public AnimationState(SkeletonData data)
        {
            Data = data;
        }

        public string GetCurrentName(int trackIndex)
        {
            return trackIndex < tracks.Count && tracks[trackIndex] != null ? tracks[trackIndex].animation.name : null;
        }

        /// <summary>
        /// SetAnimation returns nothing in this stub, unlike the Spine runtime, which returns the
        /// new TrackEntry so callers can adjust it.
        /// </summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            ClearTrack(trackIndex);
            while (tracks.Count <= trackIndex)
                tracks.Add(null);
            tracks[trackIndex] = new TrackEntry { animation = Data.FindAnimation(animationName), loop = loop };
        }

        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= tracks.Count || tracks[trackIndex] == null)
                return;
            tracks[trackIndex] = null;
            if (End != null)
                End(this, trackIndex);
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null)
                    continue;
                entry.time += delta;
                float duration = entry.animation.duration;
                while (tracks[i] == entry && entry.time >= duration * (entry.loopCount + 1))
                {
                    entry.loopCount++;
                    if (Complete != null)
                        Complete(this, i, entry.loopCount);
                    if (!entry.loop || duration <= 0f)
                    {
                        if (tracks[i] == entry)
                            ClearTrack(i);
                        break;
                    }
                }
            }
        }
    }
}
