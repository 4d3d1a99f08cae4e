// Stand-in for NGUI (2.x): UIDragPanelContents, put on a panel's items so that dragging them scrolls the panel they name.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}
