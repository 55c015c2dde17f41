// Stand-in for NGUI's UICenterOnChild: springs its scroll view so the child nearest the view's centre is centred.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public OnCenterCallback onCenter;
    public GameObject centeredObject;

    private UIScrollView mScrollView;

    void Start()
    {
        mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScrollView != null)
            mScrollView.onDragFinished += Recenter;
        Recenter();
    }

    /// <summary>Centres the active child nearest the centre of the view and tells onCenter.</summary>
    public void Recenter()
    {
        // Without a scroll view the stub still centres by a panel found above it, while NGUI's
        // Recenter logs a warning and does nothing.
        UIPanel panel = mScrollView != null ? mScrollView.panel : NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null)
            return;
        Vector4 r = panel.finalClipRegion;
        Vector3 center = new Vector3(r.x, r.y, 0f);
        Transform best = null;
        Vector3 bestLocal = Vector3.zero;
        float bestDist = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy)
                continue;
            Vector3 local = panel.transform.InverseTransformPoint(t.position);
            float d = (local - center).sqrMagnitude;
            if (d < bestDist)
            {
                bestDist = d;
                best = t;
                bestLocal = local;
            }
        }
        if (best == null)
            return;
        Vector3 offset = center - bestLocal;
        offset.z = 0f;
        if (mScrollView != null && !mScrollView.canMoveHorizontally) offset.x = 0f;
        if (mScrollView != null && !mScrollView.canMoveVertically) offset.y = 0f;
        // Unlike NGUI, the stub sets no onFinished on this spring.
        SpringPanel.Begin(panel.gameObject, panel.transform.localPosition + offset, springStrength);
        centeredObject = best.gameObject;
        if (onCenter != null)
            onCenter(centeredObject);
    }
}
