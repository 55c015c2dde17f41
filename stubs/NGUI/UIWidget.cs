// Stand-in for NGUI's UIWidget: size, pivot, depth and colour kept as state; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    /// <summary>The texture drawn (kept only; nothing is drawn).</summary>
    public Texture mainTexture;

    /// <summary>The material drawn with (kept only).</summary>
    public Material material;

    /// <summary>The panel that holds this widget, found when the widget is enabled.</summary>
    public UIPanel panel;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }
    public virtual int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }
    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    /// <summary>Pivot as fractions of the size: (0,0) bottom left to (1,1) top right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
        }
    }

    /// <summary>Corners in local space: bottom left, top left, top right, bottom right.</summary>
    public Vector3[] localCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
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

    protected virtual void OnEnable()
    {
        panel = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    protected virtual void OnDisable()
    {
        panel = null;
    }

    /// <summary>Snaps the position to whole units, as a pixel-perfect widget sits.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}
