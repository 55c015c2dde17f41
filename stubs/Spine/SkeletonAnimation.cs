// Stand-in for spine-unity's SkeletonAnimation: plays AnimationName on track 0 of its AnimationState over
// frames. Reset starts a new AnimationState, as the runtime's does, so handlers added to the old state before it are dropped.
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;
using UnityEngine;

public class SkeletonAnimation : SkeletonRenderer
{
    public AnimationState state;
    public bool loop;
    public float timeScale = 1f;
    public bool pause;
    /// <summary>The game's flag to play at normal speed whatever the battle speed; kept here.</summary>
    public bool IgnoreBattleSpeed;
    /// <summary>The game's tint for the whole skeleton; kept here.</summary>
    public Color mColor = Color.white;

    [SerializeField] private string _animationName;

    /// <summary>Setting a new name starts it on track 0 (empty clears the track); the same name does not restart.</summary>
    public string AnimationName
    {
        get { return state != null ? state.GetCurrentName(0) ?? _animationName : _animationName; }
        set
        {
            if (value == _animationName && state != null && state.GetCurrentName(0) == value)
                return;
            _animationName = value;
            if (state == null)
                return;
            if (string.IsNullOrEmpty(value))
                state.ClearTrack(0);
            else
                state.SetAnimation(0, value, loop);
        }
    }

    /// <summary>Sets the skeleton up again on a new state and starts AnimationName from the beginning. Without a data
    /// asset the animations still run by name on a blank skeleton.</summary>
    public override void Reset()
    {
        base.Reset();
        state = new AnimationState(valid ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData());
        if (!string.IsNullOrEmpty(_animationName))
            state.SetAnimation(0, _animationName, loop);
    }

    void Update()
    {
        if (!pause && state != null)
            state.Update(Time.deltaTime * timeScale);
    }
}
