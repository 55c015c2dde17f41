// Stand-in for NGUI's UIPanel: depth, alpha, sorting and the clip region that scroll views move.
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public int sortingOrder;
    public int startingRenderQueue = 3000;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipSoftness = new Vector2(4f, 4f);
    /// <summary>Clip centre (x, y) and size (z, w) before scrolling.</summary>
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 400f);

    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth;
    [SerializeField] private Vector2 mClipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }

    /// <summary>Setting it (as a scroll view does) tells onClipMove.</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            mClipOffset = value;
            if (onClipMove != null)
                onClipMove(this);
        }
    }

    /// <summary>The visible region in the panel's space; the screen when the panel does not clip.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            if (clipping == UIDrawCall.Clipping.None)
                return new Vector4(0f, 0f, Screen.width, Screen.height);
            return new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w);
        }
    }

    public Vector2 GetViewSize()
    {
        Vector4 r = finalClipRegion;
        return new Vector2(r.z, r.w);
    }

    /// <summary>Corners of the visible region: bottom left, top left, top right, bottom right.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = r.x + r.z * 0.5f, y1 = r.y + r.w * 0.5f;
            return new[] { new Vector3(x0, y0, 0), new Vector3(x0, y1, 0), new Vector3(x1, y1, 0), new Vector3(x1, y0, 0) };
        }
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; i++)
                c[i] = transform.TransformPoint(c[i]);
            return c;
        }
    }

    /// <summary>Binds every widget below (the nearest panel wins) to this panel again.</summary>
    public void SetDirty()
    {
        foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
            if (NGUITools.FindInParents<UIPanel>(w.gameObject) == this)
                w.panel = this;
    }
}
