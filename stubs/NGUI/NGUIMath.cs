// Stand-in for NGUI's NGUIMath: widget bounds and the spring easing that src/ calls.
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, trans);
    }

    /// <summary>Bounds of the active widgets under content, in relativeTo's space (empty at the origin if none).</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
        {
            if (!w.enabled)
                continue;
            foreach (Vector3 corner in w.worldCorners)
            {
                Vector3 p = relativeTo.InverseTransformPoint(corner);
                if (!any)
                    b = new Bounds(p, Vector3.zero);
                else
                    b.Encapsulate(p);
                any = true;
            }
        }
        return b;
    }

    /// <summary>How far a moving thing goes during deltaTime as velocity decays at strength per second;
    /// velocity is left decayed.</summary>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        deltaTime = Mathf.Min(deltaTime, 1f);
        float keep = System.MathF.Exp(-strength * deltaTime);
        Vector3 moved = velocity * ((1f - keep) / strength);
        velocity *= keep;
        return moved;
    }
}
