/*
 * Walks a transform hierarchy depth first, the node itself before its children, and stops at the
 * first node for which the visitor returns a transform, which it returns (null if none does).
 */
using UnityEngine;

public class CommonUtility
{
    public delegate Transform NodeVisitor(Transform tr);

    public static Transform ForeachAllNodes(Transform root, NodeVisitor visitor)
    {
        return ForeachSystemAllNodes(root, tr => visitor(tr));
    }

    public static Transform ForeachSystemAllNodes(Transform root, System.Func<Transform, Transform> visitor)
    {
        if (root == null)
        {
            return null;
        }

        Transform found = visitor(root);
        if (found != null)
        {
            return found;
        }

        for (int i = 0; i < root.childCount; i++)
        {
            found = ForeachSystemAllNodes(root.GetChild(i), visitor);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
