// Stand-in for NGUI's UITable: Reposition stacks the children by the size of their widgets.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UIWidgetContainer
{
    /// <summary>Cells per row; 0 puts every child on one row.</summary>
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;

    void Start() { Reposition(); }

    /// <summary>Each column is as wide as its widest child, each row as high as its highest.</summary>
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
                list.Add(t);
        }
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        Bounds[] bounds = new Bounds[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[(list.Count + cols - 1) / cols];
        for (int i = 0; i < list.Count; i++)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
        }
        float y = 0f;
        for (int row = 0; row < rowHeight.Length; row++)
        {
            float x = 0f;
            for (int c = 0; c < cols && row * cols + c < list.Count; c++)
            {
                int i = row * cols + c;
                Vector3 p = list[i].localPosition;
                list[i].localPosition = new Vector3(x + padding.x - bounds[i].min.x, y - padding.y - bounds[i].max.y, p.z);
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[row] + padding.y * 2f;
        }
    }
}
