/*
 * Snaps a scroll view to the neighbouring map item after each drag. When a drag starts, it records
 * the panel's x position and picks the active child closest to the panel centre, keeping that
 * child's MapItem. When the drag ends, it compares the panel's x with the recorded value. Leftward
 * movement recenters on the item from GetNexItem, rightward movement on the item from GetPerItem,
 * and no movement does nothing. Recenter springs the panel so the chosen transform sits at its
 * centre, then raises onCenter.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a UIScrollView will make its child, the ListItem, recentered.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UIScrollView))]
[AddComponentMenu("NGUI/Interaction/Center On Child Drag")]
public class CenterOnDrag : MonoBehaviour
{
    /// <summary>
    /// Panel local x captured in OnStart; OnFinished compares against it to tell which way the drag
    /// went.
    /// </summary>
    float Startpos;
    public Transform tran_pre;
    UIScrollView mScrollView;
    public Transform tran_nex;
    UIPanel panel;
    GameObject mCenteredObject;
    public UICenterOnChild.OnCenterCallback onCenter;
    public SpringPanel.OnFinished onFinished;

    /// <summary>
    /// MapItem of the child nearest the panel centre when the drag began; set by GetClosed and read
    /// by OnFinished.
    /// </summary>
    MapItem closest;

    void Awake()
    {
        panel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScrollView = panel.GetComponent<UIScrollView>();
        // Plain assignment replaces any drag callbacks already set on the scroll view, so this
        // script must be the only one using them.
        mScrollView.onDragStarted = OnStart;
        mScrollView.onDragFinished = OnFinished;
    }
    void OnStart()
    {
        Startpos = panel.transform.localPosition.x;
        GetClosed();
    }

    public void GetClosed()
    {
        Transform trans = transform;
        if (trans.childCount == 0)
        {
            return;
        }
        // Calculate the panel's center in world coordinates
        Vector3[] corners = mScrollView.panel.worldCorners;
        // worldCorners[0] is the bottom-left and [2] the top-right corner, so their midpoint is
        // the panel centre.
        Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;

        // Offset this value by the momentum
        Vector3 pickingPoint = panelCenter;
        Vector3 m = mScrollView.currentMomentum * mScrollView.momentumAmount;
        Vector3 offset = NGUIMath.SpringDampen(ref m, 9f, 2f);
        // The picking point is moved against the dampened momentum (strength 9, 2 seconds), scaled
        // down by 0.01.
        pickingPoint -= offset * 0.01f;

        float min = float.MaxValue;
        Transform closest = null;
        int i = 0;
        int cnt = trans.childCount;
        int count = 0;
        for (; i < cnt; i++)
        {
            Transform child = trans.GetChild(i);
            // Inactive children can never be chosen.
            if (!child.gameObject.activeInHierarchy)
                continue;
            float sqrDist = Vector3.SqrMagnitude(child.position - pickingPoint);
            // Squared distance keeps the same ordering as real distance without a square root;
            // strict less-than keeps the first child on a tie.
            if (sqrDist < min)
            {
                min = sqrDist;
                closest = child;
            }
            ++count;
        }
        this.closest = closest.GetComponent<MapItem>();
    }


    void OnFinished()
    {
        if (enabled && closest != null)
        {

            // A smaller x means the content was pushed toward negative x, so the next item is
            // centred; an unchanged x recenters nothing.
            if (panel.transform.localPosition.x < Startpos)
            {
                Recenter(closest.GetNexItem());
            }
            else if (panel.transform.localPosition.x > Startpos)
            {
                Recenter(closest.GetPerItem());
            }
        }
    }
    void Recenter(Transform tran)
    {
        if (tran == null)
        {
            return;
        }
        
        // Only clipped panels are moved, and onCenter fires only in that case.
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            // At this point panelCenter will simply contain the offset that the panel needs to be moved by
            Vector3 panelCenter = -panel.cachedTransform.InverseTransformPoint(tran.position);

            // Locked axes keep the panel's current coordinate so the spring does not move along
            // them.
            if (!mScrollView.canMoveHorizontally) panelCenter.x = panel.cachedTransform.localPosition.x;
            if (!mScrollView.canMoveVertically) panelCenter.y = panel.cachedTransform.localPosition.y;
            SpringPanel.Begin(panel.cachedGameObject, panelCenter, 6f);

            if (onCenter != null)
                onCenter(tran.gameObject);
        }
    }

}
