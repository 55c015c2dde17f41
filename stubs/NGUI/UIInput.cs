// Stand-in for NGUI's UIInput: keeps the typed value, shows it (or defaultText) on its label, runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] private string mValue = "";
    [SerializeField] private string mDefaultText = "";

    void Awake()
    {
        if (label == null)
            label = GetComponentInChildren<UILabel>();
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value;
            UpdateLabel();
        }
    }

    /// <summary>What the host types goes here; a change runs onChange.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value)
                return;
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    private void UpdateLabel()
    {
        if (label != null)
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}
