/*
 * Gives UI panels and renderers a shared sort order by Depth, then SubDepth. The panel wrapper
 * reads Depth and SubDepth from the panel's sortingOrder and depth. The renderer wrapper reads
 * Depth from sortingOrder and reports SubDepth as 0. Setting Depth on either wrapper shifts
 * sortingOrder by the change from the last value set, so the object's own base order is kept.
 */
using UnityEngine;
using System;

public abstract class DepthBase : IComparable
{
    public virtual int Depth { get; set; }
    public virtual int SubDepth { get; set; }

    public int CompareTo(object obj)
    {
        // The argument must be a DepthBase, because any other type fails this cast.
        DepthBase value = (DepthBase)obj;
        if (value.Depth != this.Depth)
        {
            return this.Depth - value.Depth;
        }
        else
        {
            return this.SubDepth - value.SubDepth;
        }
    }
}

public sealed class UIPanelDepth : DepthBase
{
    private UIPanel m_panel;

    private int m_orgDepth;

    public UIPanelDepth(UIPanel panel)
    {
        this.m_panel = panel;
    }

    public override int Depth
    {
        get
        {
            return this.m_panel.sortingOrder;
        }
        set
        {
            if (this.m_orgDepth == value) {
                return;
            }

            // m_orgDepth starts at 0. Setting Depth to 5 adds 5 to sortingOrder, and a later set
            // to 8 adds only 3. The getter returns the full sortingOrder, not the value set.
            this.m_panel.sortingOrder += value - this.m_orgDepth;
            this.m_orgDepth = value;
        }
    }

   public override int SubDepth
    {
        get
        {
            return this.m_panel.depth;
        }
        set
        {
            this.m_panel.depth = value;
        }
    }
}

public sealed class RendererDepth: DepthBase
{
    private Renderer m_renderer;

    private int m_orgDepth;

    public RendererDepth(Renderer renderer)
    {
        this.m_renderer = renderer;
    }

    public override int Depth
    {
        get
        {
            return this.m_renderer.sortingOrder;
        }
        set
        {

            if (this.m_orgDepth == value) {
                return;
            }

            this.m_renderer.sortingOrder += value - this.m_orgDepth;
            this.m_orgDepth = value;
        }
    }

    /// <summary>
    /// The getter always returns 0. The setter comes from the base auto-property and does not
    /// affect reads.
    /// </summary>
    public override int SubDepth
    {
        get
        {
            return 0;
        }
    }
}
