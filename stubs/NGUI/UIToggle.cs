// Stand-in for NGUI's UIToggle: a tap flips it; toggles sharing a group keep one on; onChange runs on each change.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;
    private static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive = true;
    private bool mStarted;

    /// <summary>Before Start only the starting state changes. In a group, setting false is ignored
    /// unless optionCanBeNone: turning another one on turns this one off.</summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
                startsActive = value;
            else if (group == 0 || value || optionCanBeNone)
                Set(value);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    /// <summary>The starting state is applied as a change, so onChange runs once for every toggle.</summary>
    void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled)
            value = !value;
    }

    /// <summary>Sets the state now (after Start): others in the group go off, onChange runs if it changed.</summary>
    public void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state)
            return;
        if (group != 0 && state)
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group && other.mStarted)
                    other.Set(false);
        mIsActive = state;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }
}
