/*
 * Keeps a small pool of item views over a shared LinkedList<object> of mail records inside an NGUI
 * scroll view, so that only a window of consecutive records has a live view. CacheInit binds once
 * to the parent panel and queues every child as an idle view. Init then resets the scroll, lays
 * views out from FirstNode with SortBasedOnScrollMovement, and calls WrapContent, which also runs
 * on every clip move. WrapContent moves views that drift past one edge to the other end, or brings
 * in an idle view first, so the order of mChildren follows consecutive nodes of the data list.
 * DeleteItem closes the gap a removed row leaves and refills it from either end, and setPosition
 * chains views along the scroll axis by their sizes and pivots.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MailWrapPanel : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
    private Transform mTrans;
    private UIPanel mPanel;
    protected UIScrollView mScroll;
    /// <summary>
    /// Set from the scroll view's movement in CacheScrollView, and used by WrapContent, setPosition
    /// and GetpivotValue to choose x or y as the scroll axis.
    /// </summary>
    private bool mHorizontal = false;
    /// <summary>
    /// Cache flag for mExtends, the summed itemsize of the active views; it is cleared whenever a
    /// view is added or moved so that getExtents sums again.
    /// </summary>
    private bool mCalculatedExtends = false;
    private int mExtends = 0;
    // 定义链表
    LinkedList<MailWrapItemBase> mChildren = new LinkedList<MailWrapItemBase>();
    /// <summary>
    /// Hidden, idle views. The queue is filled from the child transforms and from views dropped by
    /// a re-sort or a delete.
    /// </summary>
    Queue<MailWrapItemBase> mChildrenCatch = new Queue<MailWrapItemBase>();

    /// <summary>
    /// Ends of the data list as given by UpdateNode; DeleteItem may re-read them from the list when
    /// an end row is deleted.
    /// </summary>
    public LinkedListNode<object> FirstNode;
    public LinkedListNode<object> LatestNode;

    private bool hasCache = false;
    private bool iswraping = false;

    /// <summary>
    /// Binds at most once. If CacheScrollView fails, hasCache stays false, so the next call tries
    /// again. Subscribing OnMove to onClipMove is what makes scrolling drive WrapContent.
    /// </summary>
    void CacheInit()
    {
        if (!hasCache)
        {
            if (!CacheScrollView())
            {
                return;
            }
            if (mPanel != null)
            {
                mPanel.onClipMove += OnMove;
            }

            hasCache = true;
        }
    }

    /// <summary>
    /// The order matters: caching sets mTrans, mPanel and mScroll, which the other steps use. The
    /// reset puts the content back at the start before views are laid out from the origin.
    /// </summary>
    public void Init()
    {

        CacheInit();
        mScroll.ResetPosition();
        SortBasedOnScrollMovement();
        WrapContent();

    }

    /// <summary>
    /// Only stores the two ends and does no layout; views pick up the change on their next wrap, or
    /// when Init runs.
    /// </summary>
    public void UpdateNode(LinkedListNode<object> First, LinkedListNode<object> Latest)
    {
        this.FirstNode = First;
        this.LatestNode = Latest;

    }

    protected virtual void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    [ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement()
    {
        // Every active view goes back to the idle queue first, so the layout below always starts
        // from an empty mChildren.
        foreach (var temp in mChildren)
        {
            temp.gameObject.SetActive(false);
            mChildrenCatch.Enqueue(temp);
        }
        mChildren.Clear();
        int count1 = (FirstNode == null || FirstNode.List == null) ? 0 : FirstNode.List.Count;
        int count2 = 0;
        // When there are fewer records than idle views, only that many views are placed. Otherwise
        // the loop runs childCount times, and the dequeue below yields null once the queue is
        // empty. Example: 3 records and 8 idle views place 3 views; 20 records and 8 children run
        // 8 passes.
        if (count1 < mChildrenCatch.Count)
        {
            count2 = count1;
        }
        else
        {
            count2 = mTrans.childCount;
        }

        for (int x = 0; x < count2; ++x)
        {
            MailWrapItemBase go = mChildrenCatch.Count == 0 ? null : mChildrenCatch.Dequeue();

            // Add this child into the list
            
            LinkedListNode<MailWrapItemBase> baseitem = mChildren.Last;


            if (go != null)
            {
                go.gameObject.SetActive(true);
                 // Lets the item ask this panel to remove it through DeleteItem.
                 go.CallBack = DeleteItem;
                // The first view takes FirstNode at the local origin. Each later view takes the
                // record after the previous view's record and is chained after it on the scroll
                // axis.
                if (baseitem == null)
                {
                    go.UpdateItem(FirstNode);
                    go.mtransform.localPosition = Vector3.zero;
                }
                else if (baseitem.Value.Node.Next != null)
                {
                    go.UpdateItem(baseitem.Value.Node.Next);
                    setPosition(baseitem.Value, go, false);
                }
                mCalculatedExtends = false;
                mChildren.AddLast(go);
            }
        }

    }

    /// <summary>
    /// Looks up the UIPanel in the parents and its UIScrollView. It returns false when there is no
    /// scroll view or when the movement is neither horizontal nor vertical, and in that case no
    /// child is queued.
    /// </summary>
    protected bool CacheScrollView()
    {

        mTrans = transform;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel.GetComponent<UIScrollView>();
        if (mScroll == null)
        {
            return false;
        }
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        else
        {
            return false;
        }

        mChildrenCatch.Clear();

        // Every child's MailWrapItemBase is queued and the child is hidden, so the views start
        // idle until the layout activates them.
        for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
        {
            Transform t = mTrans.GetChild(i);

            mChildrenCatch.Enqueue(mTrans.GetChild(i).GetComponent<MailWrapItemBase>());
            t.gameObject.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// Recycles only while there are fewer views than records. A view lying more than half the
    /// summed view sizes from the panel centre is moved to the other end of the chain.
    /// </summary>
    public void WrapContent()
    {
        iswraping = true;
        bool isfinish = true;
        if (mChildren.Count < ((FirstNode == null || FirstNode.List == null) ? 0 : FirstNode.List.Count))
        {
            float extents = 0;
            extents = getExtents();
            // Half the summed row sizes: a row lying more than this from the panel centre
            // is treated as off screen. Rows of 100 units x 6 give 600, so the limit is ±300.
            extents *= 0.5f;
            // The panel's world corners are brought into this transform's space so that they
            // compare with the views' localPositions; corners 0 and 2 are opposite, so their
            // midpoint is the centre.
            Vector3[] wc = mPanel.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                Vector3 temp = wc[j];
                temp = mTrans.InverseTransformPoint(temp);
                wc[j] = temp;
            }
            Vector3 center = Vector3.Lerp(wc[0], wc[2], 0.5f);
            LinkedListNode<MailWrapItemBase> next = mChildren.First;
            int x = 0;
            // Runs a fixed number of passes, one per view. The next node is saved in temp before a
            // view is relinked, so each view is visited once.
            while(x <mChildren.Count)
            {
                x++;
                LinkedListNode<MailWrapItemBase> temp = next.Next;
                Transform t = next.Value.mtransform;
                // A positive value means the view lies toward the start side (left when
                // horizontal, above when vertical); a negative value means it lies past the far
                // end.
                float relative = mHorizontal ? center.x - t.localPosition.x : t.localPosition.y - center.y;
                // The view trails off the far end, so a record before the first view, if there is
                // one, is brought in at the front.
                if (relative < -extents)
                {
                    LinkedListNode<object> frontnode = mChildren.First.Value.Node.Previous;
                    if (frontnode!=null)
                    {
                        // An idle view is used first: it is placed before the first view, and the
                        // method returns after this one change. Later clip moves continue the
                        // work, so the pool grows before any visible view is reused.
                        if (mChildrenCatch.Count > 0)
                        {
                            MailWrapItemBase itemFirst = mChildrenCatch.Dequeue();
                            itemFirst.CallBack = DeleteItem;
                            itemFirst.gameObject.SetActive(true);
                            if (mChildren.Count > 0)
                            {
                                MailWrapItemBase first = mChildren.First.Value;
                                itemFirst.UpdateItem(first.Node.Previous);
                                setPosition(first, itemFirst, true);
                            }
                            else
                            {
                                itemFirst.UpdateItem(FirstNode);
                                itemFirst.mtransform.localPosition = Vector3.zero;
                            }
                            mCalculatedExtends = false;
                            mChildren.AddFirst(itemFirst);
                            iswraping = false;
                            return;
                        }

                        // Otherwise this off-screen view takes the previous record and is placed
                        // before the first view. AddFirst plus Remove relinks it at the head of
                        // mChildren.
                        next.Value.UpdateItem(frontnode);
                        setPosition(mChildren.First.Value, next.Value, true);
                        temp = next.Next;

                        MailWrapItemBase item = next.Value;
                        mChildren.AddFirst(item);
                        mChildren.Remove(next);
                        mCalculatedExtends = false;
                    }
                    else
                    {
                        // No record lies before the first view, so the start of the list has been
                        // reached.
                        isfinish = false;
                    }
                }
                else if (relative > extents)
                {
                    // The view passed the start edge, so the record after the last view, if there
                    // is one, is brought in at the end. This mirrors the branch above.
                    LinkedListNode<object> nextnode = mChildren.Last.Value.Node.Next;
                    if (nextnode!=null)
                    {
                        if (mChildrenCatch.Count > 0)
                        {
                            MailWrapItemBase itemFirst = mChildrenCatch.Dequeue();
                            itemFirst.CallBack = DeleteItem;
                            itemFirst.gameObject.SetActive(true);
                            if (mChildren.Count>0)
                            {
                                MailWrapItemBase last = mChildren.Last.Value;
                                itemFirst.UpdateItem(last.Node.Next);
                                setPosition(last, itemFirst, false);
                            }
                            else
                            {
                                itemFirst.UpdateItem(FirstNode);
                                itemFirst.mtransform.localPosition = Vector3.zero;
                            }
                            mCalculatedExtends = false;
                            mChildren.AddLast(itemFirst);
                            iswraping = false;
                            return;
                        }
                        next.Value.UpdateItem(nextnode);
                        setPosition(mChildren.Last.Value, next.Value, false);
                        temp = next.Next;

                        MailWrapItemBase item = next.Value;
                        mChildren.AddLast(item);
                        mChildren.Remove(next);
                        mCalculatedExtends = false;
                    }
                    else
                    {
                        // No record lies after the last view, so the end of the list has been
                        // reached.
                        isfinish = false;
                    }
                }
                next = temp;
            }
        }
        else
        {
            //用来判断加载的节点少的情况
            isfinish = false;
        }
        // Restriction turns on when a pass reached a list end or there was nothing to recycle, and
        // stays off otherwise.
        mScroll.restrictWithinPanel = !isfinish;
    }

  
    /// <summary>
    /// Sums itemsize over the active views as an int and keeps the sum until a layout change clears
    /// mCalculatedExtends.
    /// </summary>
    float getExtents()
    {
        if (!mCalculatedExtends)
        {
            mExtends = 0;
            foreach (var item in mChildren)
            {
                mExtends += item.itemsize;
            }
            mCalculatedExtends = true;
        }

        return mExtends;
    }

    public void DeleteItem(MailWrapItemBase item)
    {
        if (item!=null)
        {
            LinkedListNode<MailWrapItemBase> node = mChildren.Find(item);
            // When the first row is removed, FirstNode is re-read as the head of the data list
            // through the last view's node; the same is done for LatestNode through the first
            // view.
            if (node==mChildren.First)
            {
                if (mChildren.Last.Value.Node.List!=null)
                {
                    FirstNode = mChildren.Last.Value.Node.List.First;
                }
            }
            if (node==mChildren.Last)
            {
                if (mChildren.First.Value.Node.List != null)
                {
                    LatestNode= mChildren.First.Value.Node.List.Last;
                }
            }
          
            // The rows after the deleted one shift up: the next view takes the deleted view's
            // position, and each following view is chained after its predecessor.
            if (node.Next!=null)
            {
                node.Next.Value.mtransform.localPosition = item.mtransform.localPosition;
                for (LinkedListNode<MailWrapItemBase> next = node.Next; next.Next != null;next=next.Next)
                {
                    setPosition(next.Value, next.Next.Value, false);
                }
                // The freed view is reused. It takes the record after the last view and goes to
                // the end, or else the record before the first view and goes to the front; with
                // neither, it is hidden and queued.
                if (mChildren.Last.Value.Node.Next != null)
                {
                    item.UpdateItem(mChildren.Last.Value.Node.Next);
                    mChildren.Remove(item);
                    setPosition(mChildren.Last.Value, item, false);
                    mChildren.AddLast(item);
                }
                else if(mChildren.First.Value.Node.Previous != null)
                {
                    item.UpdateItem(mChildren.First.Value.Node.Previous);
                    mChildren.Remove(item);
                    setPosition(mChildren.First.Value, item,true);
                    mChildren.AddFirst(item);
                }
                else
                {
                    item.gameObject.SetActive(false);
                    mChildren.Remove(item);
                    mChildrenCatch.Enqueue(item);
                }
            }
            else
            {
                // The deleted row was the last view, so nothing shifts and the view simply goes
                // idle.
                item.gameObject.SetActive(false);
                mChildren.Remove(item);
                mChildrenCatch.Enqueue(item);
            }

            if (FirstNode.List==null)
            {
                Debug.Log("first");
            }
            if (LatestNode.List == null)
            {
                Debug.Log("Latest");
            }
            // The content shrank, so the bounds are recomputed and the scroll is snapped back
            // inside them at once, on the vertical axis only.
            mScroll.InvalidateBounds();
            mScroll.RestrictWithinBounds(true, false, true);
        }
    }

    /// <summary>
    /// Places cur directly before (isfront) or after targ along the scroll axis, using both pivots. Vertical,
    /// both top-pivoted, targ at y=0 with size 100: after gives y = 0 - (100*1 + cur.itemsize*0) =
    /// -100.
    /// </summary>
    public void setPosition(MailWrapItemBase targ,MailWrapItemBase cur,bool isfront)
    {
        Vector3 pos = targ.mtransform.localPosition;
        // Front case worked out: horizontal, both views Left-pivoted (value 1), targ at x=0 with
        // size 80, cur size 60, gives x = 0 - (80*0 + 60*1) = -60, so cur's right edge meets
        // targ's left edge.
        if (isfront)
        {
            float targ_value = 1.0f- GetpivotValue(targ.pivot);
            float cur_value = GetpivotValue(cur.pivot);
            if (mHorizontal)
            {
                pos.x -= (targ.itemsize * targ_value + cur.itemsize * cur_value);
            }
            else
            {
                pos.y += (targ.itemsize * targ_value + cur.itemsize * cur_value);
            }
         }
        else
        {
            float targ_value = GetpivotValue(targ.pivot);
            float cur_value = 1.0f - GetpivotValue(cur.pivot);
            if (mHorizontal)
            {
                pos.x += (targ.itemsize * targ_value + cur.itemsize * cur_value);
            }
            else
            {
                pos.y -= (targ.itemsize * targ_value + cur.itemsize * cur_value);
            }
        }
        cur.mtransform.localPosition = pos;
    }

    /// <summary>
    /// Returns the share of an item's size that lies past its pivot in the scroll direction: 1 for
    /// a left pivot (horizontal) or a top pivot (vertical), 0.5 for Center, and 0 for any other
    /// pivot.
    /// </summary>
    private float GetpivotValue(UIWidget.Pivot pivot)
    {
        float value = 0;
        if (mHorizontal)
        {
            if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.TopLeft)
            {
                value = 1.0f;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                value = 0.5f;
            }
            else
            {
                value = 0f;
            }
        }
        else
        {
            if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.TopRight)
            {
                value = 1.0f;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                value = 0.5f;
            }
            else
            {
                value = 0;
            }
        }


        return value;
    }
}
