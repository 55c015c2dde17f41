// Stand-in for NGUI's UITweener: moves a factor from 0 to 1 (or back) over duration seconds of game time,
// after delay; the subclass sets its value from the factor; a tween that plays once then calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>NGUI's older finish notice, set on the prefab: callWhenFinished is sent to eventReceiver with the tween.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    private float mFactor;
    private float mDirection = 1f;
    private float mDelayLeft = -1f;

    /// <summary>Sets the tweened value for factor (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor);

    void Update()
    {
        float dt = Time.deltaTime;
        if (mDelayLeft < 0f)
            mDelayLeft = delay;
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f)
                return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }
        mFactor += duration > 0f ? mDirection * dt / duration : mDirection;
        bool finished = false;
        if (style == Style.Loop)
            mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        else if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            finished = true;
        }
        OnUpdate(mFactor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }

    /// <summary>Back to the start of the current direction, delay included.</summary>
    public void ResetToBeginning()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        mDelayLeft = -1f;
        OnUpdate(mFactor);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    /// <summary>Adds (or reuses) T on go and plays it forward from the start over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
            tween = go.AddComponent<T>();
        tween.style = Style.Once;
        tween.duration = duration;
        tween.delay = 0f;
        tween.mDirection = 1f;
        tween.mFactor = 0f;
        tween.mDelayLeft = -1f;
        tween.onFinished.Clear();
        tween.enabled = true;
        return tween;
    }
}
