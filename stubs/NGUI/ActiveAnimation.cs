// Stand-in for NGUI's ActiveAnimation: plays a clip on a legacy Animation and runs onFinished when it has ended.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class ActiveAnimation : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private Animation mAnim;
    private string mClip;

    void Update()
    {
        if (mAnim == null || mAnim.IsPlaying(mClip))
            return;
        mAnim = null;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    /// <summary>
    /// This stub ignores playDirection and disableCondition and always plays the clip forward,
    /// while NGUI can play it in reverse and disable the object afterwards.
    /// </summary>
    public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection,
        EnableCondition enableBeforePlay, DisableCondition disableCondition)
    {
        GameObject go = anim.gameObject;
        if (!go.activeInHierarchy)
        {
            if (enableBeforePlay != EnableCondition.EnableThenPlay)
                return null;
            go.SetActive(true);
        }
        ActiveAnimation aa = go.GetComponent<ActiveAnimation>();
        if (aa == null)
            aa = go.AddComponent<ActiveAnimation>();
        aa.mAnim = anim;
        aa.mClip = clipName;
        aa.onFinished.Clear();
        aa.enabled = true;
        anim.Play(clipName);
        return aa;
    }
}
