// Stand-in for NGUI's UIWrapContent: a few rows stand for a long list; rows that leave the view wrap to the
// other end and onInitializeItem fills each with its real index (0, 1, 2... horizontally; 0, -1, -2... vertically).
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    /// <summary>Range of real indices; equal values mean no limit.</summary>
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    private readonly List<Transform> mChildren = new List<Transform>();
    private UIScrollView mScroll;
    private UIPanel mPanel;
    private bool mHorizontal;
    /// <summary>From the panel's centre to the middle of the rows as first laid out: a prefab places the view over the
    /// list's start, so no row of the first layout lies beyond the strip's half and row 0 stays the first.</summary>
    private Vector3 mCenterOffset;

    void Start()
    {
        SortBasedOnScrollMovement();
        if (mPanel != null)
            mPanel.onClipMove += OnMove;
    }

    private void OnMove(UIPanel panel) { WrapContent(false); }

    private bool CacheScrollView()
    {
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (mScroll == null)
            return false;
        mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        return true;
    }

    /// <summary>Orders the rows by their position along the scroll axis, then lays them out again.</summary>
    public void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView())
            return;
        CollectChildren();
        if (mHorizontal)
            mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else
            mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        ResetChildPositions();
    }

    /// <summary>Orders the rows by name, then lays them out again.</summary>
    public void SortAlphabetically()
    {
        if (!CacheScrollView())
            return;
        CollectChildren();
        mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        ResetChildPositions();
    }

    private void CollectChildren()
    {
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; i++)
            mChildren.Add(transform.GetChild(i));
    }

    private void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
        }
        float middle = (mChildren.Count - 1) * itemSize * 0.5f;
        mCenterOffset = (mHorizontal ? new Vector3(middle, 0f, 0f) : new Vector3(0f, -middle, 0f)) - PanelCenter();
        WrapContent(true);
    }

    /// <summary>The centre of the panel's clip region in this object's space.</summary>
    private Vector3 PanelCenter()
    {
        if (mPanel == null)
            return Vector3.zero;
        Vector4 r = mPanel.finalClipRegion;
        return transform.InverseTransformPoint(mPanel.transform.TransformPoint(new Vector3(r.x, r.y, 0f)));
    }

    private int RealIndex(Transform t)
    {
        return mHorizontal ? Mathf.RoundToInt(t.localPosition.x / itemSize) : Mathf.RoundToInt(t.localPosition.y / itemSize);
    }

    private bool InRange(int realIndex)
    {
        return minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex);
    }

    /// <summary>Moves rows more than half the strip away from the view's centre to the other end (within
    /// the index range); fills the rows that moved, or all of them.</summary>
    private void WrapContent(bool fillAll)
    {
        if (mPanel == null || mChildren.Count == 0)
            return;
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector3 center = PanelCenter() + mCenterOffset;
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            float distance = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
            float shift = distance < -extents ? extents * 2f : distance > extents ? -extents * 2f : 0f;
            bool moved = false;
            if (shift != 0f)
            {
                Vector3 p = t.localPosition;
                Vector3 to = mHorizontal ? new Vector3(p.x + shift, p.y, p.z) : new Vector3(p.x, p.y + shift, p.z);
                moved = InRange(mHorizontal ? Mathf.RoundToInt(to.x / itemSize) : Mathf.RoundToInt(to.y / itemSize));
                if (moved)
                    t.localPosition = to;
            }
            if ((fillAll || moved) && onInitializeItem != null)
                onInitializeItem(t.gameObject, i, RealIndex(t));
        }
    }
}
