// Stand-in for NGUI's TypewriterEffect: reveals its UILabel's text a few characters a second, then fires onFinished.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private UILabel mLabel;
    private string mFullText;
    private float mShown;
    private bool mActive;

    /// <summary>True while characters are still being revealed.</summary>
    public bool isActive { get { return mActive; } }

    void OnEnable()
    {
        ResetToBeginning();
    }

    /// <summary>Takes the label's current text as the full text and starts revealing it from nothing.</summary>
    public void ResetToBeginning()
    {
        if (mLabel == null)
            mLabel = GetComponent<UILabel>();
        if (mLabel == null)
            return;
        mFullText = mLabel.text;
        mShown = 0f;
        mActive = true;
        mLabel.text = string.Empty;
    }

    /// <summary>Shows the whole text at once and fires onFinished.</summary>
    public void Finish()
    {
        if (!mActive)
            return;
        mActive = false;
        mLabel.text = mFullText;
        EventDelegate.Execute(onFinished);
    }

    void Update()
    {
        if (!mActive)
            return;
        mShown += Time.deltaTime * charsPerSecond;
        if (mShown >= mFullText.Length)
            Finish();
        else
            mLabel.text = mFullText.Substring(0, (int)mShown);
    }
}
