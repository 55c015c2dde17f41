// Stand-in for NGUI's SpringPanel: eases a panel's position to a target over frames, then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        // The stub eases with a plain clamped Lerp, so once strength times deltaTime reaches 1 it
        // arrives in one frame; NGUI uses NGUIMath.SpringLerp instead.
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.deltaTime));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done)
            after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 offset = after - before;
            Vector2 co = panel.clipOffset;
            panel.clipOffset = new Vector2(co.x - offset.x, co.y - offset.y);
        }
        if (done)
        {
            enabled = false;
            if (onFinished != null)
                onFinished();
        }
    }

    /// <summary>Starts (or retargets) the spring on go.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
            sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
