/*
 * Tags a UI object with a scriptString key and searches transform trees for the component whose
 * key matches. The class also holds a static map from key to component, shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent, ExecuteInEditMode]
public class BtnIdentifier : MonoBehaviour
{
    /// <summary>
    /// Static, so the map outlives scenes and instances, and each key maps to one component.
    /// </summary>
    private static Dictionary<string, BtnIdentifier> mIDMap = new Dictionary<string, BtnIdentifier>();

    public string scriptString;

    protected BtnIdentifier()
    {
    }

    private void OnDestroy()
    {
        // The entry is removed only when it still points to this instance, so a different
        // component registered under the same key is left in place.
        if (mIDMap.ContainsKey(this.scriptString) && mIDMap[this.scriptString] == this)
        {
            mIDMap.Remove(this.scriptString);
            UnityEngine.Debug.Log("delete from map id= " + this.scriptString);
        }
    }

    /// <summary>
    /// Checks each root in order. When a root has no child named Actor, the whole subtree of that
    /// root is searched with ForeachSystemAllNodes, and the first match returns its BtnIdentifier.
    /// </summary>
    public static BtnIdentifier FindComature(List<Transform> roots, string targetScript)
    {
        for (int i = 0; i < roots.Count; i++)
        {
            Transform actorTrans = roots[i].Find("Actor");
            if (actorTrans != null)
            {
                Transform found = CommonUtility.ForeachAllNodes(actorTrans, delegate (Transform tr)
                {
                    if (tr.GetComponent<BtnIdentifier>() != null && tr.GetComponent<BtnIdentifier>().scriptString == targetScript)
                    {
                        return tr;
                    }
                    return null;
                });
                if (found != null)
                {
                    return found.GetComponent<BtnIdentifier>();
                }
            }
            else
            {
                Transform child;
                // The lambda returns the transform only when it carries a BtnIdentifier whose
                // scriptString equals targetScript; otherwise it returns null.
                if ((child = CommonUtility.ForeachSystemAllNodes(roots[i], (Transform tr) => (tr.GetComponent<BtnIdentifier>() == null || !(tr.GetComponent<BtnIdentifier>().scriptString == targetScript)) ? null : tr)) != null)
                {
                    return child.GetComponent<BtnIdentifier>();
                }
            }
        }
        return null;
    }
}
