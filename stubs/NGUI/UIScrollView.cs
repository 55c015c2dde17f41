// Stand-in for NGUI's UIScrollView: drags move the content and shift the panel's clip region by the same amount.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;
    public float momentumAmount = 35f;
    public Vector3 currentMomentum = Vector3.zero;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    private UIPanel mPanel;
    private Bounds mBounds;
    private bool mCalculatedBounds;
    private bool mDragStarted;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
                mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    /// <summary>Bounds of the widgets below, in this object's space (kept until InvalidateBounds).</summary>
    public Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
            }
            return mBounds;
        }
    }

    public void InvalidateBounds() { mCalculatedBounds = false; }

    /// <summary>Content and clip region move together, so the content shows moved by relative.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
        }
    }

    /// <summary>The position changed from outside: bounds are worked out again.</summary>
    public void UpdatePosition() { InvalidateBounds(); }

    /// <summary>Clip region edges in this object's space: left, right, bottom, top.</summary>
    private Vector4 ClipEdges()
    {
        Vector4 r = panel.finalClipRegion;
        Vector2 s = panel.clipping == UIDrawCall.Clipping.SoftClip ? panel.clipSoftness : Vector2.zero;
        return new Vector4(r.x - r.z * 0.5f + s.x, r.x + r.z * 0.5f - s.x, r.y - r.w * 0.5f + s.y, r.y + r.w * 0.5f - s.y);
    }

    /// <summary>Scrolls back to the start: the top (and left) of the content at the top (and left) of the view.</summary>
    public void ResetPosition()
    {
        InvalidateBounds();
        Bounds b = bounds;
        if (panel == null || b.size == Vector3.zero)
            return;
        Vector4 e = ClipEdges();
        Vector3 offset = Vector3.zero;
        if (canMoveHorizontally)
            offset.x = e.x - b.min.x;
        if (canMoveVertically)
            offset.y = e.w - b.max.y;
        MoveRelative(offset);
        currentMomentum = Vector3.zero;
    }

    /// <summary>Moves the content back inside the view where it was dragged past an edge; true if it moved.</summary>
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (panel == null)
            return false;
        Bounds b = bounds;
        Vector4 e = ClipEdges();
        Vector3 offset = Vector3.zero;
        if (horizontal)
            offset.x = Constrain(b.min.x, b.max.x, e.x, e.y);
        if (vertical)
            offset.y = Constrain(b.min.y, b.max.y, e.z, e.w);
        if (offset.sqrMagnitude < 0.01f)
            return false;
        if (instant)
            MoveRelative(offset);
        else
            SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    /// <summary>Offset that keeps content [min,max] over the view [lo,hi]: content larger than the view may not
    /// leave a gap at either edge; smaller content is only pushed back where it went past an edge.</summary>
    private static float Constrain(float min, float max, float lo, float hi)
    {
        float over = (max - min) - (hi - lo);
        if (over > 0f)
        {
            lo -= over;
            hi += over;
        }
        return min < lo ? lo - min : max > hi ? hi - max : 0f;
    }

    /// <summary>Press and release from UIDragScrollView; a release after a drag ends it.</summary>
    public void Press(bool pressed)
    {
        if (pressed)
        {
            currentMomentum = Vector3.zero;
            return;
        }
        if (restrictWithinPanel)
            RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
        if (mDragStarted)
        {
            mDragStarted = false;
            if (onDragFinished != null)
                onDragFinished();
        }
    }

    /// <summary>A drag by delta, kept to the axes this view moves along.</summary>
    public void Drag(Vector2 delta)
    {
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null)
                onDragStarted();
        }
        Vector3 offset = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f, 0f);
        currentMomentum = offset * (0.01f * momentumAmount);
        MoveRelative(offset);
    }
}
