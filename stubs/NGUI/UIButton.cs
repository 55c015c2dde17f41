// Stand-in for NGUI's UIButton: a tap runs its onClick list while it is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] private bool mIsEnabled = true;
    [SerializeField] private string mNormalSprite;

    /// <summary>A disabled button takes no taps (UICamera skips it).</summary>
    public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

    /// <summary>The sprite shown when idle; setting it also shows it on this object's UISprite.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
                sprite.spriteName = value;
        }
    }

    void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }
}
