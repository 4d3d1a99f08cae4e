// Stand-in for NGUI (2.x): UIPanel, the node that gathers and clips the widgets below it; it keeps its clip rectangle and draws nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    /// <summary>The clipped area: centre x, centre y, width, height, in the panel's space; a zero size clips nothing.</summary>
    public Vector4 clipRange = Vector4.zero;
}
