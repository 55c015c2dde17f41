/*
 * Shows the index range minIndex to maxIndex under an NGUI scroll view using a small pool of
 * reusable child entries. Awake finds the parent UIPanel and its UIScrollView, puts every child
 * into the idle queue and hooks the panel's clip-move callback, which by default runs WrapContent.
 * Active entries sit in a linked list ordered by realindex. WrapContent first pulls one pooled
 * entry per call into that list, then moves any entry more than half the total length from the
 * view centre to the other end with the next or previous index. setPosition places each entry
 * flush against a neighbour using both pivots, and Init or Jumplast rebuild the layout from the
 * start index or from the end, so UpdateIndex is expected before either.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//这样会淡化scrollview继承的回弹功能
public class CustomWrapPanel : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    /// <summary>
    /// Inclusive upper bound of the index range. With the Awake values of 0 and -1 the range holds
    /// no index, so WrapContent does nothing until UpdateIndex is called.
    /// </summary>
    public int maxIndex = -1;

    public int minIndex = 0;

    /// <summary>
    /// Index given to the first entry when SortBasedOnScrollMovement rebuilds the list; the
    /// two-argument UpdateIndex sets it to minIndex.
    /// </summary>
    public int mdefultInitIndex = 0;

    /// <summary>
    /// Active entries in display order: the first holds the lowest realindex, and each next node is
    /// one higher and placed after it.
    /// </summary>
    private LinkedList<CustomWrapPanelItemBase> mChildren = new LinkedList<CustomWrapPanelItemBase>();

    /// <summary>
    /// Inactive entries waiting to be reused. It is filled from the children in CacheScrollView and
    /// refilled each time SortBasedOnScrollMovement empties the active list.
    /// </summary>
    private Queue<CustomWrapPanelItemBase> mChildrenCatch = new Queue<CustomWrapPanelItemBase>();

    private  Transform mTrans;

    private UIPanel mPanel;

    protected UIScrollView mScroll;
    //true=横向
    //false=竖向
    private bool mHorizontal = false;

    /// <summary>
    /// Cleared whenever entries are added or reindexed, so that getExtents sums the sizes again.
    /// </summary>
    private  bool mCalculatedExtends = false;

    private  int mExtends = 0;

    /// <summary>
    /// Panel position and clip offset captured in Awake, with z dropped, so that Init can return
    /// the view to where it started.
    /// </summary>
    private Vector3 defultPos;

    private Vector3 defultoffset;

    /// <summary>
    /// Blocks WrapContent from running again while a pass is still in progress, for example through
    /// OnMove.
    /// </summary>
    private bool iswraping = false;

    //不支持动力学震荡

    protected  virtual void Awake()
    {
        maxIndex = -1;
        minIndex = 0;

        // Unless the scroll view moves strictly horizontally or vertically, no clip callback is
        // hooked and the panel stays inert.
        if (!CacheScrollView())
        {
            return;
        }

        if (mPanel != null)
        {
            mPanel.onClipMove = OnMove;
            defultoffset = new Vector2(mPanel.clipOffset.x, mPanel.clipOffset.y);
            defultPos = new Vector3(mPanel.cachedTransform.localPosition.x, mPanel.cachedTransform.localPosition.y);
        }
    }


    /// <summary>
    /// Resets the panel to its Awake placement, rebuilds the active list from mdefultInitIndex,
    /// then runs one wrap pass.
    /// </summary>
    public  void Init() {
        mPanel.cachedTransform.localPosition = defultPos;
        mPanel.clipOffset = defultoffset;
        SortBasedOnScrollMovement();
        WrapContent();
    }

    public void UpdateIndex(int min, int max, int defultIndex)
    {

        minIndex = min;
        maxIndex = max;
        mdefultInitIndex = defultIndex;
    }

    public void UpdateIndex(int min, int max)
    {
        minIndex = min;
        maxIndex = max;
        mdefultInitIndex = minIndex;
    }

    protected virtual  void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    [ContextMenu("Sort Based on Scroll Movement")]
    public  void SortBasedOnScrollMovement()
    {
        // All active entries return to the pool first, so the rebuild always starts from an empty
        // list.
        foreach (var item in mChildren)
        {
            item.gameObject.SetActive(false);
            item.gameObject.name = "item";
            mChildrenCatch.Enqueue(item);
        }
        mChildren.Clear();

        // Entries needed from the start index to the end. For example, maxIndex 9 and start 3 give
        // 7. If the pool holds more than 7, only 7 are taken; otherwise the loop runs childCount
        // times and skips iterations once the pool is empty.
        int initcount = maxIndex - mdefultInitIndex + 1;
        int last = 0;
        if (initcount < mChildrenCatch.Count)
        {
            last = initcount;
        }
        else
        {
            last = mTrans.childCount;
        }
        for (int i = 0; i < last; i++)
        {
            Transform t = mChildrenCatch.Count == 0 ? null : mChildrenCatch.Dequeue().transform;
            { 
                LinkedListNode<CustomWrapPanelItemBase> mchild = mChildren.Last;
                if (t != null)
                {
                    t.gameObject.SetActive(true);
                    // The first entry gets the start index at the local origin. Each later entry
                    // takes the previous index plus one and is placed after the previous entry.
                    if (mchild == null)
                    {
                        t.GetComponent<CustomWrapPanelItemBase>().UpdateItem(mdefultInitIndex);
                        t.localPosition = Vector3.zero;
                    }
                    else
                    {
                        t.GetComponent<CustomWrapPanelItemBase>().UpdateItem(mchild.Value.realindex + 1);
                        setPosition(mchild.Value, t.GetComponent<CustomWrapPanelItemBase>(), false);
                    }
                    mCalculatedExtends = false;

                    mChildren.AddLast(t.GetComponent<CustomWrapPanelItemBase>());
                }
            }
        }
    }

    public void Jumplast()
    {
        // When the content is shorter than the clipped length it cannot be aligned to the end,
        // so only a normal wrap runs.
        float distanceToTravel = mHorizontal ? mPanel.finalClipRegion.z : mPanel.finalClipRegion.w;
        // Bounds are refreshed so that the measured content size reflects the current entries.
        mScroll.InvalidateBounds();
        float availableDistance = mHorizontal ? mScroll.bounds.size.x : mScroll.bounds.size.y;

        if (availableDistance < distanceToTravel)
        {
            WrapContent();
            return;
        }
        // Walks the list backwards from the last node. The first step anchors the tail to the
        // panel edge, and each later step places the entry directly in front of the node after it.
        var mchild = mChildren.Last;
        for (int i = 0; i < mChildren.Count; i++)
        {
            // Fills from the tail backwards so the last entry shows maxIndex and sits at the
            // bottom or right edge of the panel.
            mchild.Value.UpdateItem(maxIndex - i);
            //如果是第一个则直接设置偏移量
            if (i == 0)
            {
                // NGUI lists the corners as bottom-left, top-left, top-right, bottom-right, so the
                // chosen midpoint is the centre of the right edge when horizontal and of the
                // bottom edge when vertical.
                Vector3[] v = mPanel.localCorners;
                Vector3 cen = mHorizontal ? Vector3.Lerp(v[2], v[3], 0.5f) : Vector3.Lerp(v[0], v[3], 0.5f);
                // Shifts by the entry's pivot fraction so its trailing edge, not its pivot, meets
                // the panel's trailing edge.
                if (mHorizontal)
                    cen.x = cen.x - mchild.Value.itemsize * GetpivotValue(mchild.Value.pivot);
                else
                    cen.y = cen.y + mchild.Value.itemsize * GetpivotValue(mchild.Value.pivot);
                mchild.Value.mtransform.localPosition = cen;
            }
            else
            {
                setPosition(mchild.Next.Value, mchild.Value, true);
            }
            mchild = mchild.Previous;
        }
        if (mChildren == null || mChildren.Count == 0 || mChildrenCatch == null)
            Debug.Log("sdddddd");
        // Spare pooled entries are then added above the first until minIndex is reached or the pool
        // is empty.
        while (mChildren.First.Value.realindex > minIndex && mChildrenCatch.Count > 0)
        {
            CustomWrapPanelItemBase mmchild = mChildrenCatch.Dequeue();
            mmchild.gameObject.SetActive(true);
            CustomWrapPanelItemBase last = mChildren.First.Value;
            mmchild.UpdateItem(last.realindex - 1);
            setPosition(last, mmchild, true);
            mChildren.AddFirst(mmchild);
            mCalculatedExtends = false;
        } 

        // Lets the scroll view pull the content back inside the panel after the jump.
        mScroll.restrictWithinPanel = true;
    }

    //缓存滚动视图信息
    protected bool CacheScrollView()
    {
        // Takes the nearest UIPanel above this object. The movement setting of its scroll view
        // decides whether layout uses x or y.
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
        // Each child is queued as a pool entry and deactivated, so nothing is visible until a sort
        // or wrap activates it.
        for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
        {
            Transform trans = mTrans.GetChild(i);
            mChildrenCatch.Enqueue(mTrans.GetChild(i).GetComponent<CustomWrapPanelItemBase>());
            trans.gameObject.SetActive(false);
        }
        return true;
    }

    /// <summary>
    /// 重新包装视图中的所有内容 
    /// </summary>
    public  void WrapContent()
    {
        #region 当前功能判定
        if (iswraping)
            return;
        iswraping = true;
        bool updateScrollbars = true;

        // Wrapping only happens while fewer entries are active than there are indices. Once the
        // whole range fits, updateScrollbars is cleared and the scroll view's own restriction
        // takes over.
        if (mChildren.Count < maxIndex - minIndex + 1)
        {
            // While the pool is not empty, each call dequeues one entry and returns without
            // recycling. The entry goes after the last entry if that is below maxIndex, otherwise
            // before the first if that is above minIndex.
            if (mChildrenCatch.Count > 0)
            {
                Transform mmchild = mChildrenCatch.Dequeue().transform;
                mmchild.gameObject.SetActive(true);
                if (mChildren.Count > 0)
                {
                    CustomWrapPanelItemBase last = mChildren.Last.Value;
                    CustomWrapPanelItemBase first = mChildren.First.Value;
                    if (last.realindex < maxIndex)
                    {
                        mmchild.GetComponent<CustomWrapPanelItemBase>().UpdateItem(last.realindex + 1);
                        setPosition(last, mmchild.GetComponent<CustomWrapPanelItemBase>(), false);
                        mChildren.AddLast(mmchild.GetComponent<CustomWrapPanelItemBase>());
                    }
                    else if (first.realindex > minIndex)
                    {
                        mmchild.GetComponent<CustomWrapPanelItemBase>().UpdateItem(first.realindex - 1);
                        setPosition(first, mmchild.GetComponent<CustomWrapPanelItemBase>(), true);
                        mChildren.AddFirst(mmchild.GetComponent<CustomWrapPanelItemBase>());
                    }
                }
                else
                {
                    // With no active entry the first one always shows minIndex, not
                    // mdefultInitIndex.
                    mmchild.GetComponent<CustomWrapPanelItemBase>().UpdateItem(minIndex);
                    mmchild.localPosition = Vector3.zero;
                    mChildren.AddFirst(mmchild.GetComponent<CustomWrapPanelItemBase>());
                }
                mCalculatedExtends = false;
                iswraping = false;
                return;
            }

            // Half the summed sizes is the recycle distance. For example, six entries of 100 give
            // 300, so an entry more than 300 from the view centre moves to the other end.
            float extents = 0;
            extents = getExtents();
            extents = (extents * 0.5f);

            // 是当前视口的世界坐标
            Vector3[] v = mPanel.worldCorners;
            for (int i = 0; i < 4; ++i)
            {
                Vector3 w = v[i];
                // Brings the corners into this object's local space so they compare directly with
                // the entries' localPosition values.
                w = mTrans.InverseTransformPoint(w);
                v[i] = w;
            }
            // 对应的是原生的clipRegion.xy    这个panel 窗口的局部中心位置  因为panel的变化是wrap这个gameobject的变化引起的
            Vector3 uivCenter = Vector3.Lerp(v[0], v[2], 0.5f);

            LinkedListNode<CustomWrapPanelItemBase> mfirstnode = mChildren.First;
            LinkedListNode<CustomWrapPanelItemBase> mmchildnext;
            for (int i = 0; i < mChildren.Count; i = i + 1)
            {
                // The following node is saved first, because moving the current node to an end of
                // the list changes its Next.
                mmchildnext = mfirstnode.Next;
                Transform t = mfirstnode.Value.mtransform;
                // dis is positive when the entry lies before the centre in scroll order (left of
                // it, or above it) and negative when it lies after.
                float dis = mHorizontal ? (uivCenter.x - (t.localPosition.x)) : ((t.localPosition.y) - uivCenter.y);
                // An entry far past the trailing side becomes the new first entry, with the first
                // index minus one.
                if (dis < -extents)
                {

                    //第一个减1的realindex
                    int fr = mChildren.First.Value.realindex - 1;
                    // fr must lie inside [minIndex, maxIndex], and a single-index range always
                    // passes. For example, with minIndex 0 and the first entry at 0, fr is -1 and
                    // fails. The entry then stays where it is, and the scroll view is restricted.
                    if (minIndex == maxIndex | (minIndex <= fr && fr <= maxIndex))
                    {
                        mfirstnode.Value.UpdateItem(fr);
                        setPosition(mChildren.First.Value, mfirstnode.Value, true);
                        mmchildnext = mfirstnode.Next;
                        CustomWrapPanelItemBase mt = mfirstnode.Value;
                        // Adding the value as a new first node and removing the old node moves it
                        // without changing the list length.
                        mChildren.AddFirst(mt);
                        mChildren.Remove(mfirstnode);
                        mCalculatedExtends = false;
                    }
                    else
                    {
                        updateScrollbars = false;
                    }
                }
                else if (dis > extents)
                {
                    //最后一个加1的realindex
                    int ls = mChildren.Last.Value.realindex + 1;
                    // A next index still below minIndex means the shown indices lie entirely
                    // before the range, so the layout is rebuilt from the end.
                    if (ls < minIndex)
                    {
                        Jumplast();
                        iswraping = false;
                        return;
                    }
                    if (minIndex == maxIndex | (minIndex <= ls && ls <= maxIndex))
                    {
                        mfirstnode.Value.UpdateItem(ls);
                        setPosition(mChildren.Last.Value, mfirstnode.Value, false);
                        mmchildnext = mfirstnode.Next;
                        CustomWrapPanelItemBase mmt = mfirstnode.Value;
                        mChildren.AddLast(mmt);
                        mChildren.Remove(mfirstnode);
                        mCalculatedExtends = false;
                    }
                    else
                    {
                        updateScrollbars = false;
                    }
                }
                mfirstnode = mmchildnext;
            }
        }
        else
        {
            updateScrollbars = false;
        }
        #endregion

        // Restriction is on when any range check failed during this pass or when the whole range
        // fits. It stays off while recycling can continue.
        mScroll.restrictWithinPanel = !updateScrollbars;
        iswraping = false;
    }

    //获得长度
    private  float getExtents()
    {
        // Sums itemsize over the active entries, for example 5 entries of 20 give 100. The total
        // is reused until mCalculatedExtends is cleared.
        if (!mCalculatedExtends)
        {
            mExtends = 0;
            foreach (CustomWrapPanelItemBase item in mChildren)
            {
                mExtends = (mExtends + item.itemsize);
            }
            mCalculatedExtends = true;
        }
        return mExtends;
    }

    /// <summary>
    /// Places cur directly beside targ along the scroll axis, before it (left or above) when
    /// isfront is set, otherwise after it. Example, vertical, both pivots Center, sizes 20 and 40,
    /// after: y becomes targ.y - 20*0.5 - 40*0.5 = targ.y - 30.
    /// </summary>
    public void setPosition(CustomWrapPanelItemBase targ,CustomWrapPanelItemBase  cur,bool isfront)
    {
        Vector3 targe = targ.mtransform.localPosition;
        if (isfront)
        {
            float targv = 1 - GetpivotValue(targ.pivot);
            float curv = GetpivotValue(cur.pivot);
            if (mHorizontal)
                targe.x = targe.x - targ.itemsize * targv - cur.itemsize * curv;
            else
                targe.y = targe.y + targ.itemsize * targv + cur.itemsize * curv;
        }
        else
        {
            float targv = GetpivotValue(targ.pivot);

            float curv = 1-GetpivotValue(cur.pivot);

            if (mHorizontal)
                targe.x = targe.x + targ.itemsize * targv + cur.itemsize * curv;
            else
                targe.y = targe.y - targ.itemsize * targv - cur.itemsize * curv;
        }
        cur.mtransform.localPosition = targe;
    }

    /// <summary>
    /// 获取轴points的地方
    /// </summary>
    /// <param name="pivot"></param>
    /// <returns></returns>
    private float GetpivotValue(UIWidget.Pivot pivot)
    {
        // The result is the fraction of an entry's size lying right of, or below, its pivot.
        // Left-side or top-side pivots give 1, Center gives 0.5, and any other pivot gives 0.
        float addvalue = 0;
        if (mHorizontal) {
            if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.TopLeft)
            {
                addvalue = 1;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                addvalue = 0.5f;
            }
            else {
                addvalue = 0;
            }
        }
        else {
            if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.TopRight)
            {
                addvalue = 1;
            }
            else if (pivot == UIWidget.Pivot.Center)
            {
                addvalue = 0.5f;
            }
            else
            {
                addvalue = 0;
            }
        }
        return addvalue;
    }

    public Transform FindNx(CustomWrapPanelItemBase b) {

        // Linear search; null is returned when b is not active or has no neighbour on that side.
        LinkedListNode<CustomWrapPanelItemBase> node=mChildren.Find(b);
        if (node != null && node.Next != null) {
            return node.Next.Value.transform;
        }
        return null;
    }

    public Transform FindPr(CustomWrapPanelItemBase b)
    {

        LinkedListNode<CustomWrapPanelItemBase> node = mChildren.Find(b);
        if (node != null && node.Previous!= null)
        {
            return node.Previous.Value.transform ;
        }
        return null;
    }
}

/// <summary>
/// Base class for pooled entries. The panel reads itemsize and pivot for layout and realindex for
/// index chaining. Because realindex can only be set here, overrides of UpdateItem need the base
/// call.
/// </summary>
public class CustomWrapPanelItemBase : MonoBehaviour
{
    public static int RealIndex = 0;

    private Transform mtran;
    [HideInInspector]
    public int itemsize = 20;

    public UIWidget.Pivot pivot;

    public Transform mtransform
    {
        get
        {
            // The transform is looked up once and then cached.
            if (mtran == null)
            {
                mtran = this.transform;
            }
            return mtran;
        }
    }

    public int realindex { get; private set; }//存储/包装索引

    /// <summary>
    /// 子类继承
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public virtual void UpdateItem(int index)
    {
        realindex = index;
    }
}
