// Stand-in for NGUI's UIToggle: a tap flips it; toggles sharing a group keep one on; onChange runs on each change, and
// the prefab's legacy receiver (eventReceiver, functionName) gets the message with the new state.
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
    /// <summary>NGUI's legacy receiver, set on the prefab: SendMessage(functionName, state) on each change.</summary>
    [SerializeField] private GameObject eventReceiver;
    [SerializeField] private string functionName;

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
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
    }
}
