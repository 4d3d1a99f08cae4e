// Stand-in for NGUI (2.x): NGUIMath, the interface's arithmetic: widget bounds and spring damping.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>The bounds of every active widget below trans, in trans's own space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

    /// <summary>The bounds of every active widget below child, in root's space; empty at the origin when there is none.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        bool any = false;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>(false))
        {
            if (!w.enabled) continue;
            Vector2 size = w.relativeSize;
            Vector2 offset = w.pivotOffset;
            float x0 = offset.x * size.x;
            float x1 = (offset.x + 1f) * size.x;
            float y0 = (offset.y - 1f) * size.y;
            float y1 = offset.y * size.y;
            Transform wt = w.cachedTransform;
            Vector3[] corners =
            {
                new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y0, 0f), new Vector3(x1, y1, 0f),
            };
            foreach (Vector3 c in corners)
            {
                Vector3 p = root.InverseTransformPoint(wt.TransformPoint(c));
                if (!any)
                {
                    min = p;
                    max = p;
                    any = true;
                }
                else
                {
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
                }
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    /// <summary>Slows the velocity down over deltaTime at the given strength and returns how far it carried in that time.</summary>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        if (strength <= 0f) return velocity * deltaTime;
        float keep = (float)System.Math.Exp(-strength * deltaTime);
        Vector3 offset = velocity * ((1f - keep) / strength);
        velocity *= keep;
        return offset;
    }
}
