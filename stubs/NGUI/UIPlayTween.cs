// Stand-in for NGUI's UIPlayTween: plays the tweens on a target (and its children) when tapped or told to.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;

    void OnClick()
    {
        if (enabled)
            Play(true);
    }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
            tw.Play(forward);
    }
}
