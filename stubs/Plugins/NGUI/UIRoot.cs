// Stand-in for NGUI (2.x): UIRoot, the top of an interface, scaling it so that its height in pixels fills the screen.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    /// <summary>The interface's height in its own pixels.</summary>
    public int manualHeight = 720;

    protected Transform mTrans;

    public int activeHeight { get { return Mathf.Max(2, manualHeight); } }

    /// <summary>How many interface pixels one screen pixel covers.</summary>
    public float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)activeHeight / Screen.height : 1f; } }

    protected virtual void Awake() { mTrans = transform; }

    /// <summary>Scales the root so that activeHeight units span the view's height of two.</summary>
    protected virtual void Update()
    {
        if (mTrans == null) return;
        float size = 2f / activeHeight;
        Vector3 ls = mTrans.localScale;
        if (Mathf.Abs(ls.x - size) > float.Epsilon || Mathf.Abs(ls.y - size) > float.Epsilon || Mathf.Abs(ls.z - size) > float.Epsilon)
            mTrans.localScale = new Vector3(size, size, size);
    }
}
