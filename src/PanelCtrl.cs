using System;
using UnityEngine;

/// <summary>
/// Base of a panel window (the boss-battle panels): it finds its children by name, closes itself
/// and opens another window from the prefab of that name in Resources.
/// </summary>
public class PanelCtrl : MonoBehaviour
{
    public virtual void Init()
    {
    }

    public virtual void Update()
    {
    }

    protected Transform FindTransform(string name)
    {
        return FindChild(transform, name);
    }

    private static Transform FindChild(Transform parent, string name)
    {
        foreach (Transform child in parent)
        {
            if (child.name == name)
                return child;
            Transform found = FindChild(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    protected void ExitCurrentWindow()
    {
        Destroy(gameObject);
    }

    // The window opens under parent, or beside this one when parent is null; onOpened gets the new
    // window's object once its panel has been initialised. A window that has no prefab opens nothing.
    protected void OpenWindow(string windowName, Transform parent, bool closeCurrent, WindowOpenedFrom from, Action<GameObject> onOpened)
    {
        GameObject prefab = Resources.Load<GameObject>(windowName);
        if (prefab == null)
            return;

        GameObject go = Instantiate(prefab) as GameObject;
        go.name = windowName;
        go.transform.SetParent(parent != null ? parent : transform.parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        PanelCtrl panel = go.GetComponent<PanelCtrl>();
        if (panel != null)
            panel.Init();
        if (closeCurrent)
            ExitCurrentWindow();
        if (onOpened != null)
            onOpened(go);
    }
}
