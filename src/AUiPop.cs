using System;
using UnityEngine;

/// <summary>
/// A popup of the pop manager's object: it shows and hides its own root, and on opening asks the
/// manager, through evtClosedMutexDialog, to close the other popups.
/// </summary>
public abstract class AUiPop : MonoBehaviour
{
    /// <summary>
    /// The popup's content, shown while it is open.
    /// </summary>
    public GameObject rootDialog;

    public Action<AUiPop> evtClosedMutexDialog;

    public bool IsVisible
    {
        get { return null != rootDialog && rootDialog.activeSelf; }
    }

    public void setVisible(bool visible)
    {
        if (null != rootDialog)
        {
            rootDialog.SetActive(visible);
        }
    }

    public virtual void open()
    {
        if (null != evtClosedMutexDialog)
        {
            evtClosedMutexDialog(this);
        }
        setVisible(true);
    }

    public virtual void close()
    {
        setVisible(false);
    }
}
