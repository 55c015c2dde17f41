// Stand-in for Lean Touch: the host reports a swipe through LeanTouch.Swipe, which raises OnFingerSwipe.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public static class LeanTouch
    {
        public static event Action<LeanFinger> OnFingerSwipe;

        /// <summary>A finger swiped by delta (screen pixels; x &gt; 0 is rightward).</summary>
        public static void Swipe(Vector2 delta)
        {
            if (OnFingerSwipe != null)
                OnFingerSwipe(new LeanFinger { SwipeDelta = delta });
        }
    }

    public class LeanFinger
    {
        public Vector2 SwipeDelta;
    }
}
